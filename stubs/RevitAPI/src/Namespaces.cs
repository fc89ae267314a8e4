// Stand-in for part of the Revit API (Autodesk.Revit.Attributes, .Exceptions, .DB.Architecture,
// .DB.ExtensibleStorage): the small namespaces the add-in names. Revit is a CAD host that is not
// rebuilt here; this in-memory stand-in holds only what the project's code uses.
using System;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }

    /// <summary>Tells the host how a command handles transactions; Manual: the command opens its own.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Revit.Exceptions
{
    /// <summary>Thrown when a document is changed while none of its transactions is open.</summary>
    public class ModificationOutsideTransactionException : InvalidOperationException
    {
        public ModificationOutsideTransactionException()
            : base("Attempt to modify the model outside of transaction.") { }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    /// <summary>Only here because the add-in imports this namespace; no document holds rooms.</summary>
    public class Room : Element { private Room() { } }
}

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    /// <summary>Only here because the add-in imports this namespace; nothing stores entities.</summary>
    public class Schema { private Schema() { } }
}
