// Stand-in for the Revit API's units (Autodesk.Revit.DB: ForgeTypeId, UnitTypeId, UnitUtils, Units,
// FormatOptions, LabelUtils). Revit is a CAD host that is not rebuilt here. Internal units are
// Revit's: lengths in feet, the rest in SI base units with lengths in feet (so a conductivity
// W/(m·K) = kg·m/(s³·K) becomes kg·ft/(s³·K), and W/(m²·K) = kg/(s³·K) is unchanged).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>A unit: its factor to SI and the power of length in its SI dimension.</summary>
    public class ForgeTypeId
    {
        internal readonly double mToSI;
        internal readonly int mLengthPower;
        internal readonly string mSymbol;
        public ForgeTypeId(string typeId) { TypeId = typeId; }
        internal ForgeTypeId(string typeId, double toSI, int lengthPower, string symbol) : this(typeId)
        {
            mToSI = toSI; mLengthPower = lengthPower; mSymbol = symbol;
        }
        public string TypeId { get; }
        public override bool Equals(object obj) => obj is ForgeTypeId f && f.TypeId == TypeId;
        public override int GetHashCode() => TypeId?.GetHashCode() ?? 0;
    }

    public static class UnitTypeId
    {
        public static ForgeTypeId Millimeters { get; } = new ForgeTypeId("autodesk.unit.unit:millimeters", 0.001, 1, "mm");
        public static ForgeTypeId Meters { get; } = new ForgeTypeId("autodesk.unit.unit:meters", 1, 1, "m");
        public static ForgeTypeId Feet { get; } = new ForgeTypeId("autodesk.unit.unit:feet", UnitUtils.FootInMeters, 1, "ft");
        public static ForgeTypeId WattsPerMeterKelvin { get; } = new ForgeTypeId("autodesk.unit.unit:wattsPerMeterKelvin", 1, 1, "W/(m·K)");
        public static ForgeTypeId WattsPerSquareMeterKelvin { get; } = new ForgeTypeId("autodesk.unit.unit:wattsPerSquareMeterKelvin", 1, 0, "W/(m²·K)");
    }

    public enum UnitType { UT_Length, UT_HVAC_ThermalConductivity, UT_HVAC_CoefficientOfHeatTransfer }
    public enum DisplayUnitType { DUT_MILLIMETERS, DUT_METERS, DUT_DECIMAL_FEET, DUT_WATTS_PER_METER_KELVIN, DUT_WATTS_PER_SQUARE_METER_KELVIN }
    // One symbol per DisplayUnitType, in the same order, after UST_NONE (LabelUtils relies on it).
    public enum UnitSymbolType { UST_NONE, UST_MM, UST_M, UST_FT, UST_WATTS_PER_METER_KELVIN, UST_WATTS_PER_SQUARE_METER_KELVIN }

    public static class UnitUtils
    {
        internal const double FootInMeters = 0.3048;

        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId) => value * Factor(unitTypeId);
        public static double ConvertFromInternalUnits(double value, DisplayUnitType displayUnit) => value / Factor(Unit(displayUnit));

        /// <summary>Internal units per unit: SI factor over (feet in metres) to the power of length.</summary>
        private static double Factor(ForgeTypeId unit)
        {
            if (unit == null || unit.mToSI == 0) throw new ArgumentException("Unknown unit " + unit?.TypeId + ".", nameof(unit));
            return unit.mToSI / Math.Pow(FootInMeters, unit.mLengthPower);
        }

        internal static ForgeTypeId Unit(DisplayUnitType displayUnit)
        {
            switch (displayUnit)
            {
                case DisplayUnitType.DUT_MILLIMETERS: return UnitTypeId.Millimeters;
                case DisplayUnitType.DUT_METERS: return UnitTypeId.Meters;
                case DisplayUnitType.DUT_DECIMAL_FEET: return UnitTypeId.Feet;
                case DisplayUnitType.DUT_WATTS_PER_METER_KELVIN: return UnitTypeId.WattsPerMeterKelvin;
                default: return UnitTypeId.WattsPerSquareMeterKelvin;
            }
        }
    }

    public static class LabelUtils
    {
        /// <summary>The symbol of the unit a symbol type stands for; empty for UST_NONE.</summary>
        public static string GetLabelFor(UnitSymbolType symbol)
            => symbol == UnitSymbolType.UST_NONE ? "" : UnitUtils.Unit((DisplayUnitType)(symbol - 1)).mSymbol;
    }

    public class FormatOptions
    {
        public FormatOptions(DisplayUnitType displayUnits) { DisplayUnits = displayUnits; }
        public DisplayUnitType DisplayUnits { get; set; }
        /// <summary>Values are shown rounded to a multiple of this, in display units.</summary>
        public double Accuracy { get; set; } = 0.01;
        public UnitSymbolType UnitSymbol { get; set; } = UnitSymbolType.UST_NONE;
    }

    /// <summary>A document's display formats; a unit type it does not set shows in its SI unit.</summary>
    public class Units
    {
        internal readonly Dictionary<UnitType, FormatOptions> mFormats = new Dictionary<UnitType, FormatOptions>();
        internal Units() { }

        public FormatOptions GetFormatOptions(UnitType unitType)
        {
            if (mFormats.TryGetValue(unitType, out FormatOptions f)) return f;
            return new FormatOptions(unitType == UnitType.UT_Length ? DisplayUnitType.DUT_MILLIMETERS
                : unitType == UnitType.UT_HVAC_ThermalConductivity ? DisplayUnitType.DUT_WATTS_PER_METER_KELVIN
                : DisplayUnitType.DUT_WATTS_PER_SQUARE_METER_KELVIN);
        }
    }
}
