/*
 * Builds a layered cross-section preview of a wall, floor or roof solution as a bitmap, and maps a
 * vertical pointer position back to the name of the layer under it. GetParoisLayers picks one of
 * three builders from the runtime type of the solution's RvtConfiguration. Each builder reads
 * thickness strings from the solution, parses them, skips empty or zero values, and returns an
 * ordered list of layer records. GeneratePreview and GetTooltip both rebuild that list on each
 * call and scale it by sSolutionHeight divided by the summed thickness, so the drawn bands and the
 * tooltip lookup line up. GeneratePreview paints each band through DrawOneLayer, which chains the
 * vertical position from one band to the next and calls DrawOssature for framing. Apart from the
 * static BRIVAVIAPreviewConfig settings, no state is shared between calls.
 */
using BRIVAVIA;
using ElmeBex.Datas;
using ElmeBex.Quality;
using ElmeBex.UI.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BRIVAVIA
{
    /// <summary>
    /// Holds no instance state; every member is static and works only from the solution passed in,
    /// so the layer list is rebuilt and new brushes are created on each call.
    /// </summary>
    public class BRIVAVIASolutionPreviewManager
    {
        /// <summary>
        /// One horizontal band of the cross-section: its thickness in solution units, a base brush,
        /// a hatch pattern, and optional framing drawn over it. A band's position in the list is
        /// its drawing order from the top of the image down.
        /// </summary>
        public class BRIVAVIAParoisLayer
        {
            /// <summary>
            /// Chooses which hatch branch DrawOneLayer paints over the solid fill; kNo leaves only
            /// the base brush. Every other value has its own branch there.
            /// </summary>
            public enum FillType
            {
                kNo,
                kIsolantType,
                kITEType,
                kAntiRainType,
                kPareVapeurType,
                kVoile,
                kPanneau,
                kInternalParement,
                kRigidAntiRainType
            }

            /// <summary>
            /// Used only to choose the tooltip text in GetTooltip, where each value has a case.
            /// kExternalParement and kInternalParement also pull names from the solution, and
            /// several other cases append the band's thickness.
            /// </summary>
            public enum LayerType
            {
                kExternalParement,
                kBardages,
                kTasseaux,
                kSolives,
                kAntiRain,
                kRigidAntiRain,
                kEnduitSystem,
                kExternalIsolant,
                kITE,
                kVoile,
                kPanneau,
                kStructureISolant,
                kPareVapeur,
                kInternalIsolant,
                kInternalParement,
                kInternalOssature,
                kChappe,
                kTSI
            }

            public LayerType mLayerType;
            /// <summary>
            /// Thickness in the solution's own units, not pixels; it is scaled by the height ratio
            /// when drawn and summed for that ratio. Layers built from parsed properties are added
            /// only when this value is non-zero.
            /// </summary>
            public double mThickness;
            public Brush mBrush;
            /// <summary>
            /// Read only by DrawOneLayer to choose the hatch.
            /// </summary>
            public FillType mFillType;
            /// <summary>
            /// When true and mHasMetallicOssature is false, DrawOssature paints two filled studs
            /// with crossed diagonals. When both flags are true, neither of its branches draws
            /// anything.
            /// </summary>
            public bool mHasOssature;
            /// <summary>
            /// When true and mHasOssature is false, DrawOssature outlines two open profiles in
            /// thick black lines instead of filled studs. Only set for the "Mur 5" internal
            /// insulation.
            /// </summary>
            public bool mHasMetallicOssature;
            /// <summary>
            /// Width of each stud, measured along sPreviewLenght. It stays 0 when no spacing
            /// property was parsed, and the studs then have no width.
            /// </summary>
            public double mOssatureThickness;
            /// <summary>
            /// Gap between the two studs, in the same units as mOssatureThickness. Together they
            /// decide how far the pair sits from the band's edges.
            /// </summary>
            public double mOssatureAntrax;
            /// <summary>
            /// Read only in the timber-stud branch of DrawOssature; layers without framing leave it
            /// null.
            /// </summary>
            public Brush mOssatureBrush;
        };

        /// <summary>
        /// Lists floor layers from the top down: screed, panel, joist band, then the optional joist
        /// insulation, TSI, structural insulation and internal facing. Unlike the wall builder, it
        /// does not reverse the list, so the screed is painted at the top.
        /// </summary>
        static private List<BRIVAVIAParoisLayer> GetFloorsParoisLayers(BRIVAVIASolution inSolution)
        {
            List<BRIVAVIAParoisLayer> lLayers = new List<BRIVAVIAParoisLayer>();

            // CHAPPE //
            BRIVAVIAParoisLayer lChappe = new BRIVAVIAParoisLayer();
            // Fixed 30-unit screed, added for every floor whatever its family.
            lChappe.mBrush = new SolidBrush(Color.FromArgb(216, 231, 226));
            lChappe.mThickness = 30;
            lChappe.mLayerType = BRIVAVIAParoisLayer.LayerType.kChappe;
            lChappe.mFillType = BRIVAVIAParoisLayer.FillType.kNo;
            lLayers.Add(lChappe);
            // ------- //

            // PANNEAU //
            BRIVAVIAParoisLayer lPanneau = new BRIVAVIAParoisLayer();
            // Fixed 20-unit panel hatched with crosses by the kPanneau branch of DrawOneLayer.
            lPanneau.mBrush = new SolidBrush(Color.FromArgb(233, 176, 65));
            lPanneau.mThickness = 20;
            lPanneau.mLayerType = BRIVAVIAParoisLayer.LayerType.kPanneau;
            lPanneau.mFillType = BRIVAVIAParoisLayer.FillType.kPanneau;
            lLayers.Add(lPanneau);
            // ----------- //

            // OSSATURE + ISOLANT (épaisseur de solive) //
            string lOssatureHeight = inSolution.GetPropertyValue("E101C02C-C094-474F-9956-27F388FA2489");
            // A height of 220 is used when the property is empty. int.Parse accepts only integer
            // text, so a value like "220.5" raises FormatException here rather than the
            // FHException used for the other properties.
            int lHeight = 220;
            if (!string.IsNullOrEmpty(lOssatureHeight))
            {
                lHeight = int.Parse(lOssatureHeight);
            }
            // The joist band has a transparent base brush, so only the two studs show. Their width
            // of 50 and gap of 360 are fixed, unlike the wall framing, which reads them from
            // properties.
            BRIVAVIAParoisLayer lStructOssature = new BRIVAVIAParoisLayer();
            lStructOssature.mFillType = BRIVAVIAParoisLayer.FillType.kNo;
            lStructOssature.mHasOssature = true;
            lStructOssature.mThickness = lHeight;
            lStructOssature.mOssatureThickness = 50;
            lStructOssature.mOssatureAntrax = 360;
            lStructOssature.mLayerType = BRIVAVIAParoisLayer.LayerType.kSolives;
            lStructOssature.mBrush = Brushes.Transparent;
            lStructOssature.mOssatureBrush = new SolidBrush(Color.FromArgb(182, 157, 125));
            lLayers.Add(lStructOssature);
            // ------------- //

            // isolant des solives
            string lISolantHeight = inSolution.GetPropertyValue("179B80D3-19B7-40A9-BC40-0AC558844348");
            // The same three-step pattern is used for every optional layer below. Empty text adds
            // nothing, text FHDouble cannot parse throws an FHException carrying the property id
            // and the value, and a value within 1e-06 of zero adds nothing.
            if (!string.IsNullOrEmpty(lISolantHeight))
            {
                double lISolantThickness = 0.0;
                FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lISolantHeight, out lISolantThickness),
                    "Cannot get double value from string",
                    new FHParameter("Parameter Guid", "179B80D3-19B7-40A9-BC40-0AC558844348"),
                    new FHParameter("Value", lISolantHeight));
                // Zero means no insulation layer at all, so the band is left out rather than drawn
                // with no height.
                if (!ElmeBex.Maths.FHDouble.IsZero(lISolantThickness, 1e-06))
                {
                    BRIVAVIAParoisLayer lIsolant = new BRIVAVIAParoisLayer();
                    lIsolant.mBrush = new SolidBrush(Color.FromArgb(251, 243, 195));
                    // This insulation is tagged kExternalIsolant, so its tooltip reads as exterior
                    // insulation even though it sits below the joist band.
                    lIsolant.mThickness = lISolantThickness;
                    lIsolant.mLayerType = BRIVAVIAParoisLayer.LayerType.kExternalIsolant;
                    lIsolant.mFillType = BRIVAVIAParoisLayer.FillType.kIsolantType;
                    lIsolant.mHasOssature = false;
                    lLayers.Add(lIsolant);
                }
            }
            // --------------- //

            // TSI
            if (inSolution.Famille == "Plancher intermédiaire 2")
            {
                // Only the exact family string "Plancher intermédiaire 2" gets this fixed 70-unit
                // band. It is added after the joist insulation, so it is drawn below it.
                BRIVAVIAParoisLayer lTSI = new BRIVAVIAParoisLayer();
                lTSI.mBrush = new SolidBrush(Color.FromArgb(236, 229, 221));
                lTSI.mThickness = 70.0;
                lTSI.mLayerType = BRIVAVIAParoisLayer.LayerType.kTSI;
                lTSI.mFillType = BRIVAVIAParoisLayer.FillType.kNo;
                lLayers.Add(lTSI);
            }
            // ---- //

            // ISOLANT STRUCTURE
            if (inSolution.Famille == "Plancher intermédiaire 2" || inSolution.Famille.Contains("Plancher bas"))
            {
                // Reached for "Plancher intermédiaire 2" and for any family whose name contains
                // "Plancher bas". Other floor families skip this insulation even when the property
                // holds a value.
                string lISolantStructure = inSolution.GetPropertyValue("978E0702-C92D-4965-9A28-8054DAFD3E93");
                if (!string.IsNullOrEmpty(lISolantStructure))
                {
                    double lISolantStructureThickness = 0.0;
                    FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lISolantStructure, out lISolantStructureThickness),
                        "Cannot get double value from string",
                        new FHParameter("Parameter Guid", "978E0702-C92D-4965-9A28-8054DAFD3E93"),
                        new FHParameter("Value", lISolantStructure));
                    if (!ElmeBex.Maths.FHDouble.IsZero(lISolantStructureThickness, 1e-06))
                    {
                        BRIVAVIAParoisLayer lIsolant = new BRIVAVIAParoisLayer();
                        lIsolant.mBrush = new SolidBrush(Color.FromArgb(251, 243, 195));
                        lIsolant.mThickness = lISolantStructureThickness;
                        lIsolant.mLayerType = BRIVAVIAParoisLayer.LayerType.kStructureISolant;
                        lIsolant.mFillType = BRIVAVIAParoisLayer.FillType.kIsolantType;
                        lIsolant.mHasOssature = false;
                        lLayers.Add(lIsolant);
                    }
                }
            }
            // ---------------- //

            // Parement interieur
            string lInternalParementThickness = inSolution.GetInternalParementThickness();
            // The facing thickness comes from a solution method rather than a property id. It is
            // parsed with the same empty, throw and zero rules as the properties above.
            if (!string.IsNullOrEmpty(lInternalParementThickness))
            {
                double lInternalParementValue = 0.0;
                FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lInternalParementThickness, out lInternalParementValue),
                    "Cannot get double value from string",
                    new FHParameter("Parameter Guid", "E7E60E9C-D67C-489A-B1BA-D07EC162DC3F"),
                    new FHParameter("Value", lInternalParementThickness));
                // A zero facing is left out, so the floor ends at the last insulation band.
                if (!ElmeBex.Maths.FHDouble.IsZero(lInternalParementValue, 1e-06))
                {
                    BRIVAVIAParoisLayer lBrush = new BRIVAVIAParoisLayer();
                    lBrush.mBrush = new SolidBrush(Color.FromArgb(218, 215, 215));
                    lBrush.mThickness = lInternalParementValue;
                    lBrush.mLayerType = BRIVAVIAParoisLayer.LayerType.kInternalParement;
                    lBrush.mFillType = BRIVAVIAParoisLayer.FillType.kInternalParement;
                    lBrush.mHasOssature = false;
                    lLayers.Add(lBrush);
                }
            }
            // -------------------- //

            return lLayers;
        }

        /// <summary>
        /// Lists roof layers: the main insulation, the between-rafter insulation and the internal
        /// facing, in that order and without reversing. Both insulation bands are tagged
        /// kInternalIsolant, so they show the same tooltip text apart from the thickness.
        /// </summary>
        static private List<BRIVAVIAParoisLayer> GetRoofsParoisLayers(BRIVAVIASolution inSolution)
        {
            List<BRIVAVIAParoisLayer> lLayers = new List<BRIVAVIAParoisLayer>();

            // ISOLANT INTERIEUR
            string lIntIsolantThickness = inSolution.GetPropertyValue("978E0702-C92D-4965-9A28-8054DAFD3E93");
            // An empty property skips this band. Unparsable text throws, and zero adds nothing.
            if (!string.IsNullOrEmpty(lIntIsolantThickness))
            {
                double lIntIsolantValue = 0.0;
                FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lIntIsolantThickness, out lIntIsolantValue),
                    "Cannot get double value from string",
                    new FHParameter("Parameter Guid", "978E0702-C92D-4965-9A28-8054DAFD3E93"),
                    new FHParameter("Value", lIntIsolantThickness));
                if (!ElmeBex.Maths.FHDouble.IsZero(lIntIsolantValue, 1e-06))
                {
                    BRIVAVIAParoisLayer lIsolant = new BRIVAVIAParoisLayer();
                    lIsolant.mBrush = new SolidBrush(Color.FromArgb(251, 243, 195));
                    lIsolant.mThickness = lIntIsolantValue;
                    lIsolant.mLayerType = BRIVAVIAParoisLayer.LayerType.kInternalIsolant;
                    lIsolant.mFillType = BRIVAVIAParoisLayer.FillType.kIsolantType;
                    lIsolant.mHasOssature = false;
                    lLayers.Add(lIsolant);
                }
            }
            // ----------------- //

            // ISOLANT ENTRE CHEVRONS //
            string lBetweenChevronsIsolantThickness = inSolution.GetPropertyValue("179B80D3-19B7-40A9-BC40-0AC558844348");
            // This band reads the same property that floors use for joist insulation, and is added
            // below the first insulation band.
            if (!string.IsNullOrEmpty(lBetweenChevronsIsolantThickness))
            {
                double lBetweenChevronsIsolantValue = 0.0;
                FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lBetweenChevronsIsolantThickness, out lBetweenChevronsIsolantValue),
                    "Cannot get double value from string",
                    new FHParameter("Parameter Guid", "83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469"),
                    new FHParameter("Value", lBetweenChevronsIsolantThickness));
                if (!ElmeBex.Maths.FHDouble.IsZero(lBetweenChevronsIsolantValue, 1e-06))
                {
                    BRIVAVIAParoisLayer lIsolant = new BRIVAVIAParoisLayer();
                    lIsolant.mBrush = new SolidBrush(Color.FromArgb(251, 243, 195));
                    lIsolant.mThickness = lBetweenChevronsIsolantValue;
                    lIsolant.mLayerType = BRIVAVIAParoisLayer.LayerType.kInternalIsolant;
                    lIsolant.mFillType = BRIVAVIAParoisLayer.FillType.kIsolantType;
                    lIsolant.mHasOssature = false;
                    lLayers.Add(lIsolant);
                }
            }
            // ---------------------- //

            // Parement interieur
            string lInternalParementThickness = inSolution.GetInternalParementThickness();
            // Same facing logic as in the floor builder; when it is present it is the last band.
            if (!string.IsNullOrEmpty(lInternalParementThickness))
            {
                double lInternalParementValue = 0.0;
                FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lInternalParementThickness, out lInternalParementValue),
                    "Cannot get double value from string",
                    new FHParameter("Parameter Guid", "E7E60E9C-D67C-489A-B1BA-D07EC162DC3F"),
                    new FHParameter("Value", lInternalParementThickness));
                if (!ElmeBex.Maths.FHDouble.IsZero(lInternalParementValue, 1e-06))
                {
                    BRIVAVIAParoisLayer lBrush = new BRIVAVIAParoisLayer();
                    lBrush.mBrush = new SolidBrush(Color.FromArgb(218, 215, 215));
                    lBrush.mThickness = lInternalParementValue;
                    lBrush.mLayerType = BRIVAVIAParoisLayer.LayerType.kInternalParement;
                    lBrush.mFillType = BRIVAVIAParoisLayer.FillType.kInternalParement;
                    lBrush.mHasOssature = false;
                    lLayers.Add(lBrush);
                }
            }
            // -------------------- //

            return lLayers;
        }

        /// <summary>
        /// Lists wall layers from the exterior inwards, then reverses them so the internal facing
        /// is painted at the top of the image and the exterior at the bottom. The family string
        /// chooses among the exterior finish, the sheathing and the internal framing variants.
        /// </summary>
        static private List<BRIVAVIAParoisLayer> GetWallsParoisLayers(BRIVAVIASolution inSolution)
        {
            List<BRIVAVIAParoisLayer> lLayers = new List<BRIVAVIAParoisLayer>();

            // Spacing and height are read once and reused for the battens, the main frame and the
            // "Mur 5" metal frame. Each reuse parses them again and ignores empty or zero values.
            string lSpaceBetweenChevrons = inSolution.GetPropertyValue("6658DB87-ED18-4F5D-85EA-C20B7B4CCB21");
            string lChevronHeight = inSolution.GetPropertyValue("A49950D5-3B18-4DA4-8EB2-E09C339908D3");

            // Every family except "Mur 7" gets the facing, cladding, battens and rain screen. "Mur
            // 7" gets a single render band instead.
            if (inSolution.Famille != "Mur 7")
            {
                // The facing band exists only when the solution has an ExternalParement.
                // GetTooltip depends on this, because it dereferences ExternalParement for this
                // layer type.
                if (inSolution.ExternalParement != null)
                {
                    BRIVAVIAParoisLayer lParement = new BRIVAVIAParoisLayer();
                    lParement.mFillType = BRIVAVIAParoisLayer.FillType.kNo;
                    lParement.mHasOssature = false;
                    lParement.mLayerType = BRIVAVIAParoisLayer.LayerType.kExternalParement;
                    lParement.mThickness = inSolution.ExternalParement.Thickness;
                    lParement.mBrush = new SolidBrush(Color.FromArgb(150, 150, 150));
                    lLayers.Add(lParement);
                }

                // bardage
                BRIVAVIAParoisLayer lBardage = new BRIVAVIAParoisLayer();
                lBardage.mFillType = BRIVAVIAParoisLayer.FillType.kNo;
                lBardage.mHasOssature = false;
                lBardage.mLayerType = BRIVAVIAParoisLayer.LayerType.kBardages;
                lBardage.mBrush = new SolidBrush(Color.FromArgb(182, 157, 125));
                // Fixed 16-unit cladding band with no hatch.
                lBardage.mThickness = 16;
                lLayers.Add(lBardage);

                //tasseaux
                BRIVAVIAParoisLayer lTasseaux = new BRIVAVIAParoisLayer();
                lTasseaux.mFillType = BRIVAVIAParoisLayer.FillType.kNo;
                lTasseaux.mHasOssature = true;
                // Battens are a 15-unit transparent band that shows only its two studs. Their
                // width and gap come from the two properties when these parse to non-zero values,
                // and stay 0 otherwise.
                lTasseaux.mThickness = 15;
                lTasseaux.mLayerType = BRIVAVIAParoisLayer.LayerType.kTasseaux;
                lTasseaux.mBrush = System.Drawing.Brushes.Transparent;
                lTasseaux.mOssatureBrush = new SolidBrush(Color.FromArgb(236, 229, 221));
                if (!string.IsNullOrEmpty(lSpaceBetweenChevrons))
                {
                    double lVal = 0.0;
                    FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lSpaceBetweenChevrons, out lVal),
                        "Cannot get double value from string",
                        new FHParameter("Parameter Guid", "6658DB87-ED18-4F5D-85EA-C20B7B4CCB21"),
                        new FHParameter("Value", lSpaceBetweenChevrons));
                    // Zero spacing is ignored, so the stud width stays at its default of 0.
                    if (!ElmeBex.Maths.FHDouble.IsZero(lVal, 1e-06))
                    {
                        lTasseaux.mOssatureThickness = lVal;
                    }
                }
                if (!string.IsNullOrEmpty(lChevronHeight))
                {
                    double lVal = 0.0;
                    FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lChevronHeight, out lVal),
                        "Cannot get double value from string",
                        new FHParameter("Parameter Guid", "A49950D5-3B18-4DA4-8EB2-E09C339908D3"),
                        new FHParameter("Value", lChevronHeight));
                    // A zero height leaves the gap at 0, which places the two studs side by side.
                    if (!ElmeBex.Maths.FHDouble.IsZero(lVal, 1e-06))
                    {
                        lTasseaux.mOssatureAntrax = lVal;
                    }
                }
                lLayers.Add(lTasseaux);

                //pare-pluie
                BRIVAVIAParoisLayer lAntiRain = new BRIVAVIAParoisLayer();
                lAntiRain.mBrush = new SolidBrush(Color.FromArgb(87, 166, 250));
                // The default rain screen is a 6-unit band hatched with white dashes along its
                // centre line.
                lAntiRain.mThickness = 6;
                lAntiRain.mLayerType = BRIVAVIAParoisLayer.LayerType.kAntiRain;
                lAntiRain.mFillType = BRIVAVIAParoisLayer.FillType.kAntiRainType;
                lAntiRain.mHasOssature = false;
                // For "Mur 2" the same record becomes a 16-unit rigid rain screen with a
                // crosshatch pattern and another colour. It is still a single band.
                if (inSolution.Famille == "Mur 2")
                {
                    lAntiRain.mThickness = 16;
                    lAntiRain.mLayerType = BRIVAVIAParoisLayer.LayerType.kRigidAntiRain;
                    lAntiRain.mFillType = BRIVAVIAParoisLayer.FillType.kRigidAntiRainType;
                    lAntiRain.mBrush = new SolidBrush(Color.FromArgb(233, 176, 65));
                }
                lLayers.Add(lAntiRain);
            }
            else //Mur 7
            {
                //enduit
                BRIVAVIAParoisLayer lEnduit = new BRIVAVIAParoisLayer();
                lEnduit.mBrush = new SolidBrush(Color.FromArgb(246, 229, 194));
                // The cast to int is stored as the double 9.0, so the render band is always 9
                // units thick.
                lEnduit.mThickness = (int)9;
                lEnduit.mLayerType = BRIVAVIAParoisLayer.LayerType.kEnduitSystem;
                lEnduit.mFillType = BRIVAVIAParoisLayer.FillType.kNo;
                lLayers.Add(lEnduit);
            }

            // ITE
            string lExternalIsolant = inSolution.GetPropertyValue("F0787127-649D-44B4-A587-37C2A06ACE31");
            // Exterior insulation applies to every wall family. It sits after the rain screen, or
            // after the render for "Mur 7".
            if (!string.IsNullOrEmpty(lExternalIsolant))
            {
                double lVal = 0.0;
                FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lExternalIsolant, out lVal),
                    "Cannot get double value from string",
                    new FHParameter("Parameter Guid", "F0787127-649D-44B4-A587-37C2A06ACE31"),
                    new FHParameter("Value", lExternalIsolant));
                if (!ElmeBex.Maths.FHDouble.IsZero(lVal, 1e-06))
                {
                    BRIVAVIAParoisLayer lIsolant = new BRIVAVIAParoisLayer();
                    lIsolant.mBrush = new SolidBrush(Color.FromArgb(251, 243, 195));
                    lIsolant.mThickness = lVal;
                    lIsolant.mLayerType = BRIVAVIAParoisLayer.LayerType.kExternalIsolant;
                    lIsolant.mFillType = BRIVAVIAParoisLayer.FillType.kIsolantType;
                    lIsolant.mHasOssature = false;
                    // For "Mur 7" the exterior insulation is relabelled as ITE. DrawOneLayer then
                    // draws it with the cell pattern instead of waves, and the tooltip prefix
                    // changes.
                    if (inSolution.Famille == "Mur 7") //isolant ITE
                    {
                        lIsolant.mLayerType = BRIVAVIAParoisLayer.LayerType.kITE;
                        lIsolant.mFillType = BRIVAVIAParoisLayer.FillType.kITEType;
                    }
                    lLayers.Add(lIsolant);
                }
            }

            // "Mur 2" has no sheathing on the outer side of the frame. It gets its board on the
            // inner side, added further down.
            if (inSolution.Famille != "Mur 2")
            {
                //voile
                BRIVAVIAParoisLayer lVoile = new BRIVAVIAParoisLayer();
                lVoile.mBrush = new SolidBrush(Color.FromArgb(233, 176, 65));
                // Fixed 12-unit sheathing band, hatched with groups of short slanted strokes.
                lVoile.mThickness = 12;
                lVoile.mLayerType = BRIVAVIAParoisLayer.LayerType.kVoile;
                lVoile.mFillType = BRIVAVIAParoisLayer.FillType.kVoile;
                lLayers.Add(lVoile);
            }

            // ossature + isolant
            string lOssatureHeight = inSolution.GetPropertyValue("978E0702-C92D-4965-9A28-8054DAFD3E93");
            // The main frame is an insulation band with timber studs drawn over it. Its thickness
            // comes from the same property that floors and roofs read for structural or main
            // insulation.
            if (!string.IsNullOrEmpty(lOssatureHeight))
            {
                double lVal = 0.0;
                FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lOssatureHeight, out lVal),
                    "Cannot get double value from string",
                    new FHParameter("Parameter Guid", "978E0702-C92D-4965-9A28-8054DAFD3E93"),
                    new FHParameter("Value", lOssatureHeight));
                if (!ElmeBex.Maths.FHDouble.IsZero(lVal, 1e-06))
                {
                    BRIVAVIAParoisLayer lOssature = new BRIVAVIAParoisLayer();
                    lOssature.mBrush = new SolidBrush(Color.FromArgb(251, 243, 195));
                    // The thickness is stored before lVal is reused for the spacing and height.
                    // Moving this assignment after those parses would give the band the stud
                    // height instead.
                    lOssature.mThickness = lVal;
                    lOssature.mLayerType = BRIVAVIAParoisLayer.LayerType.kStructureISolant;
                    lOssature.mFillType = BRIVAVIAParoisLayer.FillType.kIsolantType;
                    lOssature.mHasOssature = true;
                    lOssature.mOssatureBrush = new SolidBrush(Color.FromArgb(182, 157, 125));
                    // The stud width and gap follow the same rules as the battens, so the battens
                    // and the main frame show the same stud layout.
                    if (!string.IsNullOrEmpty(lSpaceBetweenChevrons))
                    {
                        FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lSpaceBetweenChevrons, out lVal),
                            "Cannot get double value from string",
                            new FHParameter("Parameter Guid", "6658DB87-ED18-4F5D-85EA-C20B7B4CCB21"),
                            new FHParameter("Value", lSpaceBetweenChevrons));
                        if (!ElmeBex.Maths.FHDouble.IsZero(lVal, 1e-06))
                        {
                            lOssature.mOssatureThickness = lVal;
                        }
                    }
                    if (!string.IsNullOrEmpty(lChevronHeight))
                    {
                        FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lChevronHeight, out lVal),
                            "Cannot get double value from string",
                            new FHParameter("Parameter Guid", "A49950D5-3B18-4DA4-8EB2-E09C339908D3"),
                            new FHParameter("Value", lChevronHeight));
                        if (!ElmeBex.Maths.FHDouble.IsZero(lVal, 1e-06))
                        {
                            lOssature.mOssatureAntrax = lVal;
                        }
                    }
                    lLayers.Add(lOssature);
                }
            }

            // "Mur 3" and "Mur 2" get a board on the inner side of the frame. "Mur 3" therefore
            // has sheathing on both sides of the frame, and "Mur 2" only on this inner side.
            if (inSolution.Famille == "Mur 3" || inSolution.Famille == "Mur 2")
            {
                // voile carton plâtre
                BRIVAVIAParoisLayer lCartonPlatre = new BRIVAVIAParoisLayer();
                lCartonPlatre.mBrush = new SolidBrush(Color.FromArgb(233, 176, 65));
                lCartonPlatre.mThickness = 12;
                lCartonPlatre.mLayerType = BRIVAVIAParoisLayer.LayerType.kVoile;
                lCartonPlatre.mFillType = BRIVAVIAParoisLayer.FillType.kVoile;
                lLayers.Add(lCartonPlatre);
            }

            // pare-vapeur //
            BRIVAVIAParoisLayer lPareVapeur = new BRIVAVIAParoisLayer();
            // A 6-unit vapour barrier is added for every wall family, between the frame and the
            // internal layers. The reverse at the end puts it just under the internal insulation
            // or counter-frame.
            lPareVapeur.mBrush = new SolidBrush(Color.FromArgb(226, 59, 27));
            lPareVapeur.mThickness = 6;
            lPareVapeur.mLayerType = BRIVAVIAParoisLayer.LayerType.kPareVapeur;
            lPareVapeur.mFillType = BRIVAVIAParoisLayer.FillType.kPareVapeurType;
            lPareVapeur.mHasOssature = false;
            lLayers.Add(lPareVapeur);
            // ------------ //

            // isolant intérieur //
            string lInternalIsolantThickness = inSolution.GetPropertyValue("83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469");
            // A zero value, written "0" or "0.0", is excluded here so that an explicit zero
            // insulation falls through to the internal counter-frame branch.
            if (!string.IsNullOrEmpty(lInternalIsolantThickness)
                && !(ElmeBex.Maths.FHDouble.FromString(lInternalIsolantThickness, out double lZeroValue) && ElmeBex.Maths.FHDouble.IsZero(lZeroValue, 1e-06)))
            {
                // Text that FHDouble cannot parse still passes the outer test, so ThrowIfFalse
                // below raises for it. A parsed zero never reaches this point, which means the
                // inner zero check only guards values within tolerance.
                double lInternalIsolantValue = 0.0;
                FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lInternalIsolantThickness, out lInternalIsolantValue),
                    "Cannot get double value from string",
                    new FHParameter("Parameter Guid", "83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469"),
                    new FHParameter("Value", lInternalIsolantThickness));
                if (!ElmeBex.Maths.FHDouble.IsZero(lInternalIsolantValue, 1e-06))
                {
                    BRIVAVIAParoisLayer lIsolant = new BRIVAVIAParoisLayer();
                    lIsolant.mBrush = new SolidBrush(Color.FromArgb(251, 243, 195));
                    lIsolant.mThickness = lInternalIsolantValue;
                    lIsolant.mLayerType = BRIVAVIAParoisLayer.LayerType.kInternalIsolant;
                    lIsolant.mFillType = BRIVAVIAParoisLayer.FillType.kIsolantType;
                    lIsolant.mHasOssature = false;
                    lIsolant.mHasMetallicOssature = false;
                    // Only "Mur 5" draws metal profiles over its internal insulation.
                    // lInternalIsolantValue is reused for the spacing and height after the band's
                    // thickness has already been stored.
                    if (inSolution.Famille == "Mur 5")
                    {
                        lIsolant.mHasMetallicOssature = true;
                        lIsolant.mOssatureBrush = new SolidBrush(Color.FromArgb(182, 157, 125));
                        if (!string.IsNullOrEmpty(lSpaceBetweenChevrons))
                        {
                            FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lSpaceBetweenChevrons, out lInternalIsolantValue),
                                "Cannot get double value from string",
                                new FHParameter("Parameter Guid", "6658DB87-ED18-4F5D-85EA-C20B7B4CCB21"),
                                new FHParameter("Value", lSpaceBetweenChevrons));
                            if (!ElmeBex.Maths.FHDouble.IsZero(lInternalIsolantValue, 1e-06))
                            {
                                lIsolant.mOssatureThickness = lInternalIsolantValue;
                            }
                        }
                        if (!string.IsNullOrEmpty(lChevronHeight))
                        {
                            FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lChevronHeight, out lInternalIsolantValue),
                                "Cannot get double value from string",
                                new FHParameter("Parameter Guid", "A49950D5-3B18-4DA4-8EB2-E09C339908D3"),
                                new FHParameter("Value", lChevronHeight));
                            if (!ElmeBex.Maths.FHDouble.IsZero(lInternalIsolantValue, 1e-06))
                            {
                                lIsolant.mOssatureAntrax = lInternalIsolantValue;
                            }
                        }
                    }
                    lLayers.Add(lIsolant);
                }
             
            }
            else
            {
                // ossature interieur
                string lInternalOssatureThickness = inSolution.GetInternalOssatureThickness();
                // Reached when the internal insulation is empty or zero. The counter-frame is then
                // drawn as a plain band with no hatch, and its thickness comes from a solution
                // method.
                if (!string.IsNullOrEmpty(lInternalOssatureThickness))
                {
                    double lInternalOssatureValue = 0.0;
                    FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lInternalOssatureThickness, out lInternalOssatureValue),
                        "Cannot get double value from string",
                        new FHParameter("Parameter Guid", "83CB69D0-65D8-4FBD-8BB8-9E30D9B2E469"),
                        new FHParameter("Value", lInternalIsolantThickness));
                    if (!ElmeBex.Maths.FHDouble.IsZero(lInternalOssatureValue, 1e-06))
                    {
                        BRIVAVIAParoisLayer lIsolant = new BRIVAVIAParoisLayer();
                        // The counter-frame has no framing flags set, so DrawOssature is not
                        // called for it.
                        lIsolant.mBrush = new SolidBrush(Color.FromArgb(236, 229, 231));
                        lIsolant.mThickness = lInternalOssatureValue;
                        lIsolant.mLayerType = BRIVAVIAParoisLayer.LayerType.kInternalOssature;
                        lIsolant.mFillType = BRIVAVIAParoisLayer.FillType.kNo;
                        lIsolant.mHasOssature = false;
                        lIsolant.mHasMetallicOssature = false;
                        lLayers.Add(lIsolant);
                    }
                }
            }
            // ------------------- //

            // Parement interieur
            string lInternalParementThickness = inSolution.GetInternalParementThickness();
            // The internal facing is the last band added. After the reverse below it becomes the
            // first band, painted at sStartY.
            if (!string.IsNullOrEmpty(lInternalParementThickness))
            {
                double lInternalParementValue = 0.0;
                FHException.ThrowIfFalse(ElmeBex.Maths.FHDouble.FromString(lInternalParementThickness, out lInternalParementValue),
                    "Cannot get double value from string",
                    new FHParameter("Parameter Guid", "E7E60E9C-D67C-489A-B1BA-D07EC162DC3F"),
                    new FHParameter("Value", lInternalParementThickness));
                if (!ElmeBex.Maths.FHDouble.IsZero(lInternalParementValue, 1e-06))
                {
                    BRIVAVIAParoisLayer lBrush = new BRIVAVIAParoisLayer();
                    lBrush.mBrush = new SolidBrush(Color.FromArgb(218, 215, 215));
                    lBrush.mThickness = lInternalParementValue;
                    lBrush.mLayerType = BRIVAVIAParoisLayer.LayerType.kInternalParement;
                    lBrush.mFillType = BRIVAVIAParoisLayer.FillType.kInternalParement;
                    lBrush.mHasOssature = false;
                    lLayers.Add(lBrush);
                }
            }
            // -------------------- //

            // Inverse order
            lLayers.Reverse();

            // The list is now ordered interior first. For example, facing, cladding, battens, rain
            // screen and frame come back as internal facing, vapour barrier, frame and so on down
            // to the exterior facing.
            return lLayers;
        }

        /// <summary>
        /// Dispatches on the runtime type of RvtConfiguration. Any other configuration, including
        /// null, since `is` is false for null, gives an empty list, which both callers treat as
        /// having nothing to draw or name.
        /// </summary>
        static private List<BRIVAVIAParoisLayer> GetParoisLayers(BRIVAVIASolution inSolution)
        {
            if (inSolution.RvtConfiguration is BRIVAVIASolution.RevitWallConfiguration)
            {
                return GetWallsParoisLayers(inSolution);
            }
            else if (inSolution.RvtConfiguration is BRIVAVIASolution.RevitFloorConfiguration)
            {
                return GetFloorsParoisLayers(inSolution);
            }
            else if (inSolution.RvtConfiguration is BRIVAVIASolution.RevitRoofConfiguration)
            {
                return GetRoofsParoisLayers(inSolution);
            }
            return new List<BRIVAVIAParoisLayer>();
        }

        /// <summary>
        /// inMousePosRelativeY is a fraction of the image height, multiplied by sImgHeight to get
        /// pixels. The result is the label of the band under that height, or an empty string when
        /// the pointer is outside the layered area or no layers exist.
        /// </summary>
        public static string GetTooltip(double inMousePosRelativeY,
            BRIVAVIASolution inSolution)
        {
            double lConvertMousePosY = inMousePosRelativeY * BRIVAVIAPreviewConfig.sImgHeight;

            // A pointer above the frame's top edge has no layer.
            if (ElmeBex.Maths.FHDouble.IsLower(lConvertMousePosY, BRIVAVIAPreviewConfig.sStartY, 1e-06))
            {
                return "";
            }
            // A pointer below the frame's bottom edge has no layer either.
            if (ElmeBex.Maths.FHDouble.IsHigher(lConvertMousePosY, BRIVAVIAPreviewConfig.sEndY, 1e-06))
            {
                return "";
            }

            // After this shift, 0 is the top of the first band, matching where GeneratePreview
            // starts drawing.
            lConvertMousePosY -= BRIVAVIAPreviewConfig.sStartY;

            List<BRIVAVIAParoisLayer> lLayers = GetParoisLayers(inSolution);
            if (lLayers.Count == 0)
            {
                return "";
            }

            double lTotalThickness = 0.0;
            foreach (BRIVAVIAParoisLayer lLayer in lLayers)
            {
                lTotalThickness += lLayer.mThickness;
            }

            // Pixels per thickness unit, computed the same way GeneratePreview computes it so both
            // map positions alike.
            double lRatioThickness = BRIVAVIAPreviewConfig.sSolutionHeight / lTotalThickness;
            // Converts pixels back to thickness units. For example, with sSolutionHeight 300 and a
            // total of 600 units the ratio is 0.5, so a pointer 40 px below sStartY maps to 80
            // units.
            double lConvertMousePos = lConvertMousePosY / lRatioThickness;

            double lCurThicknessCumul = 0.0;
            foreach (BRIVAVIAParoisLayer lLayer in lLayers)
            {
                // Picks the first band whose running bottom edge is at or below the position, so a
                // point exactly on a boundary belongs to the upper band. With bands of 16, 15 and
                // 6, a position of 20 fails 16, passes 16+15=31, and returns the battens.
                if (ElmeBex.Maths.FHDouble.IsLowerOrEqual(lConvertMousePos, lCurThicknessCumul + lLayer.mThickness, 1e-06))
                {
                    switch (lLayer.mLayerType)
                    {
                        case BRIVAVIAParoisLayer.LayerType.kAntiRain:
                            {
                                return "Pare-pluie";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kRigidAntiRain:
                            {
                                return "Pare-pluie rigide";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kBardages:
                            {
                                return "Bardage bois pose horizontale";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kExternalIsolant:
                            {
                                // Thickness is shown with the default double formatting of the
                                // current culture, followed by " mm".
                                return "Isolation exterieure " + lLayer.mThickness.ToString() + " mm";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kExternalParement:
                            {
                                // Reads ExternalParement directly. This is reached only when the
                                // wall builder added the band, which it does only when
                                // ExternalParement is non-null.
                                return "Parement exterieur " + inSolution.ExternalParement.Thickness.ToString() + "mm (" + inSolution.ExternalParement.Name + ")";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kInternalIsolant:
                            {
                                return "Isolation intérieure " + lLayer.mThickness.ToString() + " mm";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kInternalParement:
                            {
                                // The facing name comes from the solution, not from the layer, so
                                // it reflects the solution's current internal facing.
                                return "Parement intérieur " + lLayer.mThickness.ToString() + " mm (" + inSolution.GetInternalParement() + ")";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kPareVapeur:
                            {
                                return "Pare-vapeur";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kStructureISolant:
                            {
                                return "Isolant " + lLayer.mThickness.ToString() + " mm";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kTasseaux:
                            {
                                return "Tasseaux bois support de bardage";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kSolives:
                            {
                                return "Solives";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kVoile:
                            {
                                // The label is fixed text and does not use the band's thickness.
                                return "Voile travaillant (10 mm)";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kPanneau:
                            {
                                return "Panneau à base de bois";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kEnduitSystem:
                            {
                                return "Système d'enduit";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kITE:
                            {
                                return "ITE " + lLayer.mThickness.ToString() + " mm";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kInternalOssature:
                            {
                                return "Contre-ossature intérieure " + lLayer.mThickness.ToString() + " mm";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kChappe:
                            {
                                return "Chape";
                            }
                        case BRIVAVIAParoisLayer.LayerType.kTSI:
                            {
                                return "Tasseau support d'isolant";
                            }
                    }
                }
                lCurThicknessCumul += lLayer.mThickness;
            }

            // Reached when rounding puts the position past the last band's edge. No label is shown
            // then.
            return "";
        }

        /// <summary>
        /// Draws a red frame, then each layer band, into a bitmap of sImgWidth by sImgHeight. The
        /// result is converted to a WPF ImageSource through FHBitmapToImageSourceConverter.
        /// </summary>
        public static System.Windows.Media.ImageSource GeneratePreview(BRIVAVIASolution inSolution)
        {
            using (Bitmap lBitmap = new Bitmap(BRIVAVIAPreviewConfig.sImgWidth, BRIVAVIAPreviewConfig.sImgHeight))
            {
                using (Graphics g = Graphics.FromImage(lBitmap))
                {
                    // Anti-aliasing applies to the arcs and diagonal lines of the hatches; the
                    // filled rectangles are drawn on integer pixel positions regardless.
                    g.SmoothingMode = SmoothingMode.HighQuality;

                    // Big border
                    g.DrawLine(new Pen(Color.Red, 2.0f), BRIVAVIAPreviewConfig.sStartX, BRIVAVIAPreviewConfig.sStartY, BRIVAVIAPreviewConfig.sEndX, BRIVAVIAPreviewConfig.sStartY);
                    // With the top edge just above, these lines close the frame rectangle going
                    // right side, bottom, then left side.
                    g.DrawLine(new Pen(Color.Red, 2.0f), BRIVAVIAPreviewConfig.sEndX, BRIVAVIAPreviewConfig.sStartY, BRIVAVIAPreviewConfig.sEndX, BRIVAVIAPreviewConfig.sEndY);
                    g.DrawLine(new Pen(Color.Red, 2.0f), BRIVAVIAPreviewConfig.sEndX, BRIVAVIAPreviewConfig.sEndY, BRIVAVIAPreviewConfig.sStartX, BRIVAVIAPreviewConfig.sEndY);
                    g.DrawLine(new Pen(Color.Red, 2.0f), BRIVAVIAPreviewConfig.sStartX, BRIVAVIAPreviewConfig.sEndY, BRIVAVIAPreviewConfig.sStartX, BRIVAVIAPreviewConfig.sStartY);
                    // -------------------- //

                    List<BRIVAVIAParoisLayer> lLayers = GetParoisLayers(inSolution);

                    double lTotalThickness = 0.0;

                    // With no layers, the image shows only the frame. The converter is called
                    // before the using blocks dispose the graphics and the bitmap.
                    if (lLayers.Count == 0)
                    {
                        return ElmeBex.UI.Tools.FHBitmapToImageSourceConverter.BitmapToBitmapSource(lBitmap);
                    }
                    else
                    {
                        foreach (BRIVAVIAParoisLayer lLayer in lLayers)
                        {
                            lTotalThickness += lLayer.mThickness;
                        }

                        // A zero total would make the ratio below infinite, so it is rejected with
                        // an FHException.
                        FHException.ThrowIfFalse(!ElmeBex.Maths.FHDouble.IsZero(lTotalThickness, 1e-06),
                            "BRIVAVIASolutionPreviewManager.GeneratePreview : solution thickness has 0 width");


                        // Pixels per thickness unit. For example, sSolutionHeight 300 over a
                        // 600-unit total gives 0.5, so a 220-unit joist band is drawn 110 px tall.
                        double lRatioThickness = BRIVAVIAPreviewConfig.sSolutionHeight / lTotalThickness;
                        // Each call returns the truncated bottom edge of its band, which becomes
                        // the top of the next, so the bands stack in list order starting at
                        // sStartY.
                        int lCurPosOfParoi = BRIVAVIAPreviewConfig.sStartY;
                        foreach (BRIVAVIAParoisLayer lLayer in lLayers)
                        {
                            lCurPosOfParoi = DrawOneLayer(g, lLayer, lCurPosOfParoi, lRatioThickness);
                        }
                    }
                }

                return ElmeBex.UI.Tools.FHBitmapToImageSourceConverter.BitmapToBitmapSource(lBitmap);
            }
        }

        /// <summary>
        /// Places two studs or profiles centred across the band. The layout is computed in
        /// thickness units along sPreviewLenght and converted to pixels with a width ratio; the
        /// band's top and bottom come from DrawOneLayer.
        /// </summary>
        static private void DrawOssature(System.Drawing.Graphics inGraphics,
            double inRatioThickness,
            double inStartY,
            double inEndY,
            BRIVAVIAParoisLayer inLayer)
        {
            // Pixels per unit across the width, so stud sizes keep their proportion to
            // sPreviewLenght.
            double lRatioWidth = BRIVAVIAPreviewConfig.sSolutionWidth / BRIVAVIAPreviewConfig.sPreviewLenght;
            double lCurX = BRIVAVIAPreviewConfig.sStartX;
            double lStepY = BRIVAVIAPreviewConfig.sSolutionWidth;
            // Width left over outside the pair, which is split evenly so the pair is centred. For
            // example, with sPreviewLenght 600, studs of 50 and a gap of 360, this gives 600 - 460
            // = 140 units, or 70 units on each side.
            double lOssatureWidth = BRIVAVIAPreviewConfig.sPreviewLenght - (inLayer.mOssatureAntrax + 2.0 * inLayer.mOssatureThickness);
            lOssatureWidth *= lRatioWidth;
            lCurX += lOssatureWidth / 2.0;
            double lEndX = lOssatureWidth / 2.0;

            double lOssatureThicknessWidth = inLayer.mOssatureThickness * lRatioWidth;
            double lOssatureAntraxWidth = inLayer.mOssatureAntrax * lRatioWidth;

            // Metal profiles are shifted right by a fixed pixel offset from the centred position.
            if (inLayer.mHasMetallicOssature)
            {
                lCurX += BRIVAVIAPreviewConfig.sDeltaMettalicOssatures;
            }

            if (inLayer.mHasOssature == true && inLayer.mHasMetallicOssature == false)
            {
                // Timber stud: a filled rectangle as tall as the band, crossed by two thin
                // diagonals that form an X.
                inGraphics.FillRectangle(inLayer.mOssatureBrush, (int)lCurX, (int)inStartY, (int)lOssatureThicknessWidth, (int)(inEndY - inStartY));

                inGraphics.DrawLine(new Pen(Brushes.Black, 0.5f),
                   new PointF((float)lCurX, (float)inStartY),
                   new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inEndY));
                inGraphics.DrawLine(new Pen(Brushes.Black, 0.5f),
                new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inStartY),
                new PointF((float)lCurX, (float)inEndY));
            }
            else if (inLayer.mHasOssature == false && inLayer.mHasMetallicOssature == true)
            {
                // Metal profile: the top, right and bottom edges are drawn in 3 px black, so the
                // left side stays open.
                inGraphics.DrawLine(new Pen(Brushes.Black, 3.0f),
                    new PointF((float)lCurX, (float)inStartY),    new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inStartY));
                inGraphics.DrawLine(new Pen(Brushes.Black, 3.0f),
                    new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inStartY),  new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inEndY));
                inGraphics.DrawLine(new Pen(Brushes.Black, 3.0f),
                    new PointF((float)lCurX, (float)inEndY),   new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inEndY));
            }

            // Moves to the second stud: one stud width plus the gap, in pixels.
            lCurX += lOssatureThicknessWidth + lOssatureAntraxWidth;
            if (inLayer.mHasOssature == true && inLayer.mHasMetallicOssature == false)
            {
                // The second timber stud uses the same fill and X as the first.
                inGraphics.FillRectangle(inLayer.mOssatureBrush, (int)lCurX, (int)inStartY, (int)lOssatureThicknessWidth, (int)(inEndY - inStartY));

                inGraphics.DrawLine(new Pen(Brushes.Black, 0.5f),
                       new PointF((float)lCurX, (float)inStartY),
                       new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inEndY));
                inGraphics.DrawLine(new Pen(Brushes.Black, 0.5f),
                    new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inStartY),
                    new PointF((float)lCurX, (float)inEndY));
            }
            else if (inLayer.mHasOssature == false && inLayer.mHasMetallicOssature == true)
            {
                // The second profile opens to the left as well, so both profiles face the same
                // way.
                inGraphics.DrawLine(new Pen(Brushes.Black, 3.0f),
                    new PointF((float)lCurX, (float)inStartY), new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inStartY));
                inGraphics.DrawLine(new Pen(Brushes.Black, 3.0f),
                    new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inStartY), new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inEndY));
                inGraphics.DrawLine(new Pen(Brushes.Black, 3.0f),
                    new PointF((float)lCurX, (float)inEndY), new PointF((float)(lCurX + lOssatureThicknessWidth), (float)inEndY));
            }
        }

        /// <summary>
        /// Fills the band across sSolutionWidth, overlays the hatch chosen by mFillType, then draws
        /// any framing on top. It returns the y position where the next band starts.
        /// </summary>
        static private int DrawOneLayer(System.Drawing.Graphics inGraphics,
            BRIVAVIAParoisLayer inLayer,
            int inCurPosY,
            double inRatioThickness)
        {
            double startY = inCurPosY;
            double endY = startY;

            double lLayerCalcThickness = 0.0;

            Brush lBrush = inLayer.mBrush;
            // Band height in pixels, kept as a double for the hatch calculations while the fill
            // uses its truncated value.
            lLayerCalcThickness = (inRatioThickness * inLayer.mThickness);
            inGraphics.FillRectangle(lBrush,
                (int)BRIVAVIAPreviewConfig.sStartX,
                (int)startY,
                (int)BRIVAVIAPreviewConfig.sSolutionWidth,
                (int)lLayerCalcThickness);

            // The layer height is truncated to an int before being added, so this edge matches the
            // filled rectangle exactly. The tooltip mapping uses the untruncated ratio, so the two
            // drift apart by less than a pixel per layer.
            endY = startY + ((int)lLayerCalcThickness);

            // Insulation waves: each period is an upper arc, a lower arc offset by half a period,
            // and two diagonals joining them between one eighth of the band height from the top
            // and one eighth from the bottom.
            if (inLayer.mFillType == BRIVAVIAParoisLayer.FillType.kIsolantType)
            {
                // The period is sSolutionWidth divided by sNbrOscillations plus 4 × (145 /
                // thickness), so thinner bands get more, narrower waves. A 145-unit layer adds 4
                // to the divisor, a 72.5-unit layer adds 8.
                double lNbrOscillations = BRIVAVIAPreviewConfig.sSolutionWidth / (BRIVAVIAPreviewConfig.sNbrOscillations + (4 * (145 / inLayer.mThickness)));
                double lCurX = BRIVAVIAPreviewConfig.sStartX;

                while (ElmeBex.Maths.FHDouble.IsLower(lCurX, BRIVAVIAPreviewConfig.sEndX, 1e-06))
                {
                    // The start angle 0 with a sweep of -180 draws the upper half of an ellipse a
                    // quarter of the band high, touching the band's top.
                    inGraphics.DrawArc(Pens.Black, (int)lCurX, (int)startY, (int)lNbrOscillations, (int)((endY - startY) / 4), 0, -180);
                    // The positive sweep draws the lower half, sitting at the band's bottom and
                    // shifted half a period right.
                    inGraphics.DrawArc(Pens.Black, (int)(lCurX + lNbrOscillations / 2.0), (int)(endY - ((endY - startY) / 4)), (int)lNbrOscillations, (int)((endY - startY) / 4), 0, 180);

                    inGraphics.DrawLine(Pens.Black,
                        new PointF((float)(lCurX + lNbrOscillations), (float)(startY + ((endY - startY) / 8))),
                        new PointF((float)(lCurX + lNbrOscillations / 2.0), (float)(endY - ((endY - startY) / 8))));
                    inGraphics.DrawLine(Pens.Black,
                        new PointF((float)(lCurX), (float)(startY + ((endY - startY) / 8))),
                        new PointF((float)(lCurX + lNbrOscillations / 2.0), (float)(endY - ((endY - startY) / 8))));

                    // The loop stops once lCurX reaches sEndX; the last wave may extend past the
                    // right edge.
                    lCurX += lNbrOscillations;
                }
            }
            else if (inLayer.mFillType == BRIVAVIAParoisLayer.FillType.kRigidAntiRainType)
            {
                // Crosshatch: from each point on the top edge, two lines run down to points two
                // spacings to the left and right.
                double lCurY = startY;
                double lRatioX = BRIVAVIAPreviewConfig.sRigidAntiRainSpace;
                double lX = new double();
                // Starting two spacings before sStartX and ending two after sEndX lets the
                // diagonals reach the band's corners.
                lX = BRIVAVIAPreviewConfig.sStartX - 2 * lRatioX;

                for (; ElmeBex.Maths.FHDouble.IsLower(lX, BRIVAVIAPreviewConfig.sEndX + 2 * lRatioX, 1e-06); lX += lRatioX)
                {
                    PointF lStart = new PointF((float)lX, (float)lCurY);
                    PointF lEnd = new PointF((float)lX - (float)lRatioX * 2, (float)lCurY + (float)lLayerCalcThickness);
                    inGraphics.DrawLine(Pens.Black, lStart, lEnd);
                    lEnd = new PointF((float)lX + (float)lRatioX * 2, (float)lCurY + (float)lLayerCalcThickness);
                    inGraphics.DrawLine(Pens.Black, lStart, lEnd);
                }
            }
            else if (inLayer.mFillType == BRIVAVIAParoisLayer.FillType.kAntiRainType
                || inLayer.mFillType == BRIVAVIAParoisLayer.FillType.kPareVapeurType)
            {
                // Short white dashes along the band's vertical centre, each half a period long.
                // The rain screen and the vapour barrier differ only in their period.
                double lCurY = startY + (lLayerCalcThickness / 2);
                double lNbrLinesWidth = BRIVAVIAPreviewConfig.sSolutionWidth / (double)BRIVAVIAPreviewConfig.sNbrLinesAntiRain;
                if (inLayer.mFillType == BRIVAVIAParoisLayer.FillType.kPareVapeurType)
                {
                    lNbrLinesWidth = (double)BRIVAVIAPreviewConfig.sSolutionWidth / (double)BRIVAVIAPreviewConfig.sNbrLinesPareVapeur;
                }

                double lCurX = BRIVAVIAPreviewConfig.sStartX;

                // The pen is disposed at the end of this branch because it is created here rather
                // than taken from the shared Pens.
                using (Pen lPen = new Pen(Color.White, 2.0f))
                {
                    while (ElmeBex.Maths.FHDouble.IsLower(lCurX, BRIVAVIAPreviewConfig.sEndX, 1e-06))
                    {
                        PointF lStart = new PointF((float)lCurX, (float)lCurY);
                        PointF lEnd = new PointF((float)lCurX + (float)lNbrLinesWidth / 2, (float)lCurY);
                        inGraphics.DrawLine(lPen, lStart, lEnd);
                        lCurX += (float)lNbrLinesWidth;
                    }
                }
            }
            else if (inLayer.mFillType == BRIVAVIAParoisLayer.FillType.kITEType)
            {
                // Cell pattern for ITE: rows sAlveolesWidth apart starting 2 px below the band's
                // top, each cell a flat top segment with slanted sides. Alternate rows are offset
                // by one period, and columns advance by two periods.
                double lCenterY = startY + 2;
                double lNbrLinesWidth = BRIVAVIAPreviewConfig.sAlveolesDeltaX + BRIVAVIAPreviewConfig.sAlveolesWidth;
                double lCurX = BRIVAVIAPreviewConfig.sStartX;

                using (Pen lPen = new Pen(Color.Black, 0.5f))
                {
                    while (ElmeBex.Maths.FHDouble.IsLower(lCurX, BRIVAVIAPreviewConfig.sEndX, 1e-06))
                    {
                        double lCurYAlveoles = lCenterY;
                        bool lNeedMoreY = true;
                        // Draws at most six rows per column and stops after the first row that
                        // falls below the band.
                        for (int i = 0; i < 6 && lNeedMoreY != false; i++)
                        {
                            double lTmpX = lCurX;
                            if (i % 2 == 0)
                            {
                                lTmpX += lNbrLinesWidth;
                            }

                            // The flat top of a cell is drawn only while its row is inside the
                            // band.
                            if (ElmeBex.Maths.FHDouble.IsLowerOrEqual(lCurYAlveoles, startY + lLayerCalcThickness, 1e-06))
                            {
                                PointF lStart = new PointF((float)lTmpX, (float)lCurYAlveoles);
                                PointF lEnd = new PointF((float)lTmpX + BRIVAVIAPreviewConfig.sAlveolesWidth, (float)lCurYAlveoles);
                                inGraphics.DrawLine(lPen, lStart, lEnd);
                            }
                            else
                            {
                                lNeedMoreY = false;
                            }

                            // The slanted sides are still drawn for the row that ends the loop, so
                            // they can reach one cell below the band's bottom.
                            double lTmpEndY = lCurYAlveoles + BRIVAVIAPreviewConfig.sAlveolesWidth;
                            inGraphics.DrawLine(lPen,
                                new PointF((float)lTmpX - BRIVAVIAPreviewConfig.sAlveolesDeltaX, (float)lTmpEndY),
                                new PointF((float)lTmpX, (float)lCurYAlveoles));
                            inGraphics.DrawLine(lPen,
                                new PointF((float)lTmpX + BRIVAVIAPreviewConfig.sAlveolesWidth, (float)lCurYAlveoles),
                                new PointF((float)(lTmpX + lNbrLinesWidth), (float)lTmpEndY));
                            lCurYAlveoles += BRIVAVIAPreviewConfig.sAlveolesWidth;
                        }
                        lCurX += lNbrLinesWidth * 2;
                    }
                }
            }
            else if (inLayer.mFillType == BRIVAVIAParoisLayer.FillType.kVoile)
            {
                // Sheathing hatch: three parallel strokes per period at offsets of 0, 7 and 14 px,
                // each rising 5 px to the right from the bottom edge to the top.
                double lCurY = startY + lLayerCalcThickness;
                double lCurEndY = startY;
                double lNbrLinesWidth = (double)BRIVAVIAPreviewConfig.sSolutionWidth / (double)BRIVAVIAPreviewConfig.sNbrLinesVoile;
                double lCurX = BRIVAVIAPreviewConfig.sStartX;

                while (ElmeBex.Maths.FHDouble.IsLower(lCurX, BRIVAVIAPreviewConfig.sEndX, 1e-06))
                {
                    PointF lStart = new PointF((float)lCurX, (float)lCurY);
                    PointF lEnd = new PointF((float)lCurX + 5, (float)lCurEndY);
                    inGraphics.DrawLine(Pens.Black, lStart, lEnd);

                    lStart = new PointF((float)lCurX + 7, (float)lCurY);
                    lEnd = new PointF((float)lCurX + 12, (float)lCurEndY);
                    inGraphics.DrawLine(Pens.Black, lStart, lEnd);

                    lStart = new PointF((float)lCurX + 14, (float)lCurY);
                    lEnd = new PointF((float)lCurX + 19, (float)lCurEndY);
                    inGraphics.DrawLine(Pens.Black, lStart, lEnd);

                    lCurX += (float)lNbrLinesWidth;
                }
            }
            else if (inLayer.mFillType == BRIVAVIAParoisLayer.FillType.kPanneau)
            {
                // Panel hatch: one X, 5 px wide, per period, spanning the full band height.
                double lCurY = startY + lLayerCalcThickness;
                double lCurEndY = startY;
                double lNbrLinesWidth = (double)BRIVAVIAPreviewConfig.sSolutionWidth / (double)BRIVAVIAPreviewConfig.sNbrCrossesPanneau;
                double lCurX = BRIVAVIAPreviewConfig.sStartX;

                while (ElmeBex.Maths.FHDouble.IsLower(lCurX, BRIVAVIAPreviewConfig.sEndX, 1e-06))
                {
                    PointF lStart = new PointF((float)lCurX, (float)lCurY);
                    PointF lEnd = new PointF((float)lCurX + 5, (float)lCurEndY);
                    inGraphics.DrawLine(Pens.Black, lStart, lEnd);

                    lStart = new PointF((float)lCurX, (float)lCurEndY);
                    lEnd = new PointF((float)lCurX + 5, (float)lCurY);
                    inGraphics.DrawLine(Pens.Black, lStart, lEnd);

                    lCurX += (float)lNbrLinesWidth;
                }
            }
            else if (inLayer.mFillType == BRIVAVIAParoisLayer.FillType.kInternalParement)
            {
                // Dot grid: sNbrXDotsInternalParements dots per row across the width, with rows
                // sIntervalYDotsInternalParements apart.
                double lXStepInPoints = (double)BRIVAVIAPreviewConfig.sSolutionWidth / BRIVAVIAPreviewConfig.sNbrXDotsInternalParements;
                double lYStepInPoints = BRIVAVIAPreviewConfig.sIntervalYDotsInternalParements;
                int lYRowCount = 0;
                double lCurY = startY;
                // Stops at endY, the truncated bottom edge, so the dots stay inside the filled
                // rectangle.
                while (ElmeBex.Maths.FHDouble.IsLower(lCurY, endY, 1e-06))
                {
                    double lCurX = BRIVAVIAPreviewConfig.sStartX;
                    while (ElmeBex.Maths.FHDouble.IsLower(lCurX, BRIVAVIAPreviewConfig.sEndX, 1e-06))
                    {
                        // Odd rows are shifted 2 px right, which staggers the dots.
                        float lDelta = lYRowCount % 2 == 0 ? 0 : 2;

                        inGraphics.FillRectangle(Brushes.Black, (float)lCurX + lDelta, (float)lCurY, 1, 1);
                        inGraphics.DrawLine(Pens.Black, new PointF((float)lCurX, (float)lCurY), new PointF((float)lCurX, (float)lCurY));

                        lCurX += lXStepInPoints;
                    }
                    ++lYRowCount;
                    lCurY += lYStepInPoints;
                }
            }

            // Framing is drawn after the hatch, so studs and profiles cover it.
            if (inLayer.mHasOssature || inLayer.mHasMetallicOssature)
            {
                DrawOssature(inGraphics, inRatioThickness, startY, endY, inLayer);
            }

            // Returns the truncated bottom edge, where the next layer starts, so no gap is left
            // between the bands.
            return (int)endY;
        }
    }
}
