/*
 * Converts between Revit proxy objects and the native objects they wrap, in both directions. Each
 * to-native converter writes the proxy's native pointer into the caller's slot. For a null proxy
 * it asks ShouldWriteNull whether to write null, leave the slot alone or throw. Each from-native
 * converter wraps a pointer. Converters named From wrap a borrowed pointer with owned set to
 * false, while those named Take first move the pointer out of a holder with DetachHandle. Creator
 * methods return an untyped proxy built around a pointer, using the ownership flag the caller
 * passes in.
 */
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Electrical;
using Autodesk.Revit.Proxy.DB.ExtensibleStorage;
using Autodesk.Revit.Proxy.DB.Fabrication;
using Autodesk.Revit.Proxy.DB.Mechanical;
using Autodesk.Revit.Proxy.Exceptions;

internal static partial class Module1
{
    // Decides what a managed-to-native conversion does with a null proxy:
    // true means write a null pointer, false means leave the target untouched.
    private static bool ShouldWriteNull(ManagedProxyToNativeParameter convParam, string header, int line, string function)
    {
        // Without a parameter object there is no option to check, so the call does nothing and the
        // caller's slot keeps whatever it held before.
        if (convParam is null)
            return false;
        // AllowNull is the only option that lets a null proxy through, and then the target becomes
        // a null pointer.
        if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
            return true;
        // Any other option rejects the null. For example, a converter whose argument is not marked
        // AllowNull reaches this throw, and the exception carries the header, line and function
        // identifier of that converter together with the argument name.
        throw new ArgumentNullExceptionProxy(new FunctionIdProxy(header, line, function), convParam.ArgName, convParam.ToString());
    }

    // Takes the pointer out of an owning native holder and leaves the holder empty.
    private static unsafe long DetachHandle(void* holder)
    {
        // The holder is read as if its first eight bytes were the pointer; the rest of the holder
        // is not examined.
        long handle = *(long*)holder;
        *(long*)holder = 0L;
        // Zeroing the slot first leaves the holder empty, so the returned pointer has one holder:
        // the proxy the caller builds from it.
        return handle;
    }

    /// <summary>
    /// Null handling comes before the dereference below, because calling a member on a null proxy
    /// would fail.
    /// </summary>
    internal static unsafe void ConvertConduitSizeToNative(ConduitSizeProxy managedObj, ConduitSize** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            // The header, line and function strings only feed the exception's function identifier
            // and do not change how the conversion runs.
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\BuildingSystems\BuildingSystemsDBAPI\inc\APIConduitSizeProxyTypeConverter.h", 83, "APIConduitSizeProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            // The return is needed even when nothing was written, so the null proxy never reaches
            // getNativeObjectAsConduitSize.
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsConduitSize();
    }

    /// <summary>
    /// The native pointer is wrapped with owned set to false, so the proxy borrows the set and does
    /// not take it over; a null pointer gives a null proxy.
    /// </summary>
    internal static unsafe void ConvertConduitSizesFromNative(ConduitSizeSet* nativeObj, ref ConduitSizesProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new ConduitSizesProxy(nativeObj, false);
    }

    /// <summary>
    /// Returns object so this can be used wherever a creator callback takes a native pointer and an
    /// ownership flag; the bool is marshalled as a single byte.
    /// </summary>
    internal static unsafe object ConduitSizeSettingsProxy_ConduitSizesElem_Creator(ConduitSizesElem* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ConduitSizeSettingsProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Same shape as the creator above: the caller decides through owned whether the new proxy owns
    /// the native type.
    /// </summary>
    internal static unsafe object ConduitTypeProxy_ConduitType_Creator(ConduitType* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ConduitTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Takes the pointer out of the blob instead of borrowing it, which leaves the blob empty after
    /// the call.
    /// </summary>
    internal static unsafe void TakeConfigurationReloadInfoFromNative(NativeBlob36* nativeObj, ref ConfigurationReloadInfoProxy managedObj)
    {
        long handle = DetachHandle(nativeObj);
        // An empty holder gives a null proxy; otherwise the proxy is created with owned set to
        // true, since the holder no longer refers to the object.
        managedObj = handle == 0L ? null : new ConfigurationReloadInfoProxy((ConfigurationReloadInfo*)handle, true);
    }

    /// <summary>
    /// Borrowing wrapper, so the proxy's lifetime does not control the native info object.
    /// </summary>
    internal static unsafe void ConvertConnectionValidationInfoFromNative(ConnectionValidationInfo* nativeObj, ref ConnectionValidationInfoProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new ConnectionValidationInfoProxy(nativeObj, false);
    }

    internal static unsafe void ConvertConnectionValidationWarningFromNative(ConnectionValidationWarning* nativeObj, ref ConnectionValidationWarningProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new ConnectionValidationWarningProxy(nativeObj, false);
    }

    /// <summary>
    /// The slot is cleared in the blob before the proxy is built, so the caller ends up with the
    /// only reference.
    /// </summary>
    internal static unsafe void TakeDuctFittingConnectorDataFromNative(NativeBlob54* nativeObj, ref DuctFittingAndAccessoryConnectorDataProxy managedObj)
    {
        long handle = DetachHandle(nativeObj);
        managedObj = handle == 0L ? null : new DuctFittingAndAccessoryConnectorDataProxy((DuctFittingAndAccessoryConnectorData*)handle, true);
    }

    /// <summary>
    /// Follows the to-native pattern: the proxy hands over its own entity pointer and no new native
    /// object is created.
    /// </summary>
    internal static unsafe void ConvertEntityToNative(EntityProxy managedObj, ESEntity** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\Foundation\UtilityAPI\inc\APIESEntityProxyTypeConverter.h", 70, "APIESEntityProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsESEntity();
    }

    /// <summary>
    /// A null transform is written out as a null pointer only under AllowNull.
    /// </summary>
    internal static unsafe void ConvertTransformToNative(TransformProxy managedObj, Trf** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\Foundation\UtilityAPI\inc\APITrfProxyTypeConverter.h", 70, "APITrfProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsTrf();
    }

    /// <summary>
    /// Moves the pointer out of its holder into an owning proxy; an empty holder yields null.
    /// </summary>
    internal static unsafe void TakeDuctFittingAccessoryDataFromNative(NativeBlob55* nativeObj, ref DuctFittingAndAccessoryDataProxy managedObj)
    {
        long handle = DetachHandle(nativeObj);
        managedObj = handle == 0L ? null : new DuctFittingAndAccessoryDataProxy((DuctFittingAndAccessoryData*)handle, true);
    }

    /// <summary>
    /// A null item pointer gives a null proxy instead of a proxy around nothing.
    /// </summary>
    internal static unsafe void ConvertPressureDropItemFromNative(DuctFittingAndAccessoryPressureDropItem* nativeObj, ref DuctFittingAndAccessoryPressureDropItemProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new DuctFittingAndAccessoryPressureDropItemProxy(nativeObj, false);
    }

    internal static unsafe void ConvertPressureDropDataFromNative(DuctFittingAndAccessoryPressureDropData* nativeObj, ref DuctFittingAndAccessoryPressureDropDataProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new DuctFittingAndAccessoryPressureDropDataProxy(nativeObj, false);
    }

    /// <summary>
    /// Reverse of the borrowing converter above for the same data type.
    /// </summary>
    internal static unsafe void ConvertPressureDropDataToNative(DuctFittingAndAccessoryPressureDropDataProxy managedObj, DuctFittingAndAccessoryPressureDropData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\BuildingSystems\BuildingSystemsDBAPI\inc\APIDuctFittingAndAccessoryPressureDropDataProxyTypeConverter.h", 75, "APIDuctFittingAndAccessoryPressureDropDataProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsDuctFittingAndAccessoryPressureDropData();
    }

    internal static unsafe void ConvertDuctPressureDropDataFromNative(DuctPressureDropData* nativeObj, ref DuctPressureDropDataProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new DuctPressureDropDataProxy(nativeObj, false);
    }

    internal static unsafe void ConvertDuctPressureDropDataToNative(DuctPressureDropDataProxy managedObj, DuctPressureDropData** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\BuildingSystems\BuildingSystemsDBAPI\inc\APIDuctPressureDropDataProxyTypeConverter.h", 75, "APIDuctPressureDropDataProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsDuctPressureDropData();
    }

    /// <summary>
    /// All work is handed to mtz, called with the same arguments; this method adds no null check of
    /// its own.
    /// </summary>
    internal static unsafe void ConvertDemandFactorValueFromNative(ElectricalDemandFactorValue* nativeObj, ref ElectricalDemandFactorValueProxy managedObj)
    {
        mtz(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Unlike the from-native direction just above, the null rule is handled here directly.
    /// </summary>
    internal static unsafe void ConvertDemandFactorValueToNative(ElectricalDemandFactorValueProxy managedObj, ElectricalDemandFactorValue** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\BuildingSystems\BuildingSystemsDBAPI\inc\APIElectricalDemandFactorValueProxyTypeConverter.h", 83, "APIElectricalDemandFactorValueProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsElectricalDemandFactorValue();
    }

    /// <summary>
    /// Ownership is not decided here; it comes from the caller's flag.
    /// </summary>
    internal static unsafe object ElectricalDemandFactorDefinitionProxy_ElectricalDemandFactorDefinition_Creator(ElectricalDemandFactorDefinition* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ElectricalDemandFactorDefinitionProxy(pNativeObj, owned);
    }

    internal static unsafe object ElectricalLoadClassificationProxy_ElectricalLoadClassification_Creator(ElectricalLoadClassification* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ElectricalLoadClassificationProxy(pNativeObj, owned);
    }

    internal static unsafe object ElectricalSettingProxy_ElectricalSetting_Creator(ElectricalSetting* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new ElectricalSettingProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The detached pointer is wrapped with the constructor that takes only the pointer, so no
    /// ownership flag is passed, unlike the other Take converters.
    /// </summary>
    internal static unsafe void TakeFabricationAncillaryUsageFromNative(NativeBlob72* nativeObj, ref FabricationAncillaryUsageProxy managedObj)
    {
        long handle = DetachHandle(nativeObj);
        managedObj = handle == 0L ? null : new FabricationAncillaryUsageProxy((FabricationAncillaryUsage*)handle);
    }

    /// <summary>
    /// The proxy gives out its own native configuration info; a null proxy follows the shared null
    /// rule.
    /// </summary>
    internal static unsafe void ConvertFabricationConfigurationInfoToNative(FabricationConfigurationInfoProxy managedObj, FabricationConfigurationInfo** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\BuildingSystems\BuildingSystemsDBAPI\inc\APIFabricationConfigurationInfoProxyTypeConverter.h", 79, "APIFabricationConfigurationInfoProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsFabricationConfigurationInfo();
    }

    internal static unsafe object FabricationConfigurationInfoProxy_FabricationConfigurationInfo_Creator(FabricationConfigurationInfo* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new FabricationConfigurationInfoProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The managed side is a DocumentProxy but the native target is a controlled const document
    /// access, which the proxy provides itself through getNativeObjectAsControlledConstDocAccess.
    /// </summary>
    internal static unsafe void ConvertDocumentToControlledAccess(DocumentProxy managedObj, ControlledConstDocAccess** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\Revit\RevitDBAPI\inc\APIControlledConstDocAccessProxyTypeConverter.h", 40, "APIControlledConstDocAccessProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsControlledConstDocAccess();
    }

    /// <summary>
    /// Take form for item files; the borrowing form follows, so the same proxy type can either own
    /// or borrow a native item file.
    /// </summary>
    internal static unsafe void TakeFabricationItemFileFromNative(NativeBlob77* nativeObj, ref FabricationItemFileProxy managedObj)
    {
        long handle = DetachHandle(nativeObj);
        managedObj = handle == 0L ? null : new FabricationItemFileProxy((FabricationItemFile*)handle, true);
    }

    /// <summary>
    /// Borrowing form: the proxy is created with owned set to false and the native pointer stays
    /// with its current holder.
    /// </summary>
    internal static unsafe void ConvertFabricationItemFileFromNative(FabricationItemFile* nativeObj, ref FabricationItemFileProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new FabricationItemFileProxy(nativeObj, false);
    }

    /// <summary>
    /// Writes the item file pointer held by the proxy; the proxy keeps its own reference.
    /// </summary>
    internal static unsafe void ConvertFabricationItemFileToNative(FabricationItemFileProxy managedObj, FabricationItemFile** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\BuildingSystems\BuildingSystemsDBAPI\inc\APIFabricationItemFileProxyTypeConverter.h", 75, "APIFabricationItemFileProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsFabricationItemFile();
    }

    /// <summary>
    /// Owning conversion for folders, paired with the borrowing one below.
    /// </summary>
    internal static unsafe void TakeFabricationItemFolderFromNative(NativeBlob78* nativeObj, ref FabricationItemFolderProxy managedObj)
    {
        long handle = DetachHandle(nativeObj);
        managedObj = handle == 0L ? null : new FabricationItemFolderProxy((FabricationItemFolder*)handle, true);
    }

    /// <summary>
    /// Null in gives null out; otherwise a non-owning folder proxy.
    /// </summary>
    internal static unsafe void ConvertFabricationItemFolderFromNative(FabricationItemFolder* nativeObj, ref FabricationItemFolderProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new FabricationItemFolderProxy(nativeObj, false);
    }

    /// <summary>
    /// A null part is checked before the proxy is used, as in every to-native converter here.
    /// </summary>
    internal static unsafe void ConvertFabricationPartToNative(FabricationPartProxy managedObj, FabricationPart** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\BuildingSystems\BuildingSystemsDBAPI\inc\APIFabricationPartProxyTypeConverter.h", 79, "APIFabricationPartProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsFabricationPart();
    }

    /// <summary>
    /// Moves the service pointer out of the blob, which becomes empty after the call.
    /// </summary>
    internal static unsafe void TakeFabricationServiceFromNative(NativeBlob87* nativeObj, ref FabricationServiceProxy managedObj)
    {
        long handle = DetachHandle(nativeObj);
        managedObj = handle == 0L ? null : new FabricationServiceProxy((FabricationService*)handle, true);
    }

    /// <summary>
    /// Null handling uses the function identifier for the service converter.
    /// </summary>
    internal static unsafe void ConvertFabricationServiceToNative(FabricationServiceProxy managedObj, FabricationService** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\BuildingSystems\BuildingSystemsDBAPI\inc\APIFabricationServiceProxyTypeConverter.h", 75, "APIFabricationServiceProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsFabricationService();
    }

    /// <summary>
    /// Non-owning wrapper around the swap-out info.
    /// </summary>
    internal static unsafe void ConvertReloadSwapOutInfoFromNative(ReloadSwapOutInfo* nativeObj, ref ReloadSwapOutInfoProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new ReloadSwapOutInfoProxy(nativeObj, false);
    }

    /// <summary>
    /// Clears the first eight bytes of the holder and returns the same pointer, so the call can be
    /// used inside an expression that needs the holder.
    /// </summary>
    internal static unsafe HandleHolder* ClearHandleHolder(HandleHolder* h)
    {
        *(long*)h = 0L;
        return h;
    }

    /// <summary>
    /// Creator for configurations; the caller's owned flag is passed through unchanged.
    /// </summary>
    internal static unsafe object FabricationConfigurationProxy_FabricationConfiguration_Creator(FabricationConfiguration* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new FabricationConfigurationProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The managed dimension definition proxy maps to the native dimension type.
    /// </summary>
    internal static unsafe void ConvertFabricationDimToNative(FabricationDimensionDefinitionProxy managedObj, FabricationDim** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\BuildingSystems\BuildingSystemsDBAPI\inc\APIFabricationDimProxyTypeConverter.h", 79, "APIFabricationDimProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsFabricationDim();
    }

    /// <summary>
    /// Creator for the same pairing as the converter above, going the other way.
    /// </summary>
    internal static unsafe object FabricationDimensionDefinitionProxy_FabricationDim_Creator(FabricationDim* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new FabricationDimensionDefinitionProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The proxy hands over its own connector pointer, so no copy is made here.
    /// </summary>
    internal static unsafe void ConvertConnectorToNative(ConnectorProxy managedObj, Connector** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\Revit\RevitDBAPI\inc\APIConnectorProxyTypeConverter.h", 79, "APIConnectorProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsConnector();
    }

    /// <summary>
    /// Creator for hosted info, with ownership chosen by the caller.
    /// </summary>
    internal static unsafe object FabricationHostedInfoProxy_FabricationHostedInfo_Creator(FabricationHostedInfo* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new FabricationHostedInfoProxy(pNativeObj, owned);
    }

    /// <summary>
    /// All work is handed to mxa, called with the same arguments.
    /// </summary>
    internal static unsafe void ConvertPartSizeMapFromNative(FabricationPartSizeMap* nativeObj, ref FabricationPartSizeMapProxy managedObj)
    {
        mxa(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Null handling for the size map mirrors the other to-native converters.
    /// </summary>
    internal static unsafe void ConvertPartSizeMapToNative(FabricationPartSizeMapProxy managedObj, FabricationPartSizeMap** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (ShouldWriteNull(convParam, @"D:\Ship\2019_px64\Source\Revit\RevitDBAPI\inc\APIFabricationPartSizeMapProxyTypeConverter.h", 83, "APIFabricationPartSizeMapProxyTypeConverter::ManagedToNative"))
                *nativeObj = null;
            return;
        }
        *nativeObj = managedObj.getNativeObjectAsFabricationPartSizeMap();
    }

    /// <summary>
    /// Reads the first eight bytes of the wrapper as an unsigned 64-bit value, without checking for
    /// a null wrapper.
    /// </summary>
    internal static unsafe ulong GetUInt64WrapperValue(UInt64Wrapper* h)
    {
        return *(ulong*)h;
    }

    internal static unsafe void TakeFabricationPartRouteEndFromNative(NativeBlob81* nativeObj, ref FabricationPartRouteEndProxy managedObj)
    {
        long handle = DetachHandle(nativeObj);
        // As with the ancillary usage converter, the route end proxy is created with no ownership
        // flag, and an empty holder gives null.
        managedObj = handle == 0L ? null : new FabricationPartRouteEndProxy((FabricationPartRouteEnd*)handle);
    }
}
