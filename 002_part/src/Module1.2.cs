using System;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Analysis;
using Autodesk.Revit.Proxy.DB.Lighting;
using Autodesk.Revit.Proxy.Base;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.Exceptions;
//@generated
//@hide
internal unsafe partial class Module1
{
    /// <summary>
    ///
    /// @global
    /// DimensionEqualityLabelFormatting
    /// </summary>
    internal static void* ReleaseDimensionEqualityLabelFormatting(DimensionEqualityLabelFormatting* h, global::System.UInt32 A_0) {
        nxp(h);
        if ((A_0 & 1) != 0) {
            if ((A_0 & 4) == 0) {
                mut(h);
            }
            else {
                delete(h,72);
            }
        }
        return h;
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.DimensionEqualityLabelFormattingProxy}
    /// DimensionEqualityLabelFormattingProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.DimensionEqualityLabelFormattingProxy}
    /// </summary>
    internal static void NativeToManagedDimensionEqualityLabelFormatting(DimensionEqualityLabelFormatting* nativeObj, ref global::Autodesk.Revit.Proxy.DB.DimensionEqualityLabelFormattingProxy managedObj) {
        kdx(nativeObj,ref managedObj);
    }
    /// <summary>
    ///
    /// @global
    /// DimensionEqualityLabelFormatting
    /// </summary>
    internal static void ManagedToNativeDimensionEqualityLabelFormatting(global::Autodesk.Revit.Proxy.DB.DimensionEqualityLabelFormattingProxy managedObj, DimensionEqualityLabelFormatting** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIDimensionEqualityLabelFormattingProxyTypeConverter.h", 83, "APIDimensionEqualityLabelFormattingProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsDimensionEqualityLabelFormatting());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.DimensionProxy}
    /// DimensionProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.DimensionProxy}
    /// </summary>
    internal static object DimensionProxy_Dimension_Creator(Dimension* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new DimensionProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.OrdinateDimensionSettingProxy}
    /// OrdinateDimensionSettingProxy
    /// </summary>
    internal static void ManagedToNativeOrdinateDimSetting(global::Autodesk.Revit.Proxy.DB.OrdinateDimensionSettingProxy managedObj, OrdinateDimSetting** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIOrdinateDimSettingProxyTypeConverter.h", 83, "APIOrdinateDimSettingProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsOrdinateDimSetting());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.DimensionTypeProxy}
    /// DimensionTypeProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.DimensionTypeProxy}
    /// </summary>
    internal static object DimensionTypeProxy_DimensionStyle_Creator(DimensionStyle* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new DimensionTypeProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ElementIntersectsElementFilterProxy}
    /// ElementIntersectsElementFilterProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ElementIntersectsElementFilterProxy}
    /// </summary>
    internal static object ElementIntersectsElementFilterProxy_ElementIntersectsElementFilter_Creator(ElementIntersectsElementFilter* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new ElementIntersectsElementFilterProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ElementProxy}
    /// Element
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ElementProxy}
    /// </summary>
    internal static void ManagedToNativeElement(global::Autodesk.Revit.Proxy.DB.ElementProxy managedObj, Element** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIElementProxyTypeConverter.h", 79, "APIElementProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsElement());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.SolidProxy}
    /// Solid
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.SolidProxy}
    /// </summary>
    internal static void ManagedToNativeGBRep(global::Autodesk.Revit.Proxy.DB.SolidProxy managedObj, GBRep** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((GeometryObjectProxy)managedObj) == ((GeometryObjectProxy)(null)))
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGBRepProxyTypeConverter.h", 97, "APIGBRepProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsConstGBRep());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ElementIntersectsFilterProxy}
    /// ElementIntersectsFilterProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ElementIntersectsFilterProxy}
    /// </summary>
    internal static object ElementIntersectsFilterProxy_ElementIntersectsFilter_Creator(ElementIntersectsFilter* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new ElementIntersectsFilterProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ElementIntersectsSolidFilterProxy}
    /// ElementIntersectsSolidFilterProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ElementIntersectsSolidFilterProxy}
    /// </summary>
    internal static object ElementIntersectsSolidFilterProxy_ElementIntersectsSolidFilter_Creator(ElementIntersectsSolidFilter* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new ElementIntersectsSolidFilterProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.CopyPasteOptionsProxy}
    /// CopyPasteOptions
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.CopyPasteOptionsProxy}
    /// </summary>
    internal static void ManagedToNativeCopyPasteOptions(global::Autodesk.Revit.Proxy.DB.CopyPasteOptionsProxy managedObj, CopyPasteOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APICopyPasteOptionsProxyTypeConverter.h", 75, "APICopyPasteOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsCopyPasteOptions());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.LineProxy}
    /// Line
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.LineProxy}
    /// </summary>
    internal static void ManagedToNativeGLine(global::Autodesk.Revit.Proxy.DB.LineProxy managedObj, GLine** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((GeometryObjectProxy)managedObj) == ((GeometryObjectProxy)(null)))
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGLineProxyTypeConverter.h", 97, "APIGLineProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsConstGLine());
    }
    /// <summary>
    ///
    /// @global
    /// Plane
    /// </summary>
    internal static void* ReleasePlane(Plane* h, global::System.UInt32 A_0) {
        msh(h);
        if ((A_0 & 1) != 0) {
            if ((A_0 & 4) == 0) {
                mwm(h);
            }
            else {
                delete(h,128);
            }
        }
        return h;
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.PlaneProxy}
    /// Plane
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.PlaneProxy}
    /// </summary>
    internal static void ManagedToNativePlane(global::Autodesk.Revit.Proxy.DB.PlaneProxy managedObj, Plane** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIPlaneProxyTypeConverter.h", 73, "APIPlaneProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsPlane());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.TransformProxy}
    /// Transform
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.TransformProxy}
    /// </summary>
    internal static void ManagedToNativeTrf(global::Autodesk.Revit.Proxy.DB.TransformProxy managedObj, Trf** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\UtilityAPI\\inc\\APITrfProxyTypeConverter.h", 70, "APITrfProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsTrf());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ExtrusionProxy}
    /// ExtrusionProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ExtrusionProxy}
    /// </summary>
    internal static object ExtrusionProxy_ExtrusionElem_Creator(ExtrusionElem* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new ExtrusionProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.FaceSplitterProxy}
    /// FaceSplitterProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.FaceSplitterProxy}
    /// </summary>
    internal static object FaceSplitterProxy_FaceSplitter_Creator(FaceSplitter* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new FaceSplitterProxy(pNativeObj, owned));
    }
    internal static void ReleaseNativeAao(std.NativeResource* h) {
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.GeomCombinationProxy}
    /// GeomCombinationProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.GeomCombinationProxy}
    /// </summary>
    internal static object GeomCombinationProxy_FamilyGeomCombination_Creator(FamilyGeomCombination* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new GeomCombinationProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ColorProxy}
    /// AColor
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ColorProxy}
    /// </summary>
    internal static void NativeToManagedColor(global::System.UInt32* nativeObj, ref global::Autodesk.Revit.Proxy.DB.ColorProxy managedObj)
    {
        managedObj = new ColorProxy(*(global::System.UInt32*)(nativeObj));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ColorProxy}
    /// AColor
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ColorProxy}
    /// </summary>
    internal static void ManagedToNativeAColor(global::Autodesk.Revit.Proxy.DB.ColorProxy managedObj, global::System.UInt32* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) { return; }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\UtilityAPI\\Source\\APIAColorProxyTypeConverter.h", 40, "APIAColorProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(int*)(nativeObj) = (int)(managedObj.getAColor());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.FilledRegionTypeProxy}
    /// FilledRegionTypeProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.FilledRegionTypeProxy}
    /// </summary>
    internal static object FilledRegionTypeProxy_FilledRegionAttributes_Creator(FilledRegionAttributes* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new FilledRegionTypeProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.CurveLoopProxy}
    /// CurveLoop
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.CurveLoopProxy}
    /// </summary>
    internal static void ManagedToNativeCurveLoop(global::Autodesk.Revit.Proxy.DB.CurveLoopProxy managedObj, CurveLoop** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APICurveLoopProxyTypeConverter.h", 79, "APICurveLoopProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsCurveLoop());
    }
    internal static NativeBlock115* ResetNativePointer(NativeBlock115* h)
    {
        *(void**)h = null;
        return h;
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.FilledRegionProxy}
    /// FilledRegionProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.FilledRegionProxy}
    /// </summary>
    internal static object FilledRegionProxy_FilledRegion_Creator(FilledRegion* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new FilledRegionProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.GenericFormProxy}
    /// GenericFormProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.GenericFormProxy}
    /// </summary>
    internal static object GenericFormProxy_GenSweep_Creator(GenSweep* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new GenericFormProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.SiteLocationProxy}
    /// GeoSite
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.SiteLocationProxy}
    /// </summary>
    internal static void ManagedToNativeGeoSite(global::Autodesk.Revit.Proxy.DB.SiteLocationProxy managedObj, GeoSite** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIGeoSiteProxyTypeConverter.h", 79, "APIGeoSiteProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsGeoSite());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ProjectPositionProxy}
    /// ProjectPosition
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ProjectPositionProxy}
    /// </summary>
    internal static void ManagedToNativeProjectPosition(global::Autodesk.Revit.Proxy.DB.ProjectPositionProxy managedObj, ProjectPosition** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIProjectPositionProxyTypeConverter.h", 70, "APIProjectPositionProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsProjectPosition());
    }
    /// <summary>
    ///
    /// @global
    /// ProjectLocation
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ProjectLocationProxy}
    /// ProjectLocationProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ProjectLocationProxy}
    /// </summary>
    internal static object ProjectLocationProxy_GeoLocation_Creator(GeoLocation* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new ProjectLocationProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.SiteLocationProxy}
    /// SiteLocationProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.SiteLocationProxy}
    /// </summary>
    internal static object SiteLocationProxy_GeoSite_Creator(GeoSite* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new SiteLocationProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.GridTypeProxy}
    /// GridTypeProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.GridTypeProxy}
    /// </summary>
    internal static object GridTypeProxy_GridAttributes_Creator(GridAttributes* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new GridTypeProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.GridProxy}
    /// Grid
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.GridProxy}
    /// </summary>
    internal static void ManagedToNativeGrid(global::Autodesk.Revit.Proxy.DB.GridProxy managedObj, Grid** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIGridProxyTypeConverter.h", 79, "APIGridProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsGrid());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.MultiSegmentGridProxy}
    /// MultiSegmentGridProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.MultiSegmentGridProxy}
    /// </summary>
    internal static object MultiSegmentGridProxy_GridChain_Creator(GridChain* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new MultiSegmentGridProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @global
    /// Grid
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.GridProxy}
    /// GridProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.GridProxy}
    /// </summary>
    internal static object GridProxy_Grid_Creator(Grid* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new GridProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Analysis.HVACLoadBuildingTypeProxy}
    /// HVACLoadBuildingTypeProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Analysis.HVACLoadBuildingTypeProxy}
    /// </summary>
    internal static object HVACLoadBuildingTypeProxy_HVACLoadBuildingTypeElem_Creator(HVACLoadBuildingTypeElem* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new HVACLoadBuildingTypeProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Analysis.HVACLoadSpaceTypeProxy}
    /// HVACLoadSpaceTypeProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Analysis.HVACLoadSpaceTypeProxy}
    /// </summary>
    internal static object HVACLoadSpaceTypeProxy_HVACLoadSpaceTypeElem_Creator(HVACLoadSpaceTypeElem* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new HVACLoadSpaceTypeProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Analysis.HVACLoadTypeProxy}
    /// HVACLoadTypeProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Analysis.HVACLoadTypeProxy}
    /// </summary>
    internal static object HVACLoadTypeProxy_HVACLoadTypeElem_Creator(HVACLoadTypeElem* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new HVACLoadTypeProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.HemisphericalLightDistributionProxy}
    /// HemisphericalLightDistributionProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.HemisphericalLightDistributionProxy}
    /// </summary>
    internal static object HemisphericalLightDistributionProxy_HemisphericalLightDistribution_Creator(HemisphericalLightDistribution* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new HemisphericalLightDistributionProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ImageTypeProxy}
    /// ImageTypeProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ImageTypeProxy}
    /// </summary>
    internal static object ImageTypeProxy_ImageSymbol_Creator(ImageSymbol* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new ImageTypeProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.DGNImportOptionsProxy}
    /// DGNImportOptions
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.DGNImportOptionsProxy}
    /// </summary>
    internal static void ManagedToNativeDGNImportOptions(global::Autodesk.Revit.Proxy.DB.DGNImportOptionsProxy managedObj, DGNImportOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIDGNImportOptionsProxyTypeConverter.h", 79, "APIDGNImportOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsDGNImportOptions());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.DWGImportOptionsProxy}
    /// DWGImportOptions
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.DWGImportOptionsProxy}
    /// </summary>
    internal static void ManagedToNativeDWGImportOptions(global::Autodesk.Revit.Proxy.DB.DWGImportOptionsProxy managedObj, DWGImportOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIDWGImportOptionsProxyTypeConverter.h", 79, "APIDWGImportOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsDWGImportOptions());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ExternalResourceReferenceProxy}
    /// ExternalResourceReference
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ExternalResourceReferenceProxy}
    /// </summary>
    internal static void ManagedToNativeExternalResourceReference(global::Autodesk.Revit.Proxy.DB.ExternalResourceReferenceProxy managedObj, ExternalResourceReference** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIExternalResourceReferenceProxyTypeConverter.h", 83, "APIExternalResourceReferenceProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsExternalResourceReference());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.SATImportOptionsProxy}
    /// SATImportOptions
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.SATImportOptionsProxy}
    /// </summary>
    internal static void ManagedToNativeSATImportOptions(global::Autodesk.Revit.Proxy.DB.SATImportOptionsProxy managedObj, SATImportOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APISATImportOptionsProxyTypeConverter.h", 79, "APISATImportOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsSATImportOptions());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.SKPImportOptionsProxy}
    /// SKPImportOptions
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.SKPImportOptionsProxy}
    /// </summary>
    internal static void ManagedToNativeSKPImportOptions(global::Autodesk.Revit.Proxy.DB.SKPImportOptionsProxy managedObj, SKPImportOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (((object)managedObj) == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APISKPImportOptionsProxyTypeConverter.h", 79, "APISKPImportOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsSKPImportOptions());
    }
    /// <summary>
    ///
    /// @global
    /// LinkLoadResult
    ///
    /// @global
    /// LinkLoadResult
    /// </summary>
    internal static void* ReleaseLinkLoadResult(LinkLoadResult* h, global::System.UInt32 A_0) {
        nqq(h);
        if ((A_0 & 1) != 0) {
            if ((A_0 & 4) == 0) {
                mxa(h);
            }
            else {
                delete(h,232);
            }
        }
        return h;
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ImportInstanceProxy}
    /// ImportInstanceProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.ImportInstanceProxy}
    /// </summary>
    internal static object ImportInstanceProxy_ImportInstance_Creator(ImportInstance* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new ImportInstanceProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.IndependentTagProxy}
    /// IndependentTagProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.IndependentTagProxy}
    /// </summary>
    internal static object IndependentTagProxy_IndependentTag_Creator(IndependentTag* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new IndependentTagProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialColorProxy}
    /// InitialColor
    /// </summary>
    internal static void ManagedToNativeInitialColor(global::Autodesk.Revit.Proxy.DB.Lighting.InitialColorProxy managedObj, InitialColor** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIInitialColorProxyTypeConverter.h", 79, "APIInitialColorProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsInitialColor());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialColorProxy}
    /// InitialColorProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialColorProxy}
    /// </summary>
    internal static object InitialColorProxy_InitialColor_Creator(InitialColor* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new InitialColorProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialFluxIntensityProxy}
    /// InitialFluxIntensityProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialFluxIntensityProxy}
    /// </summary>
    internal static object InitialFluxIntensityProxy_InitialFluxIntensity_Creator(InitialFluxIntensity* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new InitialFluxIntensityProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialIlluminanceIntensityProxy}
    /// InitialIlluminanceIntensityProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialIlluminanceIntensityProxy}
    /// </summary>
    internal static object InitialIlluminanceIntensityProxy_InitialIlluminanceIntensity_Creator(InitialIlluminanceIntensity* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new InitialIlluminanceIntensityProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialIntensityProxy}
    /// InitialIntensity
    /// </summary>
    internal static void ManagedToNativeInitialIntensity(global::Autodesk.Revit.Proxy.DB.Lighting.InitialIntensityProxy managedObj, InitialIntensity** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam == null) {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.TreatNullForDerivedObjectAsNullptr)
            {
                *(void**)nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIInitialIntensityProxyTypeConverter.h", 79, "APIInitialIntensityProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *(void**)nativeObj = (managedObj.getNativeObjectAsInitialIntensity());
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialIntensityProxy}
    /// InitialIntensityProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialIntensityProxy}
    /// </summary>
    internal static object InitialIntensityProxy_InitialIntensity_Creator(InitialIntensity* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new InitialIntensityProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialLuminousIntensityProxy}
    /// InitialLuminousIntensityProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialLuminousIntensityProxy}
    /// </summary>
    internal static object InitialLuminousIntensityProxy_InitialLuminousIntensity_Creator(InitialLuminousIntensity* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new InitialLuminousIntensityProxy(pNativeObj, owned));
    }
    /// <summary>
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialWattageIntensityProxy}
    /// InitialWattageIntensityProxy
    ///
    /// @proxy{Autodesk.Revit.Proxy.DB.Lighting.InitialWattageIntensityProxy}
    /// </summary>
    internal static object InitialWattageIntensityProxy_InitialWattageIntensity_Creator(InitialWattageIntensity* pNativeObj, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned) {
        return(new InitialWattageIntensityProxy(pNativeObj, owned));
    }
}
