// Stand-in for the native Revit layer, which cannot be had and is not rebuilt: the leaf proxies that
// Module1's converters and _Creator methods build and read. Each wraps a native pointer through
// APIObjectProxy (ProxyBase.cs): a (native*, owned) constructor (a one-argument one owns), and the
// getNativeObjectAs...() getters the converters call. The getters that 001's Module1.2.cs writes
// through IntPtr* return IntPtr.
using System;
using Autodesk.Revit.Proxy;

namespace Autodesk.Revit.Proxy.DB
{
    internal class ColorProxy {
        private readonly uint m_color;
        internal ColorProxy(uint color) { m_color = color; }
        internal uint getAColor() => m_color;
    }
    internal class ElementIdProxy {
        internal ElementIdProxy(int id) { IntegerValue = id; }
        internal int IntegerValue { get; }
    }
    internal unsafe class AngularDimensionProxy : APIObjectProxy { internal AngularDimensionProxy(AngularDim* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ArcProxy : CurveProxy {
        internal ArcProxy(NativeArcGeometry* o, bool owned) : base((GCurve*)o, owned) { }
        internal NativeArcGeometry* getNativeObjectAsConstGArc() => (NativeArcGeometry*)m_handle;
    }
    internal unsafe class BasePointProxy : APIObjectProxy { internal BasePointProxy(BasePoint* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class BlendProxy : APIObjectProxy { internal BlendProxy(BlendElem* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class BoundingBoxXYZProxy : APIObjectProxy {
        internal BoundingBoxXYZProxy(BoundedSpace* o, bool owned) : base((long)o, owned) { }
        internal BoundedSpace* getNativeObjectAsBoundedSpace() => (BoundedSpace*)m_handle;
    }
    internal unsafe class BrowserOrganizationProxy : APIObjectProxy {
        internal BrowserOrganizationProxy(BrowserOrganization* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class ConfigurationReloadInfoProxy : APIObjectProxy {
        internal ConfigurationReloadInfoProxy(ConfigurationReloadInfo* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class ConnectionValidationInfoProxy : APIObjectProxy {
        internal ConnectionValidationInfoProxy(ConnectionValidationInfo* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class ConnectionValidationWarningProxy : APIObjectProxy {
        internal ConnectionValidationWarningProxy(ConnectionValidationWarning* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class ConnectorElementProxy : APIObjectProxy {
        internal ConnectorElementProxy(ConnectorElem* o, bool owned) : base((long)o, owned) { }
        internal ConnectorElem* getNativeObjectAsConnectorElem() => (ConnectorElem*)m_handle;
    }
    internal unsafe class ConnectorProxy : APIObjectProxy {
        internal ConnectorProxy(Connector* o, bool owned) : base((long)o, owned) { }
        internal Connector* getNativeObjectAsConnector() => (Connector*)m_handle;
    }
    internal unsafe class CopyPasteOptionsProxy : APIObjectProxy {
        internal CopyPasteOptionsProxy(CopyPasteOptions* o, bool owned) : base((long)o, owned) { }
        internal CopyPasteOptions* getNativeObjectAsCopyPasteOptions() => (CopyPasteOptions*)m_handle;
    }
    internal unsafe class CurveElementFilterProxy : APIObjectProxy {
        internal CurveElementFilterProxy(CurveElementFilter* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class CurveElementProxy : APIObjectProxy {
        internal CurveElementProxy(CurveElem* o, bool owned) : base((long)o, owned) { }
        internal CurveElem* getNativeObjectAsCurveElem() => (CurveElem*)m_handle;
    }
    internal unsafe class CurveLoopProxy : APIObjectProxy {
        internal CurveLoopProxy(CurveLoop* o, bool owned) : base((long)o, owned) { }
        internal CurveLoop* getNativeObjectAsCurveLoop() => (CurveLoop*)m_handle;
    }
    internal unsafe class DatumPlaneProxy : APIObjectProxy { internal DatumPlaneProxy(DatumPlane* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class DGNImportOptionsProxy : APIObjectProxy {
        internal DGNImportOptionsProxy(DGNImportOptions* o, bool owned) : base((long)o, owned) { }
        internal DGNImportOptions* getNativeObjectAsDGNImportOptions() => (DGNImportOptions*)m_handle;
    }
    internal unsafe class DimensionEqualityLabelFormattingProxy : APIObjectProxy {
        internal DimensionEqualityLabelFormattingProxy(DimensionEqualityLabelFormatting* o, bool owned) : base((long)o, owned) { }
        internal DimensionEqualityLabelFormatting* getNativeObjectAsDimensionEqualityLabelFormatting() => (DimensionEqualityLabelFormatting*)m_handle;
    }
    internal unsafe class DimensionProxy : APIObjectProxy { internal DimensionProxy(Dimension* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class DimensionTypeProxy : APIObjectProxy {
        internal DimensionTypeProxy(DimensionStyle* o, bool owned) : base((long)o, owned) { }
        internal DimensionStyle* getNativeObjectAsDimensionStyle() => (DimensionStyle*)m_handle;
    }
    internal unsafe class DocumentProxy : APIObjectProxy {
        internal DocumentProxy(ADocument* o, bool owned) : base((long)o, owned) { }
        internal ADocument* getNativeObjectAsADocument() => (ADocument*)m_handle;
        internal ControlledConstDocAccess* getNativeObjectAsControlledConstDocAccess() => (ControlledConstDocAccess*)m_handle;
    }
    internal unsafe class DWGImportOptionsProxy : APIObjectProxy {
        internal DWGImportOptionsProxy(DWGImportOptions* o, bool owned) : base((long)o, owned) { }
        internal DWGImportOptions* getNativeObjectAsDWGImportOptions() => (DWGImportOptions*)m_handle;
    }
    internal unsafe class EdgeProxy : GeometryObjectProxy {
        internal EdgeProxy(GEdge* o, bool owned) : base((void*)o, owned) { }
        internal GEdge* getNativeObjectAsConstGEdge() => (GEdge*)m_handle;
    }
    internal unsafe class ElementIntersectsElementFilterProxy : APIObjectProxy {
        internal ElementIntersectsElementFilterProxy(ElementIntersectsElementFilter* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class ElementIntersectsFilterProxy : APIObjectProxy {
        internal ElementIntersectsFilterProxy(ElementIntersectsFilter* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class ElementIntersectsSolidFilterProxy : APIObjectProxy {
        internal ElementIntersectsSolidFilterProxy(ElementIntersectsSolidFilter* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class ExternalResourceReferenceProxy : APIObjectProxy {
        internal ExternalResourceReferenceProxy(ExternalResourceReference* o, bool owned) : base((long)o, owned) { }
        internal ExternalResourceReference* getNativeObjectAsExternalResourceReference() => (ExternalResourceReference*)m_handle;
    }
    internal unsafe class ExtrusionProxy : APIObjectProxy { internal ExtrusionProxy(ExtrusionElem* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class FabricationAncillaryUsageProxy : APIObjectProxy {
        internal FabricationAncillaryUsageProxy(FabricationAncillaryUsage* o) : base((long)o, true) { }
    }
    internal unsafe class FabricationConfigurationInfoProxy : APIObjectProxy {
        internal FabricationConfigurationInfoProxy(FabricationConfigurationInfo* o, bool owned) : base((long)o, owned) { }
        internal FabricationConfigurationInfo* getNativeObjectAsFabricationConfigurationInfo() => (FabricationConfigurationInfo*)m_handle;
    }
    internal unsafe class FabricationConfigurationProxy : APIObjectProxy {
        internal FabricationConfigurationProxy(FabricationConfiguration* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class FabricationDimensionDefinitionProxy : APIObjectProxy {
        internal FabricationDimensionDefinitionProxy(FabricationDim* o, bool owned) : base((long)o, owned) { }
        internal FabricationDim* getNativeObjectAsFabricationDim() => (FabricationDim*)m_handle;
    }
    internal unsafe class FabricationHostedInfoProxy : APIObjectProxy {
        internal FabricationHostedInfoProxy(FabricationHostedInfo* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class FabricationItemFileProxy : APIObjectProxy {
        internal FabricationItemFileProxy(FabricationItemFile* o, bool owned) : base((long)o, owned) { }
        internal FabricationItemFile* getNativeObjectAsFabricationItemFile() => (FabricationItemFile*)m_handle;
    }
    internal unsafe class FabricationItemFolderProxy : APIObjectProxy {
        internal FabricationItemFolderProxy(FabricationItemFolder* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class FabricationPartProxy : APIObjectProxy {
        internal FabricationPartProxy(FabricationPart* o, bool owned) : base((long)o, owned) { }
        internal FabricationPart* getNativeObjectAsFabricationPart() => (FabricationPart*)m_handle;
    }
    internal unsafe class FabricationPartSizeMapProxy : APIObjectProxy {
        internal FabricationPartSizeMapProxy(FabricationPartSizeMap* o, bool owned) : base((long)o, owned) { }
        internal FabricationPartSizeMap* getNativeObjectAsFabricationPartSizeMap() => (FabricationPartSizeMap*)m_handle;
    }
    internal unsafe class FabricationPartTypeProxy : APIObjectProxy {
        internal FabricationPartTypeProxy(FabricationPartType* o, bool owned) : base((long)o, owned) { }
        internal IntPtr getNativeObjectAsFabricationPartType() => (IntPtr)m_handle;
    }
    internal unsafe class FabricationRodInfoProxy : APIObjectProxy {
        internal FabricationRodInfoProxy(FabricationRodInfo* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class FabricationServiceButtonProxy : APIObjectProxy {
        internal FabricationServiceButtonProxy(FabricationServiceButton* o, bool owned) : base((long)o, owned) { }
        internal IntPtr getNativeObjectAsFabricationServiceButton() => (IntPtr)m_handle;
    }
    internal unsafe class FabricationServiceProxy : APIObjectProxy {
        internal FabricationServiceProxy(FabricationService* o, bool owned) : base((long)o, owned) { }
        internal FabricationService* getNativeObjectAsFabricationService() => (FabricationService*)m_handle;
    }
    internal unsafe class FabricationVersionInfoProxy : APIObjectProxy {
        internal FabricationVersionInfoProxy(FabricationVersionInfo* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class FaceSplitterProxy : APIObjectProxy { internal FaceSplitterProxy(FaceSplitter* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class FamilyInstanceProxy : APIObjectProxy {
        internal FamilyInstanceProxy(FamilyInstance* o, bool owned) : base((long)o, owned) { }
        internal IntPtr getNativeObjectAsFamilyInstance() => (IntPtr)m_handle;
    }
    internal unsafe class FilledRegionProxy : APIObjectProxy { internal FilledRegionProxy(FilledRegion* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class FilledRegionTypeProxy : APIObjectProxy {
        internal FilledRegionTypeProxy(FilledRegionAttributes* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class FolderItemInfoProxy : APIObjectProxy { internal FolderItemInfoProxy(FolderItemInfo* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class FormatOptionsProxy : APIObjectProxy {
        internal FormatOptionsProxy(FormatOptions* o, bool owned) : base((long)o, owned) { }
        internal FormatOptions* getNativeObjectAsFormatOptions() => (FormatOptions*)m_handle;
    }
    internal unsafe class GenericFormProxy : APIObjectProxy { internal GenericFormProxy(GenSweep* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class GeomCombinationProxy : APIObjectProxy {
        internal GeomCombinationProxy(FamilyGeomCombination* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class GridProxy : APIObjectProxy {
        internal GridProxy(Grid* o, bool owned) : base((long)o, owned) { }
        internal Grid* getNativeObjectAsGrid() => (Grid*)m_handle;
    }
    internal unsafe class GridTypeProxy : APIObjectProxy { internal GridTypeProxy(GridAttributes* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ImageTypeProxy : APIObjectProxy { internal ImageTypeProxy(ImageSymbol* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ImageViewProxy : APIObjectProxy { internal ImageViewProxy(DBViewRendering* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ImportInstanceProxy : APIObjectProxy { internal ImportInstanceProxy(ImportInstance* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class IndependentTagProxy : APIObjectProxy { internal IndependentTagProxy(IndependentTag* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class LeaderProxy : APIObjectProxy {
        internal LeaderProxy(Leader* o, bool owned) : base((long)o, owned) { }
        internal Leader* getNativeObjectAsLeader() => (Leader*)m_handle;
    }
    internal unsafe class LineProxy : CurveProxy {
        internal LineProxy(GLine* o, bool owned) : base((GCurve*)o, owned) { }
        internal GLine* getNativeObjectAsConstGLine() => (GLine*)m_handle;
    }
    internal unsafe class MEPAnalyticalConnectionProxy : APIObjectProxy {
        internal MEPAnalyticalConnectionProxy(MEPAnalyticalConnectionElement* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class MEPAnalyticalConnectionTypeProxy : APIObjectProxy {
        internal MEPAnalyticalConnectionTypeProxy(MEPAnalyticalConnectionElementType* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class MEPCalculationServerInfoProxy : APIObjectProxy {
        internal MEPCalculationServerInfoProxy(MEPCalculationServerInfo* o) : base((long)o, true) { }
        internal IntPtr getNativeObjectAsMEPCalculationServerInfo() => (IntPtr)m_handle;
    }
    internal unsafe class MultiSegmentGridProxy : APIObjectProxy { internal MultiSegmentGridProxy(GridChain* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class OrdinateDimensionSettingProxy : APIObjectProxy {
        internal OrdinateDimensionSettingProxy(OrdinateDimSetting* o, bool owned) : base((long)o, owned) { }
        internal OrdinateDimSetting* getNativeObjectAsOrdinateDimSetting() => (OrdinateDimSetting*)m_handle;
    }
    internal unsafe class PlaneProxy : APIObjectProxy {
        internal PlaneProxy(Plane* o, bool owned) : base((long)o, owned) { }
        internal Plane* getNativeObjectAsPlane() => (Plane*)m_handle;
    }
    internal unsafe class PlanViewRangeProxy : APIObjectProxy {
        internal PlanViewRangeProxy(PlanViewRange* o, bool owned) : base((long)o, owned) { }
        internal PlanViewRange* getNativeObjectAsPlanViewRange() => (PlanViewRange*)m_handle;
    }
    internal unsafe class PrimarySizeCriterionProxy : APIObjectProxy {
        internal PrimarySizeCriterionProxy(PrimarySizeCriterion* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class ProjectLocationProxy : APIObjectProxy { internal ProjectLocationProxy(GeoLocation* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ProjectPositionProxy : APIObjectProxy {
        internal ProjectPositionProxy(ProjectPosition* o, bool owned) : base((long)o, owned) { }
        internal ProjectPosition* getNativeObjectAsProjectPosition() => (ProjectPosition*)m_handle;
    }
    internal unsafe class ReferencePointProxy : APIObjectProxy {
        internal ReferencePointProxy(ReferencePoint* o, bool owned) : base((long)o, owned) { }
        internal ReferencePoint* getNativeObjectAsReferencePoint() => (ReferencePoint*)m_handle;
    }
    internal unsafe class ReferenceProxy : APIObjectProxy {
        internal ReferenceProxy(Pick* o, bool owned) : base((long)o, owned) { }
        internal Pick* getNativeObjectAsConstPick() => (Pick*)m_handle;
        internal Pick* getNativeObjectAsPick() => (Pick*)m_handle;
    }
    internal unsafe class ReloadSwapOutInfoProxy : APIObjectProxy {
        internal ReloadSwapOutInfoProxy(ReloadSwapOutInfo* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class RenderingSettingsProxy : APIObjectProxy {
        internal RenderingSettingsProxy(GRenderSettings* o, bool owned) : base((long)o, owned) { }
        internal GRenderSettings* getNativeObjectAsGRenderSettings() => (GRenderSettings*)m_handle;
    }
    internal unsafe class SATImportOptionsProxy : APIObjectProxy {
        internal SATImportOptionsProxy(SATImportOptions* o, bool owned) : base((long)o, owned) { }
        internal SATImportOptions* getNativeObjectAsSATImportOptions() => (SATImportOptions*)m_handle;
    }
    internal unsafe class ScheduleDefinitionProxy : APIObjectProxy {
        internal ScheduleDefinitionProxy(ScheduleSchema* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class SiteLocationProxy : APIObjectProxy {
        internal SiteLocationProxy(GeoSite* o, bool owned) : base((long)o, owned) { }
        internal GeoSite* getNativeObjectAsGeoSite() => (GeoSite*)m_handle;
    }
    internal unsafe class SketchPlaneProxy : APIObjectProxy {
        internal SketchPlaneProxy(SketchPlane* o, bool owned) : base((long)o, owned) { }
        internal SketchPlane* getNativeObjectAsSketchPlane() => (SketchPlane*)m_handle;
    }
    internal unsafe class SKPImportOptionsProxy : APIObjectProxy {
        internal SKPImportOptionsProxy(SKPImportOptions* o, bool owned) : base((long)o, owned) { }
        internal SKPImportOptions* getNativeObjectAsSKPImportOptions() => (SKPImportOptions*)m_handle;
    }
    internal unsafe class SolidProxy : GeometryObjectProxy {
        internal SolidProxy(GBRep* o, bool owned) : base((void*)o, owned) { }
        internal GBRep* getNativeObjectAsConstGBRep() => (GBRep*)m_handle;
    }
    internal unsafe class TransformProxy : APIObjectProxy {
        internal TransformProxy(Trf* o, bool owned) : base((long)o, owned) { }
        internal Trf* getNativeObjectAsTrf() => (Trf*)m_handle;
    }
    internal unsafe class View3DProxy : APIObjectProxy { internal View3DProxy(DBView3d* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ViewDraftingProxy : APIObjectProxy { internal ViewDraftingProxy(DBViewAnonDrafting* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ViewOrientation3DProxy : APIObjectProxy {
        internal ViewOrientation3DProxy(ViewOrientation3D* o, bool owned) : base((long)o, owned) { }
        internal ViewOrientation3D* getNativeObjectAsViewOrientation3D() => (ViewOrientation3D*)m_handle;
    }
    internal unsafe class ViewPlanProxy : APIObjectProxy { internal ViewPlanProxy(DBViewPlan* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ViewportProxy : APIObjectProxy {
        internal ViewportProxy(Viewport* o, bool owned) : base((long)o, owned) { }
        internal Viewport* getNativeObjectAsViewport() => (Viewport*)m_handle;
    }
    internal unsafe class ViewProxy : APIObjectProxy {
        internal ViewProxy(DBView* o, bool owned) : base((long)o, owned) { }
        internal IntPtr getNativeObjectAsDBView() => (IntPtr)m_handle;
    }
    internal unsafe class ViewScheduleExportOptionsProxy : APIObjectProxy {
        internal ViewScheduleExportOptionsProxy(ViewScheduleExportOptions* o, bool owned) : base((long)o, owned) { }
        internal ViewScheduleExportOptions* getNativeObjectAsViewScheduleExportOptions() => (ViewScheduleExportOptions*)m_handle;
    }
    internal unsafe class ViewScheduleProxy : APIObjectProxy { internal ViewScheduleProxy(DBViewSchedule* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ViewSectionProxy : APIObjectProxy { internal ViewSectionProxy(DBViewSection* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ViewSheetProxy : APIObjectProxy { internal ViewSheetProxy(DBViewDrafting* o, bool owned) : base((long)o, owned) { } }
}

namespace Autodesk.Revit.Proxy.DB.Analysis
{
    internal unsafe class HVACLoadBuildingTypeProxy : APIObjectProxy {
        internal HVACLoadBuildingTypeProxy(HVACLoadBuildingTypeElem* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class HVACLoadSpaceTypeProxy : APIObjectProxy {
        internal HVACLoadSpaceTypeProxy(HVACLoadSpaceTypeElem* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class HVACLoadTypeProxy : APIObjectProxy { internal HVACLoadTypeProxy(HVACLoadTypeElem* o, bool owned) : base((long)o, owned) { } }
}

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal unsafe class ConduitSizeSettingsProxy : APIObjectProxy {
        internal ConduitSizeSettingsProxy(ConduitSizesElem* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class ConduitSizesProxy : APIObjectProxy { internal ConduitSizesProxy(ConduitSizeSet* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ConduitTypeProxy : APIObjectProxy { internal ConduitTypeProxy(ConduitType* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class ElectricalDemandFactorDefinitionProxy : APIObjectProxy {
        internal ElectricalDemandFactorDefinitionProxy(ElectricalDemandFactorDefinition* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class ElectricalDemandFactorValueProxy : APIObjectProxy {
        internal ElectricalDemandFactorValueProxy(ElectricalDemandFactorValue* o, bool owned) : base((long)o, owned) { }
        internal ElectricalDemandFactorValue* getNativeObjectAsElectricalDemandFactorValue() => (ElectricalDemandFactorValue*)m_handle;
    }
    internal unsafe class ElectricalLoadClassificationProxy : APIObjectProxy {
        internal ElectricalLoadClassificationProxy(ElectricalLoadClassification* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class PanelScheduleDataProxy : APIObjectProxy {
        internal PanelScheduleDataProxy(PanelScheduleData* o, bool owned) : base((long)o, owned) { }
        internal IntPtr getNativeObjectAsPanelScheduleData() => (IntPtr)m_handle;
    }
    internal unsafe class PanelScheduleSheetInstanceProxy : APIObjectProxy {
        internal PanelScheduleSheetInstanceProxy(PanelScheduleSheetInstance* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class PanelScheduleTemplateProxy : APIObjectProxy {
        internal PanelScheduleTemplateProxy(PanelScheduleTemplate* o, bool owned) : base((long)o, owned) { }
        internal IntPtr getNativeObjectAsPanelScheduleTemplate() => (IntPtr)m_handle;
    }
    internal unsafe class PanelScheduleViewProxy : APIObjectProxy {
        internal PanelScheduleViewProxy(PanelScheduleView* o, bool owned) : base((long)o, owned) { }
    }
}

namespace Autodesk.Revit.Proxy.DB.ExtensibleStorage
{
    internal unsafe class EntityProxy : APIObjectProxy {
        internal EntityProxy(ESEntity* o, bool owned) : base((long)o, owned) { }
        internal ESEntity* getNativeObjectAsESEntity() => (ESEntity*)m_handle;
    }
    internal unsafe class SchemaProxy : APIObjectProxy {
        internal SchemaProxy(ESSchema* o, bool owned) : base((long)o, owned) { }
        internal IntPtr getNativeObjectAsESSchema() => (IntPtr)m_handle;
    }
}

namespace Autodesk.Revit.Proxy.DB.Fabrication
{
    internal unsafe class FabricationPartRouteEndProxy : APIObjectProxy {
        internal FabricationPartRouteEndProxy(FabricationPartRouteEnd* o) : base((long)o, true) { }
        internal IntPtr getNativeObjectAsFabricationPartRouteEnd() => (IntPtr)m_handle;
    }
    internal unsafe class FabricationSaveJobOptionsProxy : APIObjectProxy {
        internal FabricationSaveJobOptionsProxy(FabricationSaveJobOptions* o, bool owned) : base((long)o, owned) { }
        internal IntPtr getNativeObjectAsFabricationSaveJobOptions() => (IntPtr)m_handle;
    }
}

namespace Autodesk.Revit.Proxy.DB.Lighting
{
    internal unsafe class AdvancedLossFactorProxy : APIObjectProxy {
        internal AdvancedLossFactorProxy(AdvancedLossFactor* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class BasicLossFactorProxy : APIObjectProxy { internal BasicLossFactorProxy(BasicLossFactor* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class CircleLightShapeProxy : APIObjectProxy { internal CircleLightShapeProxy(CircleLightShape* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class CustomInitialColorProxy : APIObjectProxy {
        internal CustomInitialColorProxy(CustomInitialColor* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class HemisphericalLightDistributionProxy : APIObjectProxy {
        internal HemisphericalLightDistributionProxy(HemisphericalLightDistribution* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class InitialColorProxy : APIObjectProxy {
        internal InitialColorProxy(InitialColor* o, bool owned) : base((long)o, owned) { }
        internal InitialColor* getNativeObjectAsInitialColor() => (InitialColor*)m_handle;
    }
    internal unsafe class InitialFluxIntensityProxy : APIObjectProxy {
        internal InitialFluxIntensityProxy(InitialFluxIntensity* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class InitialIlluminanceIntensityProxy : APIObjectProxy {
        internal InitialIlluminanceIntensityProxy(InitialIlluminanceIntensity* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class InitialIntensityProxy : APIObjectProxy {
        internal InitialIntensityProxy(InitialIntensity* o, bool owned) : base((long)o, owned) { }
        internal InitialIntensity* getNativeObjectAsInitialIntensity() => (InitialIntensity*)m_handle;
    }
    internal unsafe class InitialLuminousIntensityProxy : APIObjectProxy {
        internal InitialLuminousIntensityProxy(InitialLuminousIntensity* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class InitialWattageIntensityProxy : APIObjectProxy {
        internal InitialWattageIntensityProxy(InitialWattageIntensity* o, bool owned) : base((long)o, owned) { }
    }
}

namespace Autodesk.Revit.Proxy.DB.Mechanical
{
    internal unsafe class DistributionSysTypeProxy : APIObjectProxy {
        internal DistributionSysTypeProxy(RbsDistributionSysType* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class DuctFittingAndAccessoryConnectorDataProxy : APIObjectProxy {
        internal DuctFittingAndAccessoryConnectorDataProxy(DuctFittingAndAccessoryConnectorData* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class DuctFittingAndAccessoryDataProxy : APIObjectProxy {
        internal DuctFittingAndAccessoryDataProxy(DuctFittingAndAccessoryData* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class DuctFittingAndAccessoryPressureDropDataProxy : APIObjectProxy {
        internal DuctFittingAndAccessoryPressureDropDataProxy(DuctFittingAndAccessoryPressureDropData* o, bool owned) : base((long)o, owned) { }
        internal DuctFittingAndAccessoryPressureDropData* getNativeObjectAsDuctFittingAndAccessoryPressureDropData() => (DuctFittingAndAccessoryPressureDropData*)m_handle;
    }
    internal unsafe class DuctFittingAndAccessoryPressureDropItemProxy : APIObjectProxy {
        internal DuctFittingAndAccessoryPressureDropItemProxy(DuctFittingAndAccessoryPressureDropItem* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class DuctInsulationProxy : APIObjectProxy { internal DuctInsulationProxy(RbsDuctInsulation* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class DuctInsulationTypeProxy : APIObjectProxy {
        internal DuctInsulationTypeProxy(RbsDuctInsulationType* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class DuctLiningProxy : APIObjectProxy { internal DuctLiningProxy(RbsDuctLining* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class DuctLiningTypeProxy : APIObjectProxy { internal DuctLiningTypeProxy(RbsDuctLiningType* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class DuctPressureDropDataProxy : APIObjectProxy {
        internal DuctPressureDropDataProxy(DuctPressureDropData* o, bool owned) : base((long)o, owned) { }
        internal DuctPressureDropData* getNativeObjectAsDuctPressureDropData() => (DuctPressureDropData*)m_handle;
    }
    internal unsafe class DuctProxy : APIObjectProxy { internal DuctProxy(RbsDuctCurve* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class DuctSettingsProxy : APIObjectProxy { internal DuctSettingsProxy(RbsDuctSettingsElem* o, bool owned) : base((long)o, owned) { } }
    internal unsafe class MechanicalEquipmentSetProxy : APIObjectProxy {
        internal MechanicalEquipmentSetProxy(MechanicalEquipmentSet* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class MechanicalEquipmentSetTypeProxy : APIObjectProxy {
        internal MechanicalEquipmentSetTypeProxy(MechanicalEquipmentSetType* o, bool owned) : base((long)o, owned) { }
    }
    internal static class IDuctFittingAndAccessoryPressureDropServerBridgeCreator { internal static void create() { } }
    internal static class IDuctPressureDropServerBridgeCreator { internal static void create() { } }
}

namespace Autodesk.Revit.Proxy.DB.Plumbing
{
    internal unsafe class PipeFittingAndAccessoryConnectorDataProxy : APIObjectProxy {
        internal PipeFittingAndAccessoryConnectorDataProxy(PipeFittingAndAccessoryConnectorData* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class PipeFittingAndAccessoryDataProxy : APIObjectProxy {
        internal PipeFittingAndAccessoryDataProxy(PipeFittingAndAccessoryData* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class PipeFittingAndAccessoryPressureDropDataProxy : APIObjectProxy {
        internal PipeFittingAndAccessoryPressureDropDataProxy(PipeFittingAndAccessoryPressureDropData* o, bool owned) : base((long)o, owned) { }
        internal IntPtr getNativeObjectAsPipeFittingAndAccessoryPressureDropData() => (IntPtr)m_handle;
    }
    internal unsafe class PipeFittingAndAccessoryPressureDropItemProxy : APIObjectProxy {
        internal PipeFittingAndAccessoryPressureDropItemProxy(PipeFittingAndAccessoryPressureDropItem* o, bool owned) : base((long)o, owned) { }
    }
    internal unsafe class PipePlumbingFixtureFlowDataProxy : APIObjectProxy {
        internal PipePlumbingFixtureFlowDataProxy(PipePlumbingFixtureFlowData* o, bool owned) : base((long)o, owned) { }
        internal IntPtr getNativeObjectAsPipePlumbingFixtureFlowData() => (IntPtr)m_handle;
    }
    internal unsafe class PipePressureDropDataProxy : APIObjectProxy {
        internal PipePressureDropDataProxy(PipePressureDropData* o, bool owned) : base((long)o, owned) { }
        internal IntPtr getNativeObjectAsPipePressureDropData() => (IntPtr)m_handle;
    }
    internal unsafe class PipeSegmentProxy : APIObjectProxy { internal PipeSegmentProxy(PipeSegment* o, bool owned) : base((long)o, owned) { } }
    internal static class IPipeFittingAndAccessoryPressureDropServerBridgeCreator { internal static void create() { } }
    internal static class IPipePlumbingFixtureFlowServerBridgeCreator { internal static void create() { } }
    internal static class IPipePressureDropServerBridgeCreator { internal static void create() { } }
}
