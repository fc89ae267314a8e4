// Stand-in for the Revit API's elements (Autodesk.Revit.DB: Element, ElementId, Category, element
// types with compound structures, materials and thermal assets). Revit is a CAD host that is not
// rebuilt here; these in-memory classes hold only the members the project's code uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory { INVALID = -1, OST_Walls = -2000011, OST_Floors = -2000032, OST_Roofs = -2000035, OST_Materials = -2000700 }
    public enum WallFunction { Interior, Exterior }
    public enum MaterialFunctionAssignment { Structure, Substrate, Membrane, Finish1, Finish2 }
    public enum ShellLayerType { Interior, Exterior }
    public enum CompoundStructureError { MembraneLayerWithWidth, LayerWithoutWidth, NotAMaterial }

    public class ElementId : IEquatable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public static ElementId InvalidElementId { get; } = new ElementId(-1);
        public bool Equals(ElementId other) => other != null && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString();
    }

    /// <summary>One per built-in category and document; its Id is the category's integer value.</summary>
    public class Category
    {
        internal Category(BuiltInCategory bic) { Id = new ElementId((int)bic); Name = bic.ToString().Substring(4); }
        public ElementId Id { get; }
        public string Name { get; }
    }

    public class Element
    {
        internal List<Parameter> mParameters = new List<Parameter>();
        internal Element() { }
        public ElementId Id { get; internal set; }
        public string Name { get; internal set; }
        public Document Document { get; internal set; }
        public Category Category { get; internal set; }
        public IEnumerable<Parameter> Parameters => mParameters.ToArray();

        /// <summary>A deep copy of this element's state for the target document (same id).</summary>
        internal virtual Element CloneFor(Document target)
        {
            Element e = (Element)MemberwiseClone();
            e.Document = target;
            e.Category = Category == null ? null : target.Settings.Categories.get_Item((BuiltInCategory)Category.Id.IntegerValue);
            e.mParameters = mParameters.ConvertAll(p => p.CloneFor(target));
            return e;
        }

        /// <summary>Points the element ids this element refers to at other elements (used by copy).</summary>
        internal virtual void RemapReferences(Func<ElementId, ElementId> map) { }

        /// <summary>Puts back the state a snapshot clone holds, keeping this object (callers' references stay valid).</summary>
        internal void RestoreFrom(Element snapshot)
        {
            List<Parameter> live = mParameters;
            for (Type t = GetType(); t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(this, f.GetValue(snapshot));
            // Parameter objects read before the snapshot was restored show the restored values.
            mParameters = snapshot.mParameters.ConvertAll(saved =>
            {
                Parameter p = live.Find(l => l.Definition == saved.Definition);
                if (p == null) return saved;
                p.mValue = saved.mValue;
                return p;
            });
        }

        /// <summary>Revit refuses a second element of the same class and category with the same name.</summary>
        internal Element DuplicateElement(string name)
        {
            Document.CheckModifiable();
            if (Document.FindSameKind(this, name) != null)
                throw new ArgumentException("The name \"" + name + "\" is already in use.", nameof(name));
            Element copy = CloneFor(Document);
            copy.Name = name;
            return Document.Add(copy);
        }
    }

    public class ElementType : Element
    {
        public string FamilyName { get; internal set; } = "";
        public ElementType Duplicate(string name) => (ElementType)DuplicateElement(name);
    }

    /// <summary>A loadable family; its symbols are the document's types carrying its name as FamilyName.</summary>
    public class Family : Element
    {
        public ISet<ElementId> GetFamilySymbolIds()
            => new HashSet<ElementId>(Document.Elements.OfType<ElementType>().Where(t => t.FamilyName == Name).Select(t => t.Id));
    }

    /// <summary>Wall, floor and roof types: a type whose layers are a compound structure (null when it has none).</summary>
    public class HostObjAttributes : ElementType
    {
        internal CompoundStructure mStructure;
        public CompoundStructure GetCompoundStructure() => mStructure?.Copy();
        public void SetCompoundStructure(CompoundStructure structure)
        {
            Document.CheckModifiable();
            mStructure = structure?.Copy();
        }
        internal override Element CloneFor(Document target)
        {
            var e = (HostObjAttributes)base.CloneFor(target);
            e.mStructure = mStructure?.Copy();
            return e;
        }
        internal override void RemapReferences(Func<ElementId, ElementId> map)
        {
            if (mStructure != null)
                foreach (CompoundStructureLayer l in mStructure.mLayers) l.MaterialId = map(l.MaterialId);
        }
    }

    public class WallType : HostObjAttributes { public WallFunction Function { get; internal set; } }
    public class FloorType : HostObjAttributes { }
    public class RoofType : HostObjAttributes { }

    public class CompoundStructureLayer
    {
        /// <summary>width in internal units (feet).</summary>
        public CompoundStructureLayer(double width, MaterialFunctionAssignment function, ElementId materialId)
        {
            Width = width; Function = function; MaterialId = materialId; LayerCapFlag = true;
        }
        public double Width { get; set; }
        public MaterialFunctionAssignment Function { get; set; }
        public ElementId MaterialId { get; set; }
        public bool LayerCapFlag { get; set; }
        internal CompoundStructureLayer Copy() => (CompoundStructureLayer)MemberwiseClone();
    }

    /// <summary>Layers listed from the exterior face to the interior face, with the shell layer counts of each side.</summary>
    public class CompoundStructure
    {
        internal List<CompoundStructureLayer> mLayers = new List<CompoundStructureLayer>();
        private int mInteriorShell, mExteriorShell;
        internal CompoundStructure() { }

        public IList<CompoundStructureLayer> GetLayers() => mLayers.ConvertAll(l => l.Copy());

        /// <summary>The shell counts are kept when they still fit the new layer list, else reset to 0.</summary>
        public void SetLayers(IList<CompoundStructureLayer> layers)
        {
            mLayers = layers.Select(l => l.Copy()).ToList();
            if (mInteriorShell + mExteriorShell > mLayers.Count) mInteriorShell = mExteriorShell = 0;
        }

        public int GetNumberOfShellLayers(ShellLayerType side) => side == ShellLayerType.Interior ? mInteriorShell : mExteriorShell;

        public void SetNumberOfShellLayers(ShellLayerType side, int count)
        {
            int other = side == ShellLayerType.Interior ? mExteriorShell : mInteriorShell;
            if (count < 0 || count + other > mLayers.Count)
                throw new ArgumentOutOfRangeException(nameof(count), "The shell layers do not fit the " + mLayers.Count + " layers.");
            if (side == ShellLayerType.Interior) mInteriorShell = count; else mExteriorShell = count;
        }

        /// <summary>Membranes have no width, other layers a positive one, and a layer's material id is none or a material of the document.</summary>
        public bool IsValid(Document document, out IDictionary<int, CompoundStructureError> errMap, out IDictionary<int, int> twoLayerErrorsMap)
        {
            errMap = new Dictionary<int, CompoundStructureError>();
            twoLayerErrorsMap = new Dictionary<int, int>();
            for (int i = 0; i < mLayers.Count; i++)
            {
                CompoundStructureLayer l = mLayers[i];
                if (l.Function == MaterialFunctionAssignment.Membrane && l.Width != 0) errMap[i] = CompoundStructureError.MembraneLayerWithWidth;
                else if (l.Function != MaterialFunctionAssignment.Membrane && l.Width <= 0) errMap[i] = CompoundStructureError.LayerWithoutWidth;
                else if (!l.MaterialId.Equals(ElementId.InvalidElementId) && !(document.GetElement(l.MaterialId) is Material)) errMap[i] = CompoundStructureError.NotAMaterial;
            }
            return errMap.Count == 0;
        }

        internal CompoundStructure Copy()
        {
            var c = (CompoundStructure)MemberwiseClone();
            c.mLayers = mLayers.ConvertAll(l => l.Copy());
            return c;
        }
    }

    public class Material : Element
    {
        internal ElementId mThermalAssetId = ElementId.InvalidElementId;

        /// <summary>A duplicate shares the source's thermal asset until it is given another one.</summary>
        public Material Duplicate(string name) => (Material)DuplicateElement(name);

        /// <summary>Id of the PropertySetElement holding this material's thermal asset.</summary>
        public ElementId ThermalAssetId
        {
            get => mThermalAssetId;
            set { Document.CheckModifiable(); mThermalAssetId = value ?? ElementId.InvalidElementId; }
        }
        internal override void RemapReferences(Func<ElementId, ElementId> map) => mThermalAssetId = map(mThermalAssetId);
    }

    /// <summary>Thermal properties; ThermalConductivity is in internal units (see UnitUtils).</summary>
    public class ThermalAsset
    {
        internal ThermalAsset() { }
        public string Name { get; set; }
        public double ThermalConductivity { get; set; }
        public ThermalAsset Copy() => (ThermalAsset)MemberwiseClone();
    }

    /// <summary>The element that holds an asset in a document (its name is the asset's name).</summary>
    public class PropertySetElement : Element
    {
        internal ThermalAsset mThermalAsset;
        public ThermalAsset GetThermalAsset() => mThermalAsset?.Copy();

        public static PropertySetElement Create(Document document, ThermalAsset thermalAsset)
        {
            document.CheckModifiable();
            var e = new PropertySetElement { Name = thermalAsset.Name, Document = document, mThermalAsset = thermalAsset.Copy() };
            if (document.FindSameKind(e, e.Name) != null)
                throw new ArgumentException("The asset name \"" + e.Name + "\" is already in use.", nameof(thermalAsset));
            return document.Add(e);
        }
        internal override Element CloneFor(Document target)
        {
            var e = (PropertySetElement)base.CloneFor(target);
            e.mThermalAsset = mThermalAsset?.Copy();
            return e;
        }
    }
}
