// Stand-in for Revit's document files (.rvt projects, .rte templates): Revit is a CAD host that is
// not rebuilt here, so the stand-in reads documents from a plain XML format of its own:
//
// <RevitDocument familyDocument="false">                   (root; familyDocument is optional)
//   <Units><FormatOptions unitType="UT_Length" displayUnits="DUT_MILLIMETERS" accuracy="1" unitSymbol="UST_MM"/></Units>
//   <ThermalAsset id="10" name="Laine" conductivity="0.035"/>           conductivity in W/(m·K)
//   <Material id="20" name="Isolant" thermalAsset="10"/>                thermalAsset optional
//   <WallType id="30" name="Mur" function="Exterior" url="http://..." family="Basic Wall"
//             interiorShellLayers="1" exteriorShellLayers="1">          (FloorType, RoofType alike, without function)
//     <Layer width="12.5" function="Finish1" material="20" capped="true"/>   width in mm; layers from exterior to interior
//   </WallType>
//   <Family id="40" name="Basic Wall"/>                                  its symbols: the types with family="Basic Wall"
// </RevitDocument>
//
// Every element has a unique integer id; references (thermalAsset, material) name ids of the file.
// A wall, floor or roof type without <Layer> has no compound structure. Every type gets the
// built-in ALL_MODEL_URL text parameter ("URL") holding its url attribute (default empty).
// Enum values (function, unitType, displayUnits, unitSymbol) are the member names of the API enums.
using System;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    internal static class DocumentFile
    {
        internal static void Load(Document document, string path)
        {
            XElement root = XDocument.Load(path).Root;
            if (root?.Name != "RevitDocument") throw new FormatException(path + ": the root element must be <RevitDocument>.");
            document.IsFamilyDocument = (bool?)root.Attribute("familyDocument") ?? false;
            Categories categories = document.Settings.Categories;
            foreach (XElement x in root.Elements())
            {
                Element e;
                BuiltInCategory category = BuiltInCategory.INVALID;
                switch (x.Name.LocalName)
                {
                    case "Units":
                        foreach (XElement f in x.Elements("FormatOptions"))
                            document.mUnits.mFormats[Enum<UnitType>(f, "unitType")] = new FormatOptions(Enum<DisplayUnitType>(f, "displayUnits"))
                            {
                                Accuracy = (double?)f.Attribute("accuracy") ?? 0.01,
                                UnitSymbol = f.Attribute("unitSymbol") == null ? UnitSymbolType.UST_NONE : Enum<UnitSymbolType>(f, "unitSymbol")
                            };
                        continue;
                    case "ThermalAsset":
                        e = new PropertySetElement { mThermalAsset = new ThermalAsset
                        {
                            Name = (string)x.Attribute("name"),
                            ThermalConductivity = UnitUtils.ConvertToInternalUnits((double)x.Attribute("conductivity"), UnitTypeId.WattsPerMeterKelvin)
                        } };
                        break;
                    case "Material":
                        e = new Material { mThermalAssetId = new ElementId((int?)x.Attribute("thermalAsset") ?? -1) };
                        category = BuiltInCategory.OST_Materials;
                        break;
                    case "WallType": e = new WallType { Function = Enum<WallFunction>(x, "function") }; category = BuiltInCategory.OST_Walls; break;
                    case "FloorType": e = new FloorType(); category = BuiltInCategory.OST_Floors; break;
                    case "RoofType": e = new RoofType(); category = BuiltInCategory.OST_Roofs; break;
                    case "Family": e = new Family(); break;
                    default: throw new FormatException(path + ": unknown element <" + x.Name + ">.");
                }
                e.Id = new ElementId((int)x.Attribute("id"));
                if (document.mElements.ContainsKey(e.Id.IntegerValue)) throw new FormatException(path + ": id " + e.Id + " is used twice.");
                e.Name = (string)x.Attribute("name") ?? "";
                e.Document = document;
                e.Category = categories.get_Item(category);
                if (e is ElementType type)
                {
                    type.FamilyName = (string)x.Attribute("family") ?? "";
                    var url = new InternalDefinition { Name = "URL", ParameterType = ParameterType.URL, BuiltInParameter = BuiltInParameter.ALL_MODEL_URL };
                    type.mParameters.Add(new Parameter(document, url, (string)x.Attribute("url") ?? ""));
                }
                if (e is HostObjAttributes host && x.Elements("Layer").Any())
                {
                    host.mStructure = new CompoundStructure();
                    host.mStructure.SetLayers(x.Elements("Layer").Select(l => new CompoundStructureLayer(
                        UnitUtils.ConvertToInternalUnits((double)l.Attribute("width"), UnitTypeId.Millimeters),
                        Enum<MaterialFunctionAssignment>(l, "function"),
                        new ElementId((int?)l.Attribute("material") ?? -1)) { LayerCapFlag = (bool?)l.Attribute("capped") ?? true }).ToList());
                    host.mStructure.SetNumberOfShellLayers(ShellLayerType.Interior, (int?)x.Attribute("interiorShellLayers") ?? 0);
                    host.mStructure.SetNumberOfShellLayers(ShellLayerType.Exterior, (int?)x.Attribute("exteriorShellLayers") ?? 0);
                }
                document.mElements[e.Id.IntegerValue] = e;
            }
            document.mNextId = document.mElements.Keys.DefaultIfEmpty(0).Max() + 1;
        }

        private static T Enum<T>(XElement x, string attribute) where T : struct
            => System.Enum.TryParse((string)x.Attribute(attribute), out T value) && System.Enum.IsDefined(typeof(T), value) ? value
                : throw new FormatException("<" + x.Name + "> " + attribute + "=\"" + (string)x.Attribute(attribute) + "\" is not a " + typeof(T).Name + ".");
    }
}
