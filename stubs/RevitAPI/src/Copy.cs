// Stand-in for the Revit API's copy between documents (Autodesk.Revit.DB: ElementTransformUtils,
// CopyPasteOptions, IDuplicateTypeNamesHandler, Transform). Revit is a CAD host that is not
// rebuilt here; the copy is done on the in-memory documents.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum DuplicateTypeAction { Abort, UseDestinationTypes }

    public class DuplicateTypeNamesHandlerArgs
    {
        internal DuplicateTypeNamesHandlerArgs() { }
    }

    public interface IDuplicateTypeNamesHandler
    {
        DuplicateTypeAction OnDuplicateTypeNamesFound(DuplicateTypeNamesHandlerArgs args);
    }

    public class CopyPasteOptions
    {
        internal IDuplicateTypeNamesHandler mHandler;
        public void SetDuplicateTypeNamesHandler(IDuplicateTypeNamesHandler handler) { mHandler = handler; }
    }

    /// <summary>Only the identity: elements here (types, materials) have no location to move.</summary>
    public class Transform
    {
        private Transform() { }
        public static Transform Identity { get; } = new Transform();
    }

    public static class ElementTransformUtils
    {
        /// <summary>
        /// Copies the elements, and the elements they refer to (a material's thermal asset, a
        /// layer's material), into the destination, whose transaction must be open. When the
        /// destination already has an element of the same class, category and name, the handler
        /// (asked once; none means UseDestinationTypes) keeps the destination's element, whose id
        /// is returned in place of a copy, or aborts the copy.
        /// </summary>
        public static ICollection<ElementId> CopyElements(Document sourceDocument, ICollection<ElementId> elementsToCopy,
            Document destinationDocument, Transform transform, CopyPasteOptions options)
        {
            destinationDocument.CheckModifiable();
            var copied = new Dictionary<int, ElementId>();
            DuplicateTypeAction? action = null;

            ElementId Copy(ElementId id)
            {
                Element source = sourceDocument.GetElement(id);
                if (source == null) return ElementId.InvalidElementId;
                if (copied.TryGetValue(id.IntegerValue, out ElementId done)) return done;
                Element existing = destinationDocument.FindSameKind(source, source.Name);
                if (existing != null)
                {
                    if (action == null)
                        action = options?.mHandler?.OnDuplicateTypeNamesFound(new DuplicateTypeNamesHandlerArgs()) ?? DuplicateTypeAction.UseDestinationTypes;
                    if (action == DuplicateTypeAction.Abort) throw new OperationCanceledException("The copy was aborted on duplicate type names.");
                    return copied[id.IntegerValue] = existing.Id;
                }
                Element copy = source.CloneFor(destinationDocument);
                copy.RemapReferences(Copy);
                return copied[id.IntegerValue] = destinationDocument.Add(copy).Id;
            }

            var result = new List<ElementId>();
            foreach (ElementId id in elementsToCopy)
            {
                ElementId newId = Copy(id);
                if (!newId.Equals(ElementId.InvalidElementId)) result.Add(newId);
            }
            return result;
        }
    }
}
