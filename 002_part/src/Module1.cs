/*
 * Converts between managed proxy objects and native pointers, and supplies small pointer and block
 * helpers. The ManagedToNative methods share one pattern. A non-null proxy yields its native
 * pointer through a getNativeObjectAs accessor. A null proxy is handled according to the
 * ManagedProxyToNativeParameter: it is skipped, mapped to a null pointer, or rejected with
 * ArgumentNullExceptionProxy. The Creator methods go the other way, wrapping a native pointer in a
 * new proxy and passing the ownership flag through unchanged. The remaining helpers copy or pass
 * through single pointers, zero or release native blocks, and pair critical-section entry with
 * exit through a block that holds the section pointer between the two calls.
 */
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB.Lighting;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Runtime;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// Copies the single pointer held in *h into *_Ptr; the allocator argument is never read. When
    /// _Ptr is null nothing is written, and h is dereferenced only after that check, so a null h is
    /// harmless as long as _Ptr is also null.
    /// </summary>
    internal static unsafe void CopySbytePointerValue(NativeNarrowAllocator* _Al, sbyte** _Ptr, sbyte** h)
    {
        if (_Ptr != null)
        {
            *_Ptr = *h;
        }
    }

    /// <summary>
    /// Identity function: returns exactly the allocator pointer it receives, null included, without
    /// dereferencing it.
    /// </summary>
    internal static unsafe NativeWideAllocator* PassThroughWidePointer(NativeWideAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Empty body, so calling it changes neither the allocator nor the buffer behind _Ptr.
    /// </summary>
    internal static unsafe void DisposeCharPointer(NativeWideAllocator* _Al, char** _Ptr)
    {
    }

    /// <summary>
    /// Returns its argument as given; there is no dereference, so a null pointer passes straight
    /// through.
    /// </summary>
    internal static unsafe char** PassThroughCharPointer(char** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Wide-character twin of CopySbytePointerValue: *_Ptr receives *h only when _Ptr is non-null,
    /// and the allocator is ignored.
    /// </summary>
    internal static unsafe void CopyCharPointerValue(NativeWideAllocator* _Al, char** _Ptr, char** h)
    {
        if (_Ptr != null)
        {
            *_Ptr = *h;
        }
    }

    /// <summary>
    /// Always returns h; _Right is never read, so the result does not depend on the second operand
    /// at all.
    /// </summary>
    internal static unsafe NativeLeftOperand* SelectFirstKuOperand(NativeLeftOperand* h, NativeLeftOperand* _Right)
    {
        return h;
    }

    /// <summary>
    /// Same shape as SelectFirstKuOperand for the right-operand type: the first argument comes back
    /// and _Right is ignored.
    /// </summary>
    internal static unsafe NativeRightOperand* SelectFirstKsOperand(NativeRightOperand* h, NativeRightOperand* _Right)
    {
        return h;
    }

    /// <summary>
    /// Empty body; neither the narrow allocator nor the pointer is read or changed.
    /// </summary>
    internal static unsafe void DisposeSbytePointer(NativeNarrowAllocator* h, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// Only the pointer value in *n is moved into *_Ptr, not the characters it points to, and only
    /// when _Ptr is non-null; h is unused.
    /// </summary>
    internal static unsafe void CopySbytePointerRange(NativeNarrowAllocator* h, sbyte** _Ptr, sbyte** n)
    {
        if (_Ptr != null)
        {
            *_Ptr = *n;
        }
    }

    /// <summary>
    /// Empty body: h and _Ptr are left as they are.
    /// </summary>
    internal static unsafe void ReleaseCharBufferOwner(NativeWideAllocator* h, char** _Ptr)
    {
    }

    /// <summary>
    /// Moves one char pointer from *n to *_Ptr when _Ptr is non-null; no characters are touched and
    /// the allocator h is ignored.
    /// </summary>
    internal static unsafe void CopyCharBufferRange(NativeWideAllocator* h, char** _Ptr, char** n)
    {
        if (_Ptr != null)
        {
            *_Ptr = *n;
        }
    }

    /// <summary>
    /// Wraps the native AdvancedLossFactor in a new proxy. The owned flag, marshalled as a one-byte
    /// bool, reaches the proxy constructor as given, so the caller decides whether the proxy owns
    /// the native object.
    /// </summary>
    internal static unsafe object AdvancedLossFactorProxy_AdvancedLossFactor_Creator(AdvancedLossFactor* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new AdvancedLossFactorProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Resolves a DocumentProxy to its native ADocument pointer and writes the result through
    /// nativeObj, which must point at writable storage.
    /// </summary>
    internal static unsafe void ManagedToNativeDocument(DocumentProxy managedObj, ADocument** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // `is null` tests the reference itself and bypasses any equality operator the proxy type
        // might define.
        if (managedObj is null)
        {
            // With no conversion parameter, a null proxy is accepted silently and *nativeObj keeps
            // whatever value the caller stored there beforehand.
            if (convParam is null)
            {
                return;
            }
            // Option NULL marks the argument as optional: the native side receives an explicit
            // null pointer instead of an error.
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            // Any other option rejects the null. The exception carries a FunctionIdProxy built
            // from a header path, a position and the converter name, along with the argument name
            // and the parameter's text, so the message can identify which argument was missing.
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIADocumentProxyTypeConverter.h", 79, "APIADocumentProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (ADocument*) managedObj.getNativeObjectAsADocument();
    }

    /// <summary>
    /// Uses the same three-way null handling as ManagedToNativeDocument and produces a DBView
    /// pointer from getNativeObjectAsDBView.
    /// </summary>
    internal static unsafe void ManagedToNativeView(ViewProxy managedObj, DBView** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIDBViewProxyTypeConverter.h", 79, "APIDBViewProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (DBView*) managedObj.getNativeObjectAsDBView();
    }

    /// <summary>
    /// A DimensionTypeProxy maps to a native DimensionStyle; the null rules match
    /// ManagedToNativeDocument.
    /// </summary>
    internal static unsafe void ManagedToNativeDimensionStyle(DimensionTypeProxy managedObj, DimensionStyle** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIDimensionStyleProxyTypeConverter.h", 79, "APIDimensionStyleProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (DimensionStyle*) managedObj.getNativeObjectAsDimensionStyle();
    }

    /// <summary>
    /// Converts an ArcProxy to a NativeArcGeometry pointer taken from its const accessor.
    /// </summary>
    internal static unsafe void ManagedToNativeArc(ArcProxy managedObj, NativeArcGeometry** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // Casting to GeometryObjectProxy makes the null test use whatever == that base type
        // supplies rather than a bare reference check. The edge and curve converters use the same
        // cast.
        if ((GeometryObjectProxy) managedObj == null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGArcProxyTypeConverter.h", 97, "APIGArcProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (NativeArcGeometry*) managedObj.getNativeObjectAsConstGArc();
    }

    /// <summary>
    /// Produces a Pick from a ReferenceProxy through the const accessor getNativeObjectAsConstPick.
    /// </summary>
    internal static unsafe void ManagedToNativeReference(ReferenceProxy managedObj, Pick** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIPickProxyTypeConverter.h", 75, "APIPickProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (Pick*) managedObj.getNativeObjectAsConstPick();
    }

    /// <summary>
    /// Shares the null handling of ManagedToNativeReference but reads getNativeObjectAsPick, the
    /// non-const accessor. Its exception reports a different position, so the two paths can be told
    /// apart in an error.
    /// </summary>
    internal static unsafe void ManagedToNativeCheckedReference(ReferenceProxy managedObj, Pick** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIPickProxyTypeConverter.h", 94, "APIPickProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (Pick*) managedObj.getNativeObjectAsPick();
    }

    /// <summary>
    /// Writes a zero long over the first eight bytes at h and returns h so the call can be chained;
    /// anything past those eight bytes is untouched. h must be non-null and point at at least eight
    /// writable bytes.
    /// </summary>
    internal static unsafe NativeBlock117* ZeroNativeHandle(NativeBlock117* h)
    {
        *(long*)h = 0;
        return h;
    }

    /// <summary>
    /// Wraps an AngularDim in an AngularDimensionProxy, passing the owned flag through.
    /// </summary>
    internal static unsafe object AngularDimensionProxy_AngularDim_Creator(AngularDim* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new AngularDimensionProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Wraps a BasePoint in a BasePointProxy with the caller's ownership flag.
    /// </summary>
    internal static unsafe object BasePointProxy_BasePoint_Creator(BasePoint* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new BasePointProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Wraps a BasicLossFactor in a BasicLossFactorProxy with the caller's ownership flag.
    /// </summary>
    internal static unsafe object BasicLossFactorProxy_BasicLossFactor_Creator(BasicLossFactor* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new BasicLossFactorProxy(pNativeObj, owned);
    }

    /// <summary>
    /// A BlendElem pointer becomes a BlendProxy; owned passes through unchanged.
    /// </summary>
    internal static unsafe object BlendProxy_BlendElem_Creator(BlendElem* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new BlendProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Takes the character pointer that mqa returns for nativeObj and builds a new managed string
    /// from it. The char* string constructor reads up to the first '\0', so the native text must be
    /// null-terminated. The resulting string does not share memory with the native buffer.
    /// </summary>
    internal static unsafe void NativeStringToManaged(AString* nativeObj, ref string managedObj)
    {
        char* charPtr = mqa(nativeObj);
        managedObj = new string(charPtr);
    }

    /// <summary>
    /// Reads the first four bytes of the native id as an int and wraps that value; for example, a
    /// leading int of 42 becomes ElementIdProxy(42). nativeObj must be non-null because it is
    /// dereferenced directly.
    /// </summary>
    internal static unsafe void NativeElementIdToManaged(ElementId* nativeObj, ref ElementIdProxy managedObj)
    {
        int num = *(int*) nativeObj;
        managedObj = new ElementIdProxy(num);
    }

    /// <summary>
    /// The entire conversion is delegated to kaf, which receives managedObj by reference and may
    /// therefore replace it.
    /// </summary>
    internal static unsafe void NativeFolderItemInfoToManaged(FolderItemInfo* nativeObj, ref FolderItemInfoProxy managedObj)
    {
        kaf(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Stores cs in the first eight bytes of the block before entering the section. This lets
    /// LeaveCriticalBlock later find the same section from the block alone. The block is returned
    /// so the caller can keep it until exit.
    /// </summary>
    internal static unsafe DiscardedObjectsHospice.CriticalBlock* EnterCriticalBlock(DiscardedObjectsHospice.CriticalBlock* h, _RTL_CRITICAL_SECTION* cs)
    {
        *(long*)h = (long)cs;
        EnterCriticalSection(cs);
        return h;
    }

    /// <summary>
    /// Reads the section pointer back from the block and leaves that section. It must follow
    /// EnterCriticalBlock on the same block and the same thread, because a Win32 critical section
    /// belongs to the thread that entered it.
    /// </summary>
    internal static unsafe void LeaveCriticalBlock(DiscardedObjectsHospice.CriticalBlock* h)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)(*(long*)h));
    }

    /// <summary>
    /// Empty body; A_0 is ignored.
    /// </summary>
    internal static unsafe void DisposeVoidPointer(void* A_0)
    {
    }

    /// <summary>
    /// Always runs muz on h, then releases the 16-byte block only when bit 0 of A_0 is set. For A_0
    /// = 1 or 3 both steps run; for 0 or 2 only muz runs and the memory stays allocated. h is
    /// returned in every case.
    /// </summary>
    internal static unsafe void* DeleteFolderItemInfo(FolderItemInfo* h, uint A_0)
    {
        muz(h);
        if ((A_0 & 1U) != 0)
        {
            delete(h, 16);
        }
        return h;
    }

    /// <summary>
    /// Wraps a BrowserOrganization pointer, passing owned through unchanged.
    /// </summary>
    internal static unsafe object BrowserOrganizationProxy_BrowserOrganization_Creator(BrowserOrganization* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new BrowserOrganizationProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Wraps a CircleLightShape pointer in its proxy with the caller's ownership flag.
    /// </summary>
    internal static unsafe object CircleLightShapeProxy_CircleLightShape_Creator(CircleLightShape* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new CircleLightShapeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// A ConnectorElementProxy resolves to a ConnectorElem pointer under the same null rules as the
    /// other converters.
    /// </summary>
    internal static unsafe void ManagedToNativeConnectorElement(ConnectorElementProxy managedObj, ConnectorElem** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIConnectorElemProxyTypeConverter.h", 79, "APIConnectorElemProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (ConnectorElem*) managedObj.getNativeObjectAsConnectorElem();
    }

    /// <summary>
    /// Edge converter: applies the base-type null test used for arcs, then calls the const GEdge
    /// accessor.
    /// </summary>
    internal static unsafe void ManagedToNativeEdge(EdgeProxy managedObj, GEdge** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if ((GeometryObjectProxy) managedObj == null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGEdgeProxyTypeConverter.h", 97, "APIGEdgeProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (GEdge*) managedObj.getNativeObjectAsConstGEdge();
    }

    /// <summary>
    /// Creator counterpart of ManagedToNativeConnectorElement: it wraps a ConnectorElem pointer and
    /// forwards owned.
    /// </summary>
    internal static unsafe object ConnectorElementProxy_ConnectorElem_Creator(ConnectorElem* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ConnectorElementProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Takes the same DocumentProxy input as ManagedToNativeDocument but yields a
    /// ControlledConstDocAccess through a different accessor.
    /// </summary>
    internal static unsafe void ManagedToNativeControlledDocAccess(DocumentProxy managedObj, ControlledConstDocAccess** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIControlledConstDocAccessProxyTypeConverter.h", 40, "APIControlledConstDocAccessProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (ControlledConstDocAccess*) managedObj.getNativeObjectAsControlledConstDocAccess();
    }

    /// <summary>
    /// A CurveElementProxy resolves to a native CurveElem; the null handling matches the other
    /// element converters.
    /// </summary>
    internal static unsafe void ManagedToNativeCurveElement(CurveElementProxy managedObj, CurveElem** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APICurveElemProxyTypeConverter.h", 79, "APICurveElemProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (CurveElem*) managedObj.getNativeObjectAsCurveElem();
    }

    /// <summary>
    /// A ReferencePointProxy maps to a ReferencePoint pointer under the shared null rules.
    /// </summary>
    internal static unsafe void ManagedToNativeReferencePoint(ReferencePointProxy managedObj, ReferencePoint** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIReferencePointProxyTypeConverter.h", 79, "APIReferencePointProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (ReferencePoint*) managedObj.getNativeObjectAsReferencePoint();
    }

    /// <summary>
    /// Follows the same two-step pattern as DeleteFolderItemInfo, with mvd as the first step. The
    /// 16-byte block is released only when bit 0 of A_0 is set, and h is returned in all cases.
    /// </summary>
    internal static unsafe void* DeleteCurveByPointsUtils(CurveByPointsUtils* h, uint A_0)
    {
        mvd(h);
        if ((A_0 & 1U) != 0)
        {
            delete(h, 16);
        }
        return h;
    }

    /// <summary>
    /// Const variant: reads getNativeObjectAsConstGCurve after the base-type null test.
    /// </summary>
    internal static unsafe void ManagedToNativeConstCurve(CurveProxy managedObj, GCurve** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if ((GeometryObjectProxy) managedObj == null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGCurveProxyTypeConverter.h", 97, "APIGCurveProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (GCurve*) managedObj.getNativeObjectAsConstGCurve();
    }

    /// <summary>
    /// Non-const counterpart of ManagedToNativeConstCurve: it reads getNativeObjectAsGCurve and
    /// reports its own position in the exception.
    /// </summary>
    internal static unsafe void ManagedToNativeCurve(CurveProxy managedObj, GCurve** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if ((GeometryObjectProxy) managedObj == null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGCurveProxyTypeConverter.h", 116, "APIGCurveProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (GCurve*) managedObj.getNativeObjectAsGCurve();
    }

    /// <summary>
    /// A SketchPlaneProxy converts to a native SketchPlane pointer.
    /// </summary>
    internal static unsafe void ManagedToNativeSketchPlane(SketchPlaneProxy managedObj, SketchPlane** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APISketchPlaneProxyTypeConverter.h", 79, "APISketchPlaneProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (SketchPlane*) managedObj.getNativeObjectAsSketchPlane();
    }

    /// <summary>
    /// Wraps a CurveElementFilter pointer, forwarding the ownership flag.
    /// </summary>
    internal static unsafe object CurveElementFilterProxy_CurveElementFilter_Creator(CurveElementFilter* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new CurveElementFilterProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Wraps a CustomInitialColor pointer, forwarding the ownership flag.
    /// </summary>
    internal static unsafe object CustomInitialColorProxy_CustomInitialColor_Creator(CustomInitialColor* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new CustomInitialColorProxy(pNativeObj, owned);
    }

    /// <summary>
    /// A BoundingBoxXYZProxy converts to a native BoundedSpace under the shared null rules.
    /// </summary>
    internal static unsafe void ManagedToNativeBoundedSpace(BoundingBoxXYZProxy managedObj, BoundedSpace** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\UtilityAPI\\inc\\APIBoundedSpaceProxyTypeConverter.h", 75, "APIBoundedSpaceProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (BoundedSpace*) managedObj.getNativeObjectAsBoundedSpace();
    }

    /// <summary>
    /// A RenderingSettingsProxy converts to a GRenderSettings pointer.
    /// </summary>
    internal static unsafe void ManagedToNativeRenderSettings(RenderingSettingsProxy managedObj, GRenderSettings** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\GraphicsAPI\\inc\\APIGRenderSettingsProxyTypeConverter.h", 83, "APIGRenderSettingsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (GRenderSettings*) managedObj.getNativeObjectAsGRenderSettings();
    }

    /// <summary>
    /// Uses == rather than `is null`, so any equality operator defined for ViewOrientation3DProxy
    /// decides whether the proxy counts as null. The plan view range and schedule export option
    /// converters do the same.
    /// </summary>
    internal static unsafe void ManagedToNativeViewOrientation3D(ViewOrientation3DProxy managedObj, ViewOrientation3D** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIViewOrientation3DProxyTypeConverter.h", 70, "APIViewOrientation3DProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (ViewOrientation3D*) managedObj.getNativeObjectAsViewOrientation3D();
    }

    /// <summary>
    /// Wraps a DBView3d in a View3DProxy with the caller's ownership flag.
    /// </summary>
    internal static unsafe object View3DProxy_DBView3d_Creator(DBView3d* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new View3DProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Wraps a DBViewAnonDrafting in a ViewDraftingProxy with the caller's ownership flag.
    /// </summary>
    internal static unsafe object ViewDraftingProxy_DBViewAnonDrafting_Creator(DBViewAnonDrafting* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ViewDraftingProxy(pNativeObj, owned);
    }

    /// <summary>
    /// A ViewportProxy converts to a native Viewport pointer.
    /// </summary>
    internal static unsafe void ManagedToNativeViewport(ViewportProxy managedObj, Viewport** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIViewportProxyTypeConverter.h", 79, "APIViewportProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (Viewport*) managedObj.getNativeObjectAsViewport();
    }

    /// <summary>
    /// A DBViewDrafting pointer is wrapped as a ViewSheetProxy here, and the owned flag passes
    /// through.
    /// </summary>
    internal static unsafe object ViewSheetProxy_DBViewDrafting_Creator(DBViewDrafting* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ViewSheetProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Null test through ==, as in ManagedToNativeViewOrientation3D, then the PlanViewRange
    /// accessor.
    /// </summary>
    internal static unsafe void ManagedToNativePlanViewRange(PlanViewRangeProxy managedObj, PlanViewRange** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIPlanViewRangeProxyTypeConverter.h", 70, "APIPlanViewRangeProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (PlanViewRange*) managedObj.getNativeObjectAsPlanViewRange();
    }

    /// <summary>
    /// Wraps a DBViewPlan in a ViewPlanProxy with the given ownership.
    /// </summary>
    internal static unsafe object ViewPlanProxy_DBViewPlan_Creator(DBViewPlan* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ViewPlanProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Wraps a DBViewRendering in an ImageViewProxy with the given ownership.
    /// </summary>
    internal static unsafe object ImageViewProxy_DBViewRendering_Creator(DBViewRendering* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ImageViewProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Hands mkv the destination, a byte size, the source and the same size again, where the size
    /// is count four-byte units. For example, count 5 gives 20 bytes. The multiplication is
    /// unchecked, so a count of 2^62 or more wraps to a smaller size.
    /// </summary>
    internal static unsafe void CopyUIntBlock(void* toObj, void* fromObj, ulong count)
    {
        ulong size = count * 4;
        mkv(toObj, size, fromObj, size);
    }

    /// <summary>
    /// Empty body; both the size and the pointer are ignored.
    /// </summary>
    internal static unsafe void NoOpSizedRelease(ulong A_0, void* A_1)
    {
    }

    /// <summary>
    /// A null schema yields a null proxy instead of a wrapper around a null pointer.
    /// </summary>
    internal static unsafe void NativeScheduleSchemaToManaged(ScheduleSchema* nativeObj, ref ScheduleDefinitionProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            // owned is false, so the proxy is told that it does not own the native schema.
            managedObj = new ScheduleDefinitionProxy(nativeObj, false);
        }
    }

    /// <summary>
    /// Null test through ==, then the ViewScheduleExportOptions accessor; a rejected null reports
    /// this converter's own position.
    /// </summary>
    internal static unsafe void ManagedToNativeViewScheduleExportOptions(ViewScheduleExportOptionsProxy managedObj, ViewScheduleExportOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIViewScheduleExportOptionsProxyTypeConverter.h", 70, "APIViewScheduleExportOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (ViewScheduleExportOptions*) managedObj.getNativeObjectAsViewScheduleExportOptions();
    }

    /// <summary>
    /// Wraps a DBViewSchedule in a ViewScheduleProxy, forwarding owned.
    /// </summary>
    internal static unsafe object ViewScheduleProxy_DBViewSchedule_Creator(DBViewSchedule* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ViewScheduleProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Wraps a DBViewSection in a ViewSectionProxy, forwarding owned.
    /// </summary>
    internal static unsafe object ViewSectionProxy_DBViewSection_Creator(DBViewSection* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ViewSectionProxy(pNativeObj, owned);
    }

    /// <summary>
    /// A LeaderProxy converts to a native Leader pointer under the shared null rules.
    /// </summary>
    internal static unsafe void ManagedToNativeLeader(LeaderProxy managedObj, Leader** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APILeaderProxyTypeConverter.h", 79, "APILeaderProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (Leader*) managedObj.getNativeObjectAsLeader();
    }

    /// <summary>
    /// Wraps a DatumPlane pointer, forwarding the ownership flag.
    /// </summary>
    internal static unsafe object DatumPlaneProxy_DatumPlane_Creator(DatumPlane* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new DatumPlaneProxy(pNativeObj, owned);
    }

    /// <summary>
    /// A FormatOptionsProxy converts to a native FormatOptions pointer, and a rejected null reports
    /// this converter's own position.
    /// </summary>
    internal static unsafe void ManagedToNativeFormatOptions(FormatOptionsProxy managedObj, FormatOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam is null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NULL)
            {
                *nativeObj = null;
                return;
            }
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\UtilityAPI\\inc\\APIFormatOptionsProxyTypeConverter.h", 70, "APIFormatOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = (FormatOptions*) managedObj.getNativeObjectAsFormatOptions();
    }
}
