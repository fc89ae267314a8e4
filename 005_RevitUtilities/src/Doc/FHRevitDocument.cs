/*
 * Wraps a Revit document with query and formatting helpers. Elements are found by class or
 * built-in category through FilteredElementCollector. An internal-unit value is turned into a
 * rounded display string using the document's unit settings. Families are selected when their
 * first symbol belongs to a given category.
 */
using Autodesk.Revit.DB;
using ElmeBex.Quality;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RevitUtilities.Doc
{
    public class FHRevitDocument
    {
        public Autodesk.Revit.DB.Document RvtDocument { get; private set; }
        public FHRevitDocument(Autodesk.Revit.DB.Document inRvtDocument)
        {
            this.RvtDocument = inRvtDocument;
        }
        public List<T> FindAllElements<T>() where T : class
        {
            List<T> results = new List<T>();

            foreach (Element e in new FilteredElementCollector(this.RvtDocument).OfClass(typeof(T)))
                results.Add(e as T);

            return results;
        }

        public List<T> FindAllElements<T>(BuiltInCategory inRvtBuiltInCategory) where T : class
        {
            List<T> results = new List<T>();

            foreach (Element e in new FilteredElementCollector(this.RvtDocument).OfCategory(inRvtBuiltInCategory))
                results.Add(e as T);

            return results;
        }

        public string UserValue(double internalValue, Autodesk.Revit.DB.UnitType unitType)
        {
            string value = "";
            // Takes format options from the document for this unit type, so the display unit and
            // accuracy follow the project settings.
            FormatOptions formatOptions = this.RvtDocument.GetUnits().GetFormatOptions(unitType);
            // Converting to decimal throws OverflowException for NaN, infinite or very large
            // values, and a zero Accuracy would make the division below throw.
            double dv = UnitUtils.ConvertFromInternalUnits(internalValue, formatOptions.DisplayUnits);
            // Rounds to the nearest multiple of the display accuracy, halves away from zero: with
            // accuracy 0.5, a value of 12.3 gives 24.6, rounded to 25, times 0.5 gives 12.5.
            decimal Dividend = decimal.Divide(new decimal(dv), new decimal(formatOptions.Accuracy));
            decimal rounded = decimal.Round(Dividend, MidpointRounding.AwayFromZero);
            value = decimal.Multiply(rounded, new decimal(formatOptions.Accuracy)).ToString();
            // UST_NONE means no symbol is shown, so the number is returned without a label.
            if (formatOptions.UnitSymbol != UnitSymbolType.UST_NONE)
            {
                value += " " + Autodesk.Revit.DB.LabelUtils.GetLabelFor(formatOptions.UnitSymbol);
            }
            return value;
        }

        private bool FamilyFirstSymbolCategoryEquals(Family f, BuiltInCategory bic)
        {
            Autodesk.Revit.DB.Document doc = f.Document;
            var symids = f.GetFamilySymbolIds();
            // Only the first symbol's category is checked, so a family with no symbols, or whose
            // first symbol has no category, never matches.
            Category cat = symids.Count == 0 ? null : doc.GetElement(symids.First()).Category;
            return cat != null ? cat.Id.IntegerValue.Equals((int)bic) : false;
        }

        public IEnumerable<Family> GetFamiliesOfCategory(Autodesk.Revit.DB.Document doc, BuiltInCategory bic)
        {
            // Queries the doc argument rather than RvtDocument, and Where is deferred, so the
            // collector and category test run only when the result is enumerated.
            return new FilteredElementCollector(doc)
                .OfClass(typeof(Family))
                .Cast<Family>()
                .Where(f => FamilyFirstSymbolCategoryEquals(f, bic));
        }
    }
}
