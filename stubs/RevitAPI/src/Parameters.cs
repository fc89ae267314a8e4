// Stand-in for the Revit API's parameters and bindings (Autodesk.Revit.DB: Parameter, Definition,
// ExternalDefinition, BindingMap, CategorySet, DefinitionFile and the shared-parameter text file).
// Revit is a CAD host that is not rebuilt here; these in-memory classes hold only what the
// project's code uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum StorageType { None, Integer, Double, String, ElementId }
    public enum ParameterType { Invalid, Text, Integer, Number, Length, URL, YesNo, HVACThermalConductivity, HVACCoefficientOfHeatTransfer }
    public enum BuiltInParameter { INVALID = -1, ALL_MODEL_URL = -1002012 }
    public enum BuiltInParameterGroup { INVALID = -1, PG_DATA = -5000100 }

    public abstract class Definition
    {
        public string Name { get; internal set; }
        public ParameterType ParameterType { get; internal set; }
        public BuiltInParameterGroup ParameterGroup { get; internal set; } = BuiltInParameterGroup.PG_DATA;

        internal StorageType StorageType
        {
            get
            {
                switch (ParameterType)
                {
                    case ParameterType.Invalid: return StorageType.None;
                    case ParameterType.Text: case ParameterType.URL: return StorageType.String;
                    case ParameterType.Integer: case ParameterType.YesNo: return StorageType.Integer;
                    default: return StorageType.Double;
                }
            }
        }
    }

    public class InternalDefinition : Definition
    {
        internal InternalDefinition() { }
        public BuiltInParameter BuiltInParameter { get; internal set; }
    }

    /// <summary>A shared parameter's definition, read from a shared-parameter file.</summary>
    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition() { }
        public Guid GUID { get; internal set; }
    }

    /// <summary>A value of an element, typed by its StorageType; setting it needs an open transaction.</summary>
    public class Parameter
    {
        private readonly Document mDocument;
        internal object mValue;

        internal Parameter(Document document, Definition definition, object value = null)
        {
            mDocument = document; Definition = definition; mValue = value;
        }

        public Definition Definition { get; }
        public StorageType StorageType => Definition.StorageType;
        public bool IsShared => Definition is ExternalDefinition;
        public Guid GUID => IsShared ? ((ExternalDefinition)Definition).GUID : throw new InvalidOperationException("The parameter is not shared.");

        public string AsString() => mValue as string;
        public double AsDouble() => mValue is double d ? d : 0;
        public int AsInteger() => mValue is int i ? i : 0;

        /// <summary>False (and nothing set) when the value's kind is not the parameter's StorageType.</summary>
        public bool Set(string value) => Store(StorageType.String, value);
        public bool Set(double value) => Store(StorageType.Double, value);
        public bool Set(int value) => Store(StorageType.Integer, value);

        private bool Store(StorageType kind, object value)
        {
            mDocument.CheckModifiable();
            if (kind != StorageType) return false;
            mValue = value;
            return true;
        }

        internal Parameter CloneFor(Document target) => new Parameter(target, Definition, mValue);
    }

    public class CategorySet
    {
        internal readonly List<Category> mCategories = new List<Category>();
        public CategorySet() { }
        internal CategorySet(IEnumerable<Category> categories) { mCategories.AddRange(categories); }

        public bool Contains(Category category) => category != null && mCategories.Any(c => c.Id.Equals(category.Id));

        /// <summary>False when the category is already in the set.</summary>
        public bool Insert(Category category)
        {
            if (category == null || Contains(category)) return false;
            mCategories.Add(category);
            return true;
        }
    }

    public class ElementSet { }

    public abstract class Binding { internal Binding() { } }

    public abstract class ElementBinding : Binding
    {
        internal ElementBinding(CategorySet categories) { Categories = categories; }
        public CategorySet Categories { get; set; }
        internal abstract ElementBinding Copy();
    }

    /// <summary>Binds a parameter to the element types of its categories.</summary>
    public class TypeBinding : ElementBinding
    {
        internal TypeBinding(CategorySet categories) : base(categories) { }
        internal override ElementBinding Copy() => new TypeBinding(new CategorySet(Categories?.mCategories ?? new List<Category>()));
    }

    /// <summary>
    /// The document's parameter bindings. Binding a definition gives every element type of the bound
    /// categories a parameter of that definition (and takes it from types of categories no longer
    /// bound). The map keeps copies: a binding read with get_Item changes nothing until ReInsert.
    /// </summary>
    public class BindingMap
    {
        private readonly Document mDocument;
        internal List<KeyValuePair<Definition, ElementBinding>> mEntries = new List<KeyValuePair<Definition, ElementBinding>>();

        internal BindingMap(Document document) { mDocument = document; }

        public bool Contains(Definition definition) => Find(definition) >= 0;

        public Binding get_Item(Definition definition)
        {
            int i = Find(definition);
            return i < 0 ? null : mEntries[i].Value.Copy();
        }

        /// <summary>False when the definition is already bound.</summary>
        public bool Insert(Definition definition, Binding binding, BuiltInParameterGroup parameterGroup)
            => !Contains(definition) && Bind(definition, binding);

        public bool ReInsert(Definition definition, Binding binding, BuiltInParameterGroup parameterGroup)
            => Bind(definition, binding);

        private bool Bind(Definition definition, Binding binding)
        {
            mDocument.CheckModifiable();
            if (!(binding is ElementBinding eb)) return false;
            var entries = mEntries.Where(e => !Same(e.Key, definition)).ToList();
            entries.Add(new KeyValuePair<Definition, ElementBinding>(definition, eb.Copy()));
            mEntries = entries;
            foreach (ElementType type in mDocument.Elements.OfType<ElementType>())
            {
                bool bound = eb.Categories != null && eb.Categories.Contains(type.Category);
                int has = type.mParameters.FindIndex(p => Same(p.Definition, definition));
                if (bound && has < 0) type.mParameters.Add(new Parameter(mDocument, definition));
                if (!bound && has >= 0) type.mParameters.RemoveAt(has);
            }
            return true;
        }

        private int Find(Definition definition) => mEntries.FindIndex(e => Same(e.Key, definition));

        /// <summary>Shared definitions are the same when their GUIDs are; others by identity.</summary>
        private static bool Same(Definition a, Definition b)
            => a is ExternalDefinition ea && b is ExternalDefinition eb ? ea.GUID == eb.GUID : ReferenceEquals(a, b);
    }

    public class DefinitionGroup
    {
        internal readonly List<Definition> mDefinitions = new List<Definition>();
        internal DefinitionGroup(string name) { Name = name; }
        public string Name { get; }
        public IEnumerable<Definition> Definitions => mDefinitions;
    }

    /// <summary>
    /// A shared-parameter file as Revit writes it: UTF-16 text, tab separated; '#' lines are comments;
    /// a "*KIND col col..." line names the columns of the "KIND ..." lines that follow, e.g.
    ///   *GROUP  ID  NAME                 GROUP  1  BRIVAVIA
    ///   *PARAM  GUID  NAME  DATATYPE  DATACATEGORY  GROUP  VISIBLE  DESCRIPTION  USERMODIFIABLE
    ///   PARAM   guid  name  LENGTH    (empty)       1      1        text         1
    /// DATATYPE names a ParameterType without underscores, any case (HVAC_THERMAL_CONDUCTIVITY);
    /// an empty or unknown one is TEXT.
    /// </summary>
    public class DefinitionFile
    {
        private readonly List<DefinitionGroup> mGroups = new List<DefinitionGroup>();
        public IEnumerable<DefinitionGroup> Groups => mGroups;

        internal DefinitionFile(string fileName)
        {
            var columns = new Dictionary<string, string[]>();
            var groups = new Dictionary<string, DefinitionGroup>();
            int lineNumber = 0;
            foreach (string line in File.ReadAllLines(fileName)) // the byte order mark gives UTF-16
            {
                lineNumber++;
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                string[] cells = line.Split('\t');
                if (cells[0].StartsWith("*")) { columns[cells[0].Substring(1)] = cells; continue; }
                if (!columns.TryGetValue(cells[0], out string[] head))
                    throw new FormatException(fileName + ":" + lineNumber + ": no *" + cells[0] + " header line before it.");
                string Cell(string name) { int i = Array.IndexOf(head, name); return i > 0 && i < cells.Length ? cells[i] : ""; }
                if (cells[0] == "GROUP")
                    mGroups.Add(groups[Cell("ID")] = new DefinitionGroup(Cell("NAME")));
                else if (cells[0] == "PARAM")
                {
                    if (!groups.TryGetValue(Cell("GROUP"), out DefinitionGroup group))
                        throw new FormatException(fileName + ":" + lineNumber + ": unknown group \"" + Cell("GROUP") + "\".");
                    string type = Cell("DATATYPE").Replace("_", "");
                    group.mDefinitions.Add(new ExternalDefinition
                    {
                        GUID = new Guid(Cell("GUID")),
                        Name = Cell("NAME"),
                        ParameterType = type.Length > 0 && char.IsLetter(type[0]) && Enum.TryParse(type, true, out ParameterType t) && Enum.IsDefined(typeof(ParameterType), t) && t != ParameterType.Invalid ? t : ParameterType.Text
                    });
                }
            }
        }
    }
}
