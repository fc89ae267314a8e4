// Stand-in for the native Revit layer, which cannot be had and is not rebuilt: the proxy base classes
// (APIObjectProxy, ElementProxy, ElementTypeProxy, MEPCurveProxy, MEPCurveTypeProxy,
// GeometryObjectProxy, CurveProxy), the exception proxies and the managed-to-native conversion
// parameter. A proxy keeps the native pointer it was given; disposing an owning proxy frees it.
using System;
using Autodesk.Revit.Proxy.Base;
using Autodesk.Revit.Proxy.Exceptions;

/// <summary>What a managed-to-native converter does with a null proxy.</summary>
internal enum ManagedProxyToNativeOption
{
    /// <summary>A null proxy is an error: ArgumentNullExceptionProxy naming the argument.</summary>
    ThrowOnNull = 0,
    /// <summary>A null proxy is written as a native null; the other three names are aliases.</summary>
    AllowNull = 1,
    giveNull = AllowNull,
    NULL = AllowNull,
    TreatNullForDerivedObjectAsNullptr = AllowNull,
}

/// <summary>The caller's null policy for one converted argument.</summary>
internal class ManagedProxyToNativeParameter
{
    internal ManagedProxyToNativeParameter(ManagedProxyToNativeOption option, string argName) { Option = option; ArgName = argName; }

    internal ManagedProxyToNativeOption Option { get; }
    internal string ArgName { get; }

    public override string ToString() => $"The argument \"{ArgName}\" cannot be null.";
}

namespace Autodesk.Revit.Proxy
{
    /// <summary>Base of the proxies: a native pointer (as a 64-bit handle) and whether the proxy owns it.</summary>
    internal class APIObjectProxy : IDisposable
    {
        protected long m_handle;
        protected bool m_owned;

        internal APIObjectProxy(long handle, bool owned)
        {
            m_handle = handle;
            m_owned = owned;
        }

        internal APIObjectProxy(long handle) : this(handle, false) { }

        /// <summary>An owning proxy frees its native object once; a borrowing one only lets go of it.</summary>
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (m_owned && m_handle != 0L)
                NativeHeap.Free((void*)m_handle);
            m_handle = 0L;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace Autodesk.Revit.Proxy.DB
{
    internal unsafe class ElementProxy : APIObjectProxy
    {
        internal ElementProxy() : base(0L) { }
        internal ElementProxy(Element* @object, bool owned) : base((long)@object, owned) { }
        internal ElementProxy(Element* @object) : base((long)@object) { }
        internal Element* getNativeObjectAsElement() => (Element*)m_handle;
    }

    internal unsafe class ElementTypeProxy : ElementProxy
    {
        internal ElementTypeProxy() { }
        internal ElementTypeProxy(Element* @object, bool owned) : base(@object, owned) { }
        internal RbsWireInsulationType* getWireInsulationType() => (RbsWireInsulationType*)m_handle;
        internal RbsWireMaterialType* getWireMaterialType() => (RbsWireMaterialType*)m_handle;
        internal RbsWireType* getWireType() => (RbsWireType*)m_handle;
    }

    internal unsafe class MEPCurveProxy : ElementProxy
    {
        internal MEPCurveProxy(RbsCurve* @object, bool owned) : base((Element*)@object, owned) { }
        internal MEPCurveProxy(RbsCurve* @object) : base((Element*)@object) { }
    }

    internal unsafe class MEPCurveTypeProxy : ElementTypeProxy
    {
        internal MEPCurveTypeProxy(AbsCurveType* @object, bool owned) : base((Element*)@object, owned) { }
        internal MEPCurveTypeProxy(AbsCurveType* @object) : base((Element*)@object, false) { }
    }

    internal unsafe class GeometryObjectProxy : APIObjectProxy
    {
        internal GeometryObjectProxy(void* @object, bool owned) : base((long)@object, owned) { }
    }

    internal unsafe class CurveProxy : GeometryObjectProxy
    {
        internal CurveProxy(GCurve* @object, bool owned) : base(@object, owned) { }
        internal GCurve* getNativeObjectAsConstGCurve() => (GCurve*)m_handle;
        internal GCurve* getNativeObjectAsGCurve() => (GCurve*)m_handle;
    }
}

namespace Autodesk.Revit.Proxy.Exceptions
{
    /// <summary>Where a proxy exception was raised: native file, line and function.</summary>
    internal class FunctionIdProxy
    {
        internal FunctionIdProxy(string file, int line, string function) { File = file; Line = line; Function = function; }

        internal string File { get; }
        internal int Line { get; }
        internal string Function { get; }

        public override string ToString() => $"{Function} ({File}:{Line})";
    }

    internal class ArgumentNullExceptionProxy : ArgumentNullException
    {
        internal ArgumentNullExceptionProxy(FunctionIdProxy functionId, string argName) : base(argName) { FunctionId = functionId; }
        internal ArgumentNullExceptionProxy(FunctionIdProxy functionId, string argName, string message) : base(argName, message) { FunctionId = functionId; }

        internal FunctionIdProxy FunctionId { get; }
    }

    internal class InvalidOperationExceptionProxy : InvalidOperationException
    {
        internal InvalidOperationExceptionProxy(FunctionIdProxy functionId, string message) : base(message) { FunctionId = functionId; }

        internal FunctionIdProxy FunctionId { get; }
    }
}
