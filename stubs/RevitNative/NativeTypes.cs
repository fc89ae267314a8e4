// Stand-in for the native Revit layer, which cannot be had and is not rebuilt: the native C++ types
// that the proxy layer (001_Autodesk + 002_part) reaches only through pointers. They carry no fields;
// whatever memory a test hands over comes from NativeHeap (NativeHelpers.cs).

// Native objects, holders and infrastructure, in the global namespace as the native layer has them.
internal struct _RTL_CRITICAL_SECTION { } internal struct AbsCurveType { } internal struct AbsDuctType { }
internal struct ADocument { } internal struct AdvancedLossFactor { } internal struct AngularDim { }
/// <summary>
/// These structs declare no fields, so in C# sizeof gives 1 for each, while the native objects they
/// stand for hold data. The helpers read past that size: rru reads an 8-byte runtime class pointer
/// from the start of an AObject, and mqa reads null-terminated UTF-16 text from an AString. Any
/// pointer passed to them must therefore point into a NativeHeap block big enough for that read.
/// </summary>
internal struct AObject { } internal struct ARuntimeClass { } internal struct AString { } internal struct auj { }
internal struct BasePoint { } internal struct BasicLossFactor { } internal struct BlendElem { }
internal struct BoundedSpace { } internal struct BrowserOrganization { } internal struct CableTray { }
internal struct CableTrayConduitBase { } internal struct CableTrayConduitRunBase { } internal struct CableTrayRun { }
internal struct CableTraySizeIterator { } internal struct CableTrayType { } internal struct CircleLightShape { }
internal struct Conduit { } internal struct ConduitRun { } internal struct ConduitSize { }
internal struct ConduitSizeIterator { } internal struct ConduitSizesElem { } internal struct ConduitSizeSet { }
internal struct ConduitType { } internal struct ConfigurationReloadInfo { }
internal struct ConnectionValidationInfo { } internal struct ConnectionValidationWarning { }
internal struct Connector { } internal struct ConnectorElem { } internal struct ControlledConstDocAccess { }
internal struct CopyPasteOptions { } internal struct CurveByPointsUtils { } internal struct CurveElem { }
internal struct CurveElementFilter { } internal struct CurveLoop { } internal struct CustomInitialColor { }
internal struct DatumPlane { } internal struct DBView { } internal struct DBView3d { }
internal struct DBViewAnonDrafting { } internal struct DBViewDrafting { } internal struct DBViewPlan { }
internal struct DBViewRendering { } internal struct DBViewSchedule { } internal struct DBViewSection { }
internal struct DGNImportOptions { } internal struct Dimension { }
internal struct DimensionEqualityLabelFormatting { } internal struct DimensionStyle { }
internal struct DuctFittingAndAccessoryConnectorData { } internal struct DuctFittingAndAccessoryData { }
internal struct DuctFittingAndAccessoryPressureDropData { }
internal struct DuctFittingAndAccessoryPressureDropItem { } internal struct DuctPressureDropData { }
internal struct DuctSizeIterator { } internal struct DWGImportOptions { }
internal struct ElectricalDemandFactorDefinition { } internal struct ElectricalDemandFactorValue { }
internal struct ElectricalLoadClassification { } internal struct ElectricalSetting { } internal struct Element { }
internal struct ElementId { } internal struct ElementIntersectsElementFilter { }
internal struct ElementIntersectsFilter { } internal struct ElementIntersectsSolidFilter { }
internal struct ESEntity { } internal struct ESSchema { } internal struct ExternalResourceReference { }
internal struct ExtrusionElem { } internal struct FabricationAncillaryUsage { }
internal struct FabricationConfiguration { } internal struct FabricationConfigurationInfo { }
internal struct FabricationDim { } internal struct FabricationHostedInfo { }
internal struct FabricationItemFile { } internal struct FabricationItemFolder { }
internal struct FabricationPart { } internal struct FabricationPartRouteEnd { }
internal struct FabricationPartSizeMap { } internal struct FabricationPartType { }
internal struct FabricationRodInfo { } internal struct FabricationSaveJobOptions { }
internal struct FabricationService { } internal struct FabricationServiceButton { }
internal struct FabricationVersionInfo { } internal struct FaceSplitter { }
internal struct FamilyGeomCombination { } internal struct FamilyInstance { } internal struct FilledRegion { }
internal struct FilledRegionAttributes { } internal struct FolderItemInfo { } internal struct FormatOptions { }
internal struct GBRep { } internal struct GCurve { } internal struct GEdge { } internal struct GenSweep { }
internal struct GeoLocation { } internal struct GeoSite { } internal struct GLine { }
internal struct GRenderSettings { } internal struct Grid { } internal struct GridAttributes { }
internal struct GridChain { } internal struct HandleHolder { } internal struct HemisphericalLightDistribution { }
internal struct HVACLoadBuildingTypeElem { } internal struct HVACLoadSpaceTypeElem { }
internal struct HVACLoadTypeElem { } internal struct ImageSymbol { } internal struct ImportInstance { }
internal struct IndependentTag { } internal struct InitialColor { } internal struct InitialFluxIntensity { }
internal struct InitialIlluminanceIntensity { } internal struct InitialIntensity { }
internal struct InitialLuminousIntensity { } internal struct InitialWattageIntensity { }
internal struct Leader { } internal struct LinkLoadResult { } internal struct MechanicalEquipmentSet { }
internal struct MechanicalEquipmentSetType { } internal struct MEPAnalyticalConnectionElement { }
internal struct MEPAnalyticalConnectionElementType { } internal struct MEPCalculationServerInfo { }
internal struct NativeArcGeometry { } internal struct NativeBlob36 { } internal struct NativeBlob54 { }
internal struct NativeBlob55 { } internal struct NativeBlob72 { } internal struct NativeBlob77 { }
internal struct NativeBlob78 { } internal struct NativeBlob81 { } internal struct NativeBlob87 { }
internal struct NativeBlob88 { } internal struct NativeBlob89 { } internal struct NativeBlock012 { }
internal struct NativeBlock041 { } internal struct NativeBlock042 { } internal struct NativeBlock115 { }
internal struct NativeBlock117 { } internal struct NativeLeftOperand { } internal struct NativeNarrowAllocator { }
internal struct NativeRightOperand { } internal struct NativeWideAllocator { }
internal struct OrdinateDimSetting { } internal struct PanelScheduleData { }
internal struct PanelScheduleSheetInstance { } internal struct PanelScheduleTemplate { }
internal struct PanelScheduleView { } internal struct Pick { }
internal struct PipeFittingAndAccessoryConnectorData { } internal struct PipeFittingAndAccessoryData { }
internal struct PipeFittingAndAccessoryPressureDropData { }
internal struct PipeFittingAndAccessoryPressureDropItem { } internal struct PipePlumbingFixtureFlowData { }
internal struct PipePressureDropData { } internal struct PipeSegment { } internal struct Plane { }
internal struct PlanViewRange { } internal struct PrimarySizeCriterion { } internal struct ProjectPosition { }
/// <summary>
/// rqv reads the proxied object's pointer from the first 8 bytes of a ProxyLink, which this empty
/// struct does not declare. A link handed to it must be a NativeHeap block of at least 8 bytes that
/// holds that pointer.
/// </summary>
internal struct ProxyLink { } internal struct RbsCurve { } internal struct RbsDistributionSysType { }
internal struct RbsDuctCurve { } internal struct RbsDuctInsulation { } internal struct RbsDuctInsulationType { }
internal struct RbsDuctLining { } internal struct RbsDuctLiningType { } internal struct RbsDuctSettingsElem { }
internal struct RbsSize { } internal struct RbsWireCorrectionFactorInfo { }
internal struct RbsWireInsulationType { } internal struct RbsWireMaterialInfo { }
internal struct RbsWireMaterialType { } internal struct RbsWireTemperatureRatingInfo { }
internal struct RbsWireTemperatureRatingType { } internal struct RbsWireType { }
internal struct ReferencePoint { } internal struct ReloadSwapOutInfo { } internal struct RevitApplication { }
internal struct SATImportOptions { } internal struct ScheduleSchema { } internal struct SketchPlane { }
internal struct SKPImportOptions { } internal struct Trf { } internal struct UInt64Wrapper { }
internal struct ViewOrientation3D { } internal struct Viewport { } internal struct ViewScheduleExportOptions { }

namespace NativeLayouts
{
    internal struct SizedRecord27 { }
}

namespace std
{
    internal struct NativeResource { }
}

namespace HandlePositions
{
    internal struct PlaneWrapper { }
}

namespace ServerBridges
{
    internal struct IDuctFittingAndAccessoryPressureDropServerBridgeCreatorConstructor { }
    internal struct IDuctPressureDropServerBridgeCreatorConstructor { }
    internal struct IPipeFittingAndAccessoryPressureDropServerBridgeCreatorConstructor { }
    internal struct IPipePlumbingFixtureFlowServerBridgeCreatorConstructor { }
    internal struct IPipePressureDropServerBridgeCreatorConstructor { }
}

namespace Autodesk.Revit.Proxy.Runtime
{
    /// <summary>Where the application parks objects discarded on a finalizer thread.</summary>
    internal struct DiscardedObjectsHospice
    {
        /// <summary>Holds the critical section pointer in its first 8 bytes while the block is entered.</summary>
        internal struct CriticalBlock { }
    }
}
