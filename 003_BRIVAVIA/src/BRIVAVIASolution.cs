/*
 * Models one building-element solution returned by the back end as a flat array of GUID-keyed
 * property pairs plus an optional external parement, and derives display data from them. The
 * property getters look keys up in Properties, and GetThickness sums several layer values with
 * fixed allowances. GetTypeName joins those values with units from BRIVAVIAPropertyManager into a
 * descriptive type name. Nested configuration classes give the Revit category a solution maps to
 * and which Revit types qualify for it, and Copy lets the manager build variants per external
 * parement or joist height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BRIVAVIA
{
	public class BRIVAVIASolution
	{
		/// <summary>
		/// The base class holds the target category, and its CheckElement accepts nothing. Copy
		/// gets the new object from InternalCopy, which each subclass overrides to build an
		/// instance with its own settings, then copies BuiltInCategory onto it.
		/// </summary>
		public class RevitConfiguration
		{
			public Autodesk.Revit.DB.BuiltInCategory BuiltInCategory { get; set; }

			public virtual bool CheckElement(Autodesk.Revit.DB.Element inRvtElement)
			{
				return false;
			}

			public RevitConfiguration Copy()
			{
				RevitConfiguration rvc = InternalCopy();
				rvc.BuiltInCategory = this.BuiltInCategory;

				return rvc;
			}
			protected virtual RevitConfiguration InternalCopy()
			{
				return null;
			}

		}

		/// <summary>
		/// Accepts a WallType only when its Function equals the configured function and it has a
		/// compound structure; e.g. an Exterior configuration rejects a layered interior wall type.
		/// </summary>
		public class RevitWallConfiguration : RevitConfiguration
		{
			public Autodesk.Revit.DB.WallFunction WallFunction { get; set; }

			public RevitWallConfiguration(Autodesk.Revit.DB.WallFunction inFunction)
			{
				WallFunction = inFunction;
				BuiltInCategory = Autodesk.Revit.DB.BuiltInCategory.OST_Walls;
			}

			public override bool CheckElement(Autodesk.Revit.DB.Element inRvtElement)
			{
				if (inRvtElement is Autodesk.Revit.DB.WallType)
				{
					Autodesk.Revit.DB.WallType wt = (inRvtElement as Autodesk.Revit.DB.WallType);
					if (wt.Function == WallFunction)
					{
						if(wt.GetCompoundStructure() != null)
						{
							return true;
						}
					}
				}

				return false;
			}
			
			protected override RevitConfiguration InternalCopy()
			{
				return new RevitWallConfiguration(WallFunction);
			}

		}

		/// <summary>
		/// Accepts any RoofType that has a compound structure; the constructor fixes the category
		/// to roofs.
		/// </summary>
		public class RevitRoofConfiguration : RevitConfiguration
		{

			public RevitRoofConfiguration()
			{
				BuiltInCategory = Autodesk.Revit.DB.BuiltInCategory.OST_Roofs;
			}

			public override bool CheckElement(Autodesk.Revit.DB.Element inRvtElement)
			{
				Autodesk.Revit.DB.RoofType rt = (inRvtElement as Autodesk.Revit.DB.RoofType);
				if (rt != null)
				{
					if (rt.GetCompoundStructure() != null)
					{
						return true;
					}
				}

				return false;
			}

			protected override RevitConfiguration InternalCopy()
			{
				return new RevitRoofConfiguration();
			}

		}

		/// <summary>
		/// Accepts any FloorType with a compound structure; IsBaseFloors is carried through copies
		/// but plays no part in CheckElement.
		/// </summary>
		public class RevitFloorConfiguration : RevitConfiguration
		{
			public bool IsBaseFloors {get;set;}

			public RevitFloorConfiguration(bool inIsBaseFloors)
			{
				IsBaseFloors = inIsBaseFloors;
				BuiltInCategory = Autodesk.Revit.DB.BuiltInCategory.OST_Floors;
			}

			public override bool CheckElement(Autodesk.Revit.DB.Element inRvtElement)
			{
				Autodesk.Revit.DB.FloorType ft = (inRvtElement as Autodesk.Revit.DB.FloorType);
				if(ft != null)
				{
					if(ft.GetCompoundStructure() != null)
					{
						return true;
					}
				}

				return false;
			}

			protected override RevitConfiguration InternalCopy()
			{
				return new RevitFloorConfiguration(IsBaseFloors);
			}

		}

		/// <summary>
		/// BRIVAVIASolutionsManager.ManageRevitConfiguration sets this from the paroi id. Copy
		/// calls Copy on it, so it must be non-null before a solution is copied.
		/// </summary>
		public RevitConfiguration RvtConfiguration;
		/// <summary>
		/// Values are keyed by GUID strings and looked up with List.Find, so only the first pair
		/// with a given key is seen. A missing key yields a default pair whose Key and Value are
		/// null.
		/// </summary>
		public KeyValuePair<string, string>[] Properties;

		/// <summary>
		/// Only RvtConfiguration is duplicated: the Properties array and ExternalParement are
		/// shared with the original, which is why variant code assigns a new Properties array
		/// instead of editing entries in place.
		/// </summary>
		public BRIVAVIASolution Copy()
		{
			return new BRIVAVIASolution() { Famille = this.Famille, Name = this.Name, IsChecked = this.IsChecked, Id = this.Id, Parois = this.Parois, Properties = this.Properties,
				ExternalParement = this.ExternalParement, RvtConfiguration=this.RvtConfiguration.Copy(), ParoisId = this.ParoisId};
		}

		/// <summary>
		/// Starts with an empty array so the Find-based getters work before the back end fills
		/// Properties.
		/// </summary>
		public BRIVAVIASolution()
		{
            Properties = new KeyValuePair<string, string>[0];
		}

		public string ParoisId { get; set; }

		/// <summary>
		/// Builds "Name - internal parement - fire resistance unit - acoustic unit [- thermal unit]
		/// - thickness mm [- external parement (thickness)]". Units come from the current property
		/// dictionary and are appended only when a matching definition exists. Null values
		/// concatenate as empty text.
		/// </summary>
		public string GetTypeName()
		{
			string name = Name;
			name += " - ";
			name += GetInternalParement();
            name += " - ";
            name += GetFireResistance();
            BRIVAVIAProperty pa = BRIVAVIAPropertyManager.Get().CurrentDictionnary.Find(x => x.Guid == "D2EEA4D8-0289-40EF-B402-BD53246EDB9F");
            if (pa != null)
            {
                name += " ";
                name += pa.UnitString;
            }
            name += " - ";
			name += GetAcousticAffaiblissement();
            // The acoustic unit falls back to the second key's definition when the first is
            // absent, in the same key order as GetAcousticAffaiblissement.
            BRIVAVIAProperty p = BRIVAVIAPropertyManager.Get().CurrentDictionnary.Find(x => x.Guid == "BD3E2AF0-BFCA-419B-BB6F-451935B074A7");
			if(p == null)
            {
                p = BRIVAVIAPropertyManager.Get().CurrentDictionnary.Find(x => x.Guid == "731776B7-A9C3-437D-BED1-1ADA12373D39");
            }
			if(p != null)
            {
                name += " ";
                name += p.UnitString;
            }

			// The thermal segment, separator included, is added only when this property has a
			// non-empty value.
			string thermalTransmittance = GetPropertyValue("064409E0-A2FC-4750-B195-3DE246F1BA49");
			if (!string.IsNullOrEmpty(thermalTransmittance))
			{
				name += " - ";
				name += thermalTransmittance;

                BRIVAVIAProperty p2 = BRIVAVIAPropertyManager.Get().CurrentDictionnary.Find(x => x.Guid == "064409E0-A2FC-4750-B195-3DE246F1BA49");
                if (p2 != null)
                {
                    name += " ";
                    name += p2.UnitString;
                }
            }

			name += " - ";
			name += GetThickness();
			name += " mm";
			if (ExternalParement != null)
			{
				name += " - ";
				name += ExternalParement.Name + " (" + ExternalParement.Thickness.ToString() + ")";
			}
			return name;
		}

		public string Id { get; set; }
		public string Parois { get; set; }
		public string Famille { get; set; }
		public string Name { get; set; }
        public string CompatiblesParementExt { get; set; }

        public BRIVAVIAExternalParement ExternalParement { get; set; }

        public bool IsChecked { get; set; }

		/// <summary>
		/// Unlike GetPropertyValue, these direct getters return null rather than an empty string
		/// when the key is absent.
		/// </summary>
		public string GetInternalParement()
		{
			return Properties.ToList().Find(x => x.Key == "C2131721-62B6-4B30-A440-A3F4BFD93E12").Value;
		}

        public string GetFireResistance()
        {
            return Properties.ToList().Find(x => x.Key == "D2EEA4D8-0289-40EF-B402-BD53246EDB9F").Value;
        }

		/// <summary>
		/// Tries the first key and moves to the second only when the first is not present (Key
		/// null); a present key with an empty value is returned as is.
		/// </summary>
		public string GetAcousticAffaiblissement()
        {
            var id = Properties.ToList().Find(x => x.Key == "BD3E2AF0-BFCA-419B-BB6F-451935B074A7");
			if(string.IsNullOrEmpty(id.Key))
            {
                id = Properties.ToList().Find(x => x.Key == "731776B7-A9C3-437D-BED1-1ADA12373D39");
            }
			return id.Value;
        }

		public string GetThermicTransmission()
        {
            return Properties.ToList().Find(x => x.Key == "A589796E-5277-4742-8D08-2A61D74FC515").Value;
        }

		/// <summary>
		/// Maps known parement codes to millimetres after removing spaces and lowercasing, e.g. "2
		/// BA13" becomes "2ba13" and gives "26"; any other or empty value gives "0".
		/// </summary>
		public string GetInternalParementThickness()
		{
            // thickness of the internal parement
            string inParement = GetPropertyValue("C2131721-62B6-4B30-A440-A3F4BFD93E12");
            if (!string.IsNullOrEmpty(inParement))
            {
                inParement = inParement.Replace(" ", "");
                inParement = inParement.ToLower();

                if (inParement == "1ba18")
                {
                    return "18";
                }
                else if (inParement == "2ba18")
                {
                    return "36";
                }
                else if (inParement == "1ba13")
                {
                    return "13";
                }
                else if (inParement == "2ba13")
                {
                    return "26";
                }
                else if (inParement == "1ba15f")
                {
                    return "15";
                }
                else if (inParement == "2ba15f")
                {
                    return "30";
                }
            }

            return "0";
        }
		/// <summary>
		/// The ossature value minus the internal parement thickness, e.g. ossature "120" with
		/// parement "2ba13" gives 120 - 26 = 94. A missing ossature value starts from 0, so the
		/// result can be negative.
		/// </summary>
		public string GetInternalOssatureThickness()
        {
            double dossatureThickness = 0;
            string ossatureThickness = GetPropertyValue("E7E60E9C-D67C-489A-B1BA-D07EC162DC3F");
            if (!string.IsNullOrEmpty(ossatureThickness))
            {
                ElmeBex.Maths.FHDouble.FromString(ossatureThickness, out dossatureThickness);
            }

            string inParement = GetInternalParementThickness();
            if (!string.IsNullOrEmpty(inParement))
            {
                double dinParement = 0;
                if(ElmeBex.Maths.FHDouble.FromString(inParement, out dinParement))
                {
                    dossatureThickness -= dinParement;
                }
            }

            return dossatureThickness.ToString();
        }

		/// <summary>
		/// Adds the ossature value, both insulation values, the external parement thickness, the
		/// acoustic finish and the internal ending value, then 10 more, plus another 10 for Famille
		/// "Mur 3". For example, ossature 145 and layer insulation 60 on "Mur 3" give 145 + 60 + 10
		/// + 10 = 225. Apart from the ossature value, values that fail to parse are skipped.
		/// </summary>
		public string GetThickness()
        {
            double totalThickness = 0;
            string ossatureThickness = GetPropertyValue("E7E60E9C-D67C-489A-B1BA-D07EC162DC3F");
            if (!string.IsNullOrEmpty(ossatureThickness))
            {
                ElmeBex.Maths.FHDouble.FromString(ossatureThickness, out totalThickness);
            }

            // thickness of the insulation in the ossature
            string ossatureInsulation = GetPropertyValue("978E0702-C92D-4965-9A28-8054DAFD3E93");
            if (!string.IsNullOrEmpty(ossatureInsulation))
            {
                double dossatureInsulation = 0;
                if (ElmeBex.Maths.FHDouble.FromString(ossatureInsulation, out dossatureInsulation))
                {
                    totalThickness += dossatureInsulation;
                }
            }

            string layerInsulation = GetPropertyValue("F0787127-649D-44B4-A587-37C2A06ACE31");
            if (!string.IsNullOrEmpty(layerInsulation))
            {
                double dlayerInsulation = 0;
                if (ElmeBex.Maths.FHDouble.FromString(layerInsulation, out dlayerInsulation))
                {
                    totalThickness += dlayerInsulation;
                }
            }

            // thickness of the external parement
            if (ExternalParement != null)
            {
                totalThickness += ExternalParement.Thickness;
            }

            // finition acoustique
            string endingLayerThickness = GetPropertyValue("179B80D3-19B7-40A9-BC40-0AC558844348");
            if (!string.IsNullOrEmpty(endingLayerThickness))
            {
                double dendingLayerThickness = 0;
                if (ElmeBex.Maths.FHDouble.FromString(endingLayerThickness, out dendingLayerThickness))
                {
                    totalThickness += dendingLayerThickness;
                }
            }

            // thickness of the internal ending layer
            string internalEndingThickness = GetPropertyValue("E101C02C-C094-474F-9956-27F388FA2489");
            // For intermediate floors, BRIVAVIASolutionsManager stores a joist height under this
            // key in each variant.
            if (!string.IsNullOrEmpty(internalEndingThickness))
            {
                double dinEndingThickness = 0;
                if(ElmeBex.Maths.FHDouble.FromString(internalEndingThickness, out dinEndingThickness))
                {
                    totalThickness += dinEndingThickness;
                }
            }

			// Ajoute tj 10mm
			totalThickness += 10;

			// Si c'est un "Mur 3", il y a encore 10mm de rajouté
			if(Famille == "Mur 3")
            {
				totalThickness += 10;
            }

            // Formatted with the current culture, so any decimal separator in the result depends
            // on machine settings.
            return totalThickness.ToString();
		}

		/// <summary>
		/// Three reserved keys from BRIVAVIAColumnsMgr map to computed values: the name, the
		/// external parement name and the total thickness. Any other key is looked up in
		/// Properties, and a missing key or null value comes back as an empty string.
		/// </summary>
		public string GetPropertyValue(string inPropertyKey)
		{
            if(inPropertyKey == BRIVAVIAColumnsMgr.sInternalFamilyNameGuid)
            {
                return Name;
            }
            else if(inPropertyKey == BRIVAVIAColumnsMgr.sInternalExternalParementGuid)
            {
                if(ExternalParement != null)
                {
                    return ExternalParement.ComputeName();
                }
                return "";
            }
            else if(inPropertyKey == BRIVAVIAColumnsMgr.sInternalThicknessGuid)
            {
                return GetThickness();
            }

			var pair = Properties.ToList().Find(x => x.Key == inPropertyKey);
			if(pair.Value == null)
            {
				return "";
            }

			return pair.Value;
		}

	}
}
