/*
 * Converts objects between managed proxies and native pointers in both directions, for
 * fabrication, piping, duct, MEP analysis, electrical panel schedule, view and element types. The
 * ToNative converters write the native pointer a proxy exposes into a caller's slot, and a
 * conversion parameter decides what a null proxy does. The NativeTo converters come in two kinds.
 * One wraps a raw pointer without taking it over. The other lifts a pointer out of a holder block,
 * zeroes that slot and wraps it with the owned flag set to true. Creator functions wrap a typed
 * native pointer in its proxy, Release functions run a per-type helper and then may dispose of the
 * storage depending on flag bits, and the bridge functions trigger a creator's static create call.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Fabrication;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.DB.Mechanical;
using Autodesk.Revit.Proxy.DB.Plumbing;
using Autodesk.Revit.Proxy.DB.Electrical;

internal unsafe partial class Module1
{
	/// <summary>
	/// Writes the native pointer held by the proxy into *nativeObj. A null proxy has three
	/// outcomes: with no conversion parameter the slot is left untouched, with Option giveNull it
	/// is set to zero, and with any other option an exception is thrown.
	/// </summary>
	internal static unsafe void ConvertFabricationPartRouteEndToNative(Autodesk.Revit.Proxy.DB.Fabrication.FabricationPartRouteEndProxy managedObj, FabricationPartRouteEnd **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			// With no parameter there is no rule to apply, so the slot keeps whatever the caller
			// stored there; a caller that needs a zero must clear it beforehand.
			if (convParam == null)
			{
				return;
			}

			// giveNull is the only option that accepts a null proxy without an exception, and it
			// writes an explicit zero pointer.
			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			// The FunctionIdProxy carries the converter's header, a line number and its qualified
			// name, and convParam.ArgName together with the parameter's text identifies which
			// argument was null.
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\BuildingSystems\\BuildingSystemsDBAPI\\inc\\APIFabricationPartRouteEndProxyTypeConverter.h", 83, "APIFabricationPartRouteEndProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsFabricationPartRouteEnd();
	}

	/// <summary>
	/// Follows the same branches as the route end converter: a non-null proxy always overwrites the
	/// slot, and a null proxy leaves it, zeroes it or throws depending on convParam.
	/// </summary>
	internal static unsafe void ConvertFabricationSaveJobOptionsToNative(Autodesk.Revit.Proxy.DB.Fabrication.FabricationSaveJobOptionsProxy managedObj, FabricationSaveJobOptions **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\BuildingSystems\\BuildingSystemsDBAPI\\inc\\APIFabricationSaveJobOptionsProxyTypeConverter.h", 83, "APIFabricationSaveJobOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsFabricationSaveJobOptions();
	}

	/// <summary>
	/// Reads the pointer stored in the first pointer-sized slot of the holder block. A non-zero
	/// value is cast to FabricationServiceButton, the slot is zeroed, and the proxy is built with
	/// true as its second argument. A zero slot yields a null proxy, and the block is left as it
	/// was.
	/// </summary>
	internal static unsafe void ConvertNativeToFabricationServiceButton(NativeBlob88 *nativeObj, ref FabricationServiceButtonProxy managedObj)
	{
		IntPtr h = *((IntPtr *)nativeObj);
		if (h != IntPtr.Zero)
		{
			FabricationServiceButton *n = (FabricationServiceButton *) h;
			*((IntPtr *)nativeObj) = new IntPtr();
			managedObj = new FabricationServiceButtonProxy(n, true);
			return;
		}
		
		// managedObj is assigned on every path, so a value passed in by ref never survives
		// unchanged.
		managedObj = null;
	}

	/// <summary>
	/// The null-proxy handling matches the other ToNative converters. Only the native type and the
	/// getter used for a non-null proxy differ.
	/// </summary>
	internal static unsafe void ConvertFabricationServiceButtonToNative(Autodesk.Revit.Proxy.DB.FabricationServiceButtonProxy managedObj, FabricationServiceButton **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\BuildingSystems\\BuildingSystemsDBAPI\\inc\\APIFabricationServiceButtonProxyTypeConverter.h", 75, "APIFabricationServiceButtonProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsFabricationServiceButton();
	}

	/// <summary>
	/// Uses the same hand-off as the service button. For a slot holding a pointer p other than
	/// zero, the slot becomes zero and the proxy wraps p with true. For a zero slot, managedObj
	/// becomes null.
	/// </summary>
	internal static unsafe void ConvertNativeToFabricationVersionInfo(NativeBlob89 *nativeObj, ref FabricationVersionInfoProxy managedObj)
	{
		IntPtr h = *((IntPtr *)nativeObj);
		if (h != IntPtr.Zero)
		{
			FabricationVersionInfo *n = (FabricationVersionInfo *) h;
			*((IntPtr *)nativeObj) = new IntPtr();
			managedObj = new FabricationVersionInfoProxy(n, true);
			return;
		}
		
		managedObj = null;
	}

	/// <summary>
	/// Wraps a native FabricationPart in its proxy and passes owned straight through. The U1
	/// marshalling attribute makes owned a one-byte value at the native boundary.
	/// </summary>
	internal static unsafe Object FabricationPartProxy_FabricationPart_Creator(FabricationPart *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new Autodesk.Revit.Proxy.DB.FabricationPartProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Element version of the ToNative converter. The explicit IntPtr cast on the last line turns
	/// the value from getNativeObjectAsElement into the IntPtr written to the slot.
	/// </summary>
	internal static unsafe void ConvertElementToNative(Autodesk.Revit.Proxy.DB.ElementProxy managedObj, Element **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIElementProxyTypeConverter.h", 79, "APIElementProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = (IntPtr) managedObj.getNativeObjectAsElement();
	}

	/// <summary>
	/// Calls ryz on the object first. If bit 0 of A_0 is set, it then passes the address to delete.
	/// For example, A_0 = 0 only calls ryz, while A_0 = 1 also calls delete.
	/// </summary>
	internal static unsafe void* ReleaseFabricationPartRouteEnd(FabricationPartRouteEnd *h, uint A_0)
	{
		ryz(h);
		if ((A_0 & 1) != 0)
		{
			delete(((void *) h), 64);
		}
		
		// h is returned on both paths. When bit 0 was set, the address has already gone to delete
		// and must not be dereferenced.
		return ((void *) h);
	}

	/// <summary>
	/// Converts a part type proxy to its native pointer. A null proxy leaves the slot, zeroes it or
	/// throws, the same as the other ToNative converters.
	/// </summary>
	internal static unsafe void ConvertFabricationPartTypeToNative(Autodesk.Revit.Proxy.DB.FabricationPartTypeProxy managedObj, FabricationPartType **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\BuildingSystems\\BuildingSystemsDBAPI\\inc\\APIFabricationPartTypeProxyTypeConverter.h", 79, "APIFabricationPartTypeProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsFabricationPartType();
	}

	/// <summary>
	/// Creator for part types. It forwards the pointer and the owned flag to the proxy constructor
	/// unchanged.
	/// </summary>
	internal static unsafe Object FabricationPartTypeProxy_FabricationPartType_Creator(FabricationPartType *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new Autodesk.Revit.Proxy.DB.FabricationPartTypeProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Two flag bits choose the disposal. If bit 0 is clear, the storage is kept. If bit 0 is set
	/// and bit 2 is clear, the storage goes to ryy. If both bits are set, it goes to delete. For
	/// example, A_0 = 1 reaches ryy, A_0 = 5 reaches delete, and A_0 = 4 calls only rza because bit
	/// 0 is clear.
	/// </summary>
	internal static unsafe void* ReleaseFabricationRodInfo(FabricationRodInfo *h, uint A_0)
	{
		// rza runs before either disposal branch, so it always gets the object while its storage
		// has not yet been handed to ryy or delete.
		rza(h);
		if ((A_0 & 1) != 0)
		{
			if ((A_0 & 4) == 0)
			{
				ryy((void *) h);
			}
			else
			{
				delete(((void *) h), 56);
			}
		}
		
		return ((void *) h);
	}

	/// <summary>
	/// Creator for rod info. Any disposal through ReleaseFabricationRodInfo depends on the flag
	/// bits, not on this call.
	/// </summary>
	internal static unsafe Object FabricationRodInfoProxy_FabricationRodInfo_Creator(FabricationRodInfo *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new Autodesk.Revit.Proxy.DB.FabricationRodInfoProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Schema converter from the extensible storage namespace. Its null handling matches the
	/// fabrication converters.
	/// </summary>
	internal static unsafe void ConvertESSchemaToNative(Autodesk.Revit.Proxy.DB.ExtensibleStorage.SchemaProxy managedObj, ESSchema **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Foundation\\UtilityAPI\\inc\\APIESSchemaProxyTypeConverter.h", 75, "APIESSchemaProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsESSchema();
	}

	/// <summary>
	/// Calls the static create of the duct fitting and accessory pressure drop creator. The Init
	/// counterpart below makes the same call.
	/// </summary>
	internal static void CreateDuctFittingAndAccessoryPressureDropBridge()
	{
		unsafe { Autodesk.Revit.Proxy.DB.Mechanical.IDuctFittingAndAccessoryPressureDropServerBridgeCreator.create(); }
	}

	/// <summary>
	/// Makes the same create call as CreateDuctFittingAndAccessoryPressureDropBridge and returns h
	/// unchanged; h is neither read nor written.
	/// </summary>
	internal static unsafe ServerBridges.IDuctFittingAndAccessoryPressureDropServerBridgeCreatorConstructor *InitDuctFittingAndAccessoryPressureDropConstructor(ServerBridges.IDuctFittingAndAccessoryPressureDropServerBridgeCreatorConstructor *h)
	{
		unsafe { Autodesk.Revit.Proxy.DB.Mechanical.IDuctFittingAndAccessoryPressureDropServerBridgeCreator.create(); }
		return h;
	}

	/// <summary>
	/// Triggers the duct pressure drop creator's static create; InitDuctPressureDropConstructor
	/// makes the same call.
	/// </summary>
	internal static void CreateDuctPressureDropBridge()
	{
		unsafe { Autodesk.Revit.Proxy.DB.Mechanical.IDuctPressureDropServerBridgeCreator.create(); }
	}

	/// <summary>
	/// Performs the duct pressure drop create call and then gives back the constructor pointer
	/// exactly as it was received.
	/// </summary>
	internal static unsafe ServerBridges.IDuctPressureDropServerBridgeCreatorConstructor *InitDuctPressureDropConstructor(ServerBridges.IDuctPressureDropServerBridgeCreatorConstructor *h)
	{
		unsafe { Autodesk.Revit.Proxy.DB.Mechanical.IDuctPressureDropServerBridgeCreator.create(); }
		return h;
	}

	/// <summary>
	/// Wraps a non-null native pointer with false as the proxy's second argument. Unlike the
	/// holder-block converters, nothing on the native side is cleared, so the pointer stays where
	/// it was.
	/// </summary>
	internal static unsafe void ConvertNativeToPipeFittingAndAccessoryPressureDropData(PipeFittingAndAccessoryPressureDropData *nativeObj, ref Autodesk.Revit.Proxy.DB.Plumbing.PipeFittingAndAccessoryPressureDropDataProxy managedObj)
	{
		if (nativeObj != null)
		{
			managedObj = new PipeFittingAndAccessoryPressureDropDataProxy(nativeObj, false);
			return;
		}
		// A null native pointer maps to a null proxy, and no exception is raised.
		managedObj = null;
	}

	/// <summary>
	/// Converts pressure drop data to its native pointer. A null proxy with no parameter writes
	/// nothing to the slot.
	/// </summary>
	internal static unsafe void ConvertPipeFittingAndAccessoryPressureDropDataToNative(Autodesk.Revit.Proxy.DB.Plumbing.PipeFittingAndAccessoryPressureDropDataProxy managedObj, PipeFittingAndAccessoryPressureDropData **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\BuildingSystems\\BuildingSystemsDBAPI\\inc\\APIPipeFittingAndAccessoryPressureDropDataProxyTypeConverter.h", 75, "APIPipeFittingAndAccessoryPressureDropDataProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsPipeFittingAndAccessoryPressureDropData();
	}

	/// <summary>
	/// Triggers the pipe fitting and accessory pressure drop creator; the Init version below
	/// repeats this call.
	/// </summary>
	internal static void CreatePipeFittingAndAccessoryPressureDropBridge()
	{
		unsafe { Autodesk.Revit.Proxy.DB.Plumbing.IPipeFittingAndAccessoryPressureDropServerBridgeCreator.create(); }
	}

	/// <summary>
	/// Same create call as the bridge function above, and h is returned untouched.
	/// </summary>
	internal static unsafe ServerBridges.IPipeFittingAndAccessoryPressureDropServerBridgeCreatorConstructor *InitPipeFittingAndAccessoryPressureDropConstructor(ServerBridges.IPipeFittingAndAccessoryPressureDropServerBridgeCreatorConstructor *h)
	{
		unsafe { Autodesk.Revit.Proxy.DB.Plumbing.IPipeFittingAndAccessoryPressureDropServerBridgeCreator.create(); }
		return h;
	}

	/// <summary>
	/// Non-owning wrap for plumbing fixture flow data. A null pointer gives a null proxy, and any
	/// other pointer is wrapped with false.
	/// </summary>
	internal static unsafe void ConvertNativeToPipePlumbingFixtureFlowData(PipePlumbingFixtureFlowData *nativeObj, ref Autodesk.Revit.Proxy.DB.Plumbing.PipePlumbingFixtureFlowDataProxy managedObj)
	{
		if (nativeObj != null)
		{
			managedObj = new PipePlumbingFixtureFlowDataProxy(nativeObj, false);
			return;
		}
		managedObj = null;
	}

	/// <summary>
	/// Fixture flow data to native pointer, using the shared three-way handling of a null proxy.
	/// </summary>
	internal static unsafe void ConvertPipePlumbingFixtureFlowDataToNative(Autodesk.Revit.Proxy.DB.Plumbing.PipePlumbingFixtureFlowDataProxy managedObj, PipePlumbingFixtureFlowData **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\BuildingSystems\\BuildingSystemsDBAPI\\inc\\APIPipePlumbingFixtureFlowDataProxyTypeConverter.h", 75, "APIPipePlumbingFixtureFlowDataProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsPipePlumbingFixtureFlowData();
	}

	/// <summary>
	/// Triggers the plumbing fixture flow creator's create.
	/// </summary>
	internal static void CreatePipePlumbingFixtureFlowBridge()
	{
		unsafe { Autodesk.Revit.Proxy.DB.Plumbing.IPipePlumbingFixtureFlowServerBridgeCreator.create(); }
	}

	/// <summary>
	/// Repeats the fixture flow create call and returns h unchanged.
	/// </summary>
	internal static unsafe ServerBridges.IPipePlumbingFixtureFlowServerBridgeCreatorConstructor *InitPipePlumbingFixtureFlowConstructor(ServerBridges.IPipePlumbingFixtureFlowServerBridgeCreatorConstructor *h)
	{
		unsafe { Autodesk.Revit.Proxy.DB.Plumbing.IPipePlumbingFixtureFlowServerBridgeCreator.create(); }
		return h;
	}

	/// <summary>
	/// Non-owning wrap for pipe pressure drop data. The native object is not modified or cleared.
	/// </summary>
	internal static unsafe void ConvertNativeToPipePressureDropData(PipePressureDropData *nativeObj, ref Autodesk.Revit.Proxy.DB.Plumbing.PipePressureDropDataProxy managedObj)
	{
		if (nativeObj != null)
		{
			managedObj = new PipePressureDropDataProxy(nativeObj, false);
			return;
		}
		managedObj = null;
	}

	/// <summary>
	/// Pipe pressure drop data to native pointer. With giveNull, a null proxy becomes an explicit
	/// zero.
	/// </summary>
	internal static unsafe void ConvertPipePressureDropDataToNative(Autodesk.Revit.Proxy.DB.Plumbing.PipePressureDropDataProxy managedObj, PipePressureDropData **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\BuildingSystems\\BuildingSystemsDBAPI\\inc\\APIPipePressureDropDataProxyTypeConverter.h", 75, "APIPipePressureDropDataProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsPipePressureDropData();
	}

	/// <summary>
	/// Triggers the pipe pressure drop creator's create.
	/// </summary>
	internal static void CreatePipePressureDropBridge()
	{
		unsafe { Autodesk.Revit.Proxy.DB.Plumbing.IPipePressureDropServerBridgeCreator.create(); }
	}

	/// <summary>
	/// Same create call as CreatePipePressureDropBridge, returning the constructor pointer as
	/// given.
	/// </summary>
	internal static unsafe ServerBridges.IPipePressureDropServerBridgeCreatorConstructor *InitPipePressureDropConstructor(ServerBridges.IPipePressureDropServerBridgeCreatorConstructor *h)
	{
		unsafe { Autodesk.Revit.Proxy.DB.Plumbing.IPipePressureDropServerBridgeCreator.create(); }
		return h;
	}

	/// <summary>
	/// The proxy class name differs from the native type it wraps: an
	/// MEPAnalyticalConnectionElement becomes an MEPAnalyticalConnectionProxy.
	/// </summary>
	internal static unsafe Object MEPAnalyticalConnectionProxy_MEPAnalyticalConnectionElement_Creator(MEPAnalyticalConnectionElement *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new MEPAnalyticalConnectionProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Type-level counterpart of the creator above, wrapping MEPAnalyticalConnectionElementType in
	/// MEPAnalyticalConnectionTypeProxy.
	/// </summary>
	internal static unsafe Object MEPAnalyticalConnectionTypeProxy_MEPAnalyticalConnectionElementType_Creator(MEPAnalyticalConnectionElementType *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new MEPAnalyticalConnectionTypeProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Passes the wrapper's address to tuj typed as a Plane pointer, so the wrapper's storage must
	/// be usable as a Plane from its first byte.
	/// </summary>
	internal static unsafe void FinalizePlaneWrapper(HandlePositions.PlaneWrapper *h)
	{
		tuj((Plane *) h);
	}

	/// <summary>
	/// Family instance to native pointer. The thrown exception names the family converter header.
	/// </summary>
	internal static unsafe void ConvertFamilyInstanceToNative(Autodesk.Revit.Proxy.DB.FamilyInstanceProxy managedObj, FamilyInstance **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Family\\FamilyDBAPI\\inc\\APIFamilyInstanceProxyTypeConverter.h", 79, "APIFamilyInstanceProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsFamilyInstance();
	}

	/// <summary>
	/// Same holder-block hand-off as the fabrication converters, except that the proxy constructor
	/// here takes only the pointer and no second argument.
	/// </summary>
	internal static unsafe void ConvertNativeToMEPCalculationServerInfo(NativeBlock012 *nativeObj, ref Autodesk.Revit.Proxy.DB.MEPCalculationServerInfoProxy managedObj)
	{
		IntPtr h = *((IntPtr *)nativeObj);
		if (h != IntPtr.Zero)
		{
			MEPCalculationServerInfo *n = (MEPCalculationServerInfo *) h;
			*((IntPtr *)nativeObj) = new IntPtr();
			managedObj = new MEPCalculationServerInfoProxy(n);
			return;
		}
		
		managedObj = null;
	}

	/// <summary>
	/// Calculation server info to native pointer, with the shared null handling.
	/// </summary>
	internal static unsafe void ConvertMEPCalculationServerInfoToNative(Autodesk.Revit.Proxy.DB.MEPCalculationServerInfoProxy managedObj, MEPCalculationServerInfo **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\BuildingSystems\\BuildingSystemsDBAPI\\inc\\APIMEPCalculationServerInfoProxyTypeConverter.h", 83, "APIMEPCalculationServerInfoProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsMEPCalculationServerInfo();
	}

	/// <summary>
	/// Same two-bit scheme as ReleaseFabricationRodInfo. sye runs first; then bit 0 set with bit 2
	/// clear calls rzc, and bits 0 and 2 both set call delete. For example, A_0 = 1 reaches rzc and
	/// A_0 = 5 reaches delete.
	/// </summary>
	internal static unsafe void* ReleaseMEPCalculationServerInfo(MEPCalculationServerInfo *h, uint A_0)
	{
		sye(h);
		if ((A_0 & 1) != 0)
		{
			if ((A_0 & 4) == 0)
			{
				rzc((void *) h);
			}
			else
			{
				delete(((void *) h), 32);
			}
		}
		
		return ((void *) h);
	}

	/// <summary>
	/// Creator for mechanical equipment sets, forwarding owned.
	/// </summary>
	internal static unsafe Object MechanicalEquipmentSetProxy_MechanicalEquipmentSet_Creator(MechanicalEquipmentSet *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new MechanicalEquipmentSetProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Creator for the matching set type.
	/// </summary>
	internal static unsafe Object MechanicalEquipmentSetTypeProxy_MechanicalEquipmentSetType_Creator(MechanicalEquipmentSetType *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new MechanicalEquipmentSetTypeProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Panel schedule data to native pointer. An option other than giveNull with a null proxy
	/// throws.
	/// </summary>
	internal static unsafe void ConvertPanelScheduleDataToNative(Autodesk.Revit.Proxy.DB.Electrical.PanelScheduleDataProxy managedObj, PanelScheduleData **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\BuildingSystems\\BuildingSystemsDBAPI\\inc\\APIPanelScheduleDataProxyTypeConverter.h", 79, "APIPanelScheduleDataProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsPanelScheduleData();
	}

	/// <summary>
	/// Creator for panel schedule data.
	/// </summary>
	internal static unsafe Object PanelScheduleDataProxy_PanelScheduleData_Creator(PanelScheduleData *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new PanelScheduleDataProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Converts a ViewProxy to the native DBView pointer, following the same null rules as the
	/// other converters.
	/// </summary>
	internal static unsafe void ConvertDBViewToNative(Autodesk.Revit.Proxy.DB.ViewProxy managedObj, DBView **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIDBViewProxyTypeConverter.h", 79, "APIDBViewProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsDBView();
	}

	/// <summary>
	/// Creator for panel schedule sheet instances.
	/// </summary>
	internal static unsafe Object PanelScheduleSheetInstanceProxy_PanelScheduleSheetInstance_Creator(PanelScheduleSheetInstance *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new PanelScheduleSheetInstanceProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Panel schedule template to native pointer.
	/// </summary>
	internal static unsafe void ConvertPanelScheduleTemplateToNative(Autodesk.Revit.Proxy.DB.Electrical.PanelScheduleTemplateProxy managedObj, PanelScheduleTemplate **nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj == null)
		{
			if (convParam == null)
			{
				return;
			}

			if (convParam.Option == ManagedProxyToNativeOption.giveNull)
			{
				*((IntPtr *)nativeObj) = new IntPtr();
				return;
			}
			
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2019_px64\\Source\\BuildingSystems\\BuildingSystemsDBAPI\\inc\\APIPanelScheduleTemplateProxyTypeConverter.h", 79, "APIPanelScheduleTemplateProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
		}
		
		*((IntPtr *)nativeObj) = managedObj.getNativeObjectAsPanelScheduleTemplate();
	}

	/// <summary>
	/// Creator for panel schedule templates.
	/// </summary>
	internal static unsafe Object PanelScheduleTemplateProxy_PanelScheduleTemplate_Creator(PanelScheduleTemplate *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new PanelScheduleTemplateProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Creator for panel schedule views.
	/// </summary>
	internal static unsafe Object PanelScheduleViewProxy_PanelScheduleView_Creator(PanelScheduleView *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new PanelScheduleViewProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Holder-block hand-off for connector data. A non-zero slot is cleared and wrapped with true,
	/// and a zero slot gives null.
	/// </summary>
	internal static unsafe void ConvertNativeToPipeFittingAndAccessoryConnectorData(NativeBlock041 *nativeObj, ref Autodesk.Revit.Proxy.DB.Plumbing.PipeFittingAndAccessoryConnectorDataProxy managedObj)
	{
		IntPtr h = *((IntPtr *)nativeObj);
		if (h != IntPtr.Zero)
		{
			PipeFittingAndAccessoryConnectorData *n = (PipeFittingAndAccessoryConnectorData *) h;
			*((IntPtr *)nativeObj) = new IntPtr();
			managedObj = new PipeFittingAndAccessoryConnectorDataProxy(n, true);
			return;
		}
		
		managedObj = null;
	}

	/// <summary>
	/// Calls sdb first. delete follows only when bit 0 of A_0 is set, and h comes back either way.
	/// </summary>
	internal static unsafe void* ReleasePipeFittingAndAccessoryConnectorData(PipeFittingAndAccessoryConnectorData *h, uint A_0)
	{
		sdb(h);
		if ((A_0 & 1) != 0)
		{
			delete(((void *) h), 208);
		}
		
		return ((void *) h);
	}

	/// <summary>
	/// Calls sdc first. Then, as in the other single-bit releases, delete runs only when A_0 is
	/// odd.
	/// </summary>
	internal static unsafe void* ReleasePipeFittingAndAccessoryData(PipeFittingAndAccessoryData *h, uint A_0)
	{
		sdc(h);
		if ((A_0 & 1) != 0)
		{
			delete(((void *) h), 104);
		}
		
		return ((void *) h);
	}

	/// <summary>
	/// Holder-block hand-off for fitting and accessory data, mirroring the connector data converter
	/// above.
	/// </summary>
	internal static unsafe void ConvertNativeToPipeFittingAndAccessoryData(NativeBlock042 *nativeObj, ref Autodesk.Revit.Proxy.DB.Plumbing.PipeFittingAndAccessoryDataProxy managedObj)
	{
		IntPtr h = *((IntPtr *)nativeObj);
		if (h != IntPtr.Zero)
		{
			PipeFittingAndAccessoryData *n = (PipeFittingAndAccessoryData *) h;
			*((IntPtr *)nativeObj) = new IntPtr();
			managedObj = new PipeFittingAndAccessoryDataProxy(n, true);
			return;
		}
		
		managedObj = null;
	}

	/// <summary>
	/// Non-owning wrap for a pressure drop item. The pointer is used directly, not read from a
	/// holder slot.
	/// </summary>
	internal static unsafe void ConvertNativeToPipeFittingAndAccessoryPressureDropItem(PipeFittingAndAccessoryPressureDropItem *nativeObj, ref Autodesk.Revit.Proxy.DB.Plumbing.PipeFittingAndAccessoryPressureDropItemProxy managedObj)
	{
		if (nativeObj != null)
		{
			managedObj = new PipeFittingAndAccessoryPressureDropItemProxy(nativeObj, false);
			return;
		}
		managedObj = null;
	}

	/// <summary>
	/// Calls sdd first. delete follows only when bit 0 of A_0 is set.
	/// </summary>
	internal static unsafe void* ReleasePipeFittingAndAccessoryPressureDropItem(PipeFittingAndAccessoryPressureDropItem *h, uint A_0)
	{
		sdd(h);
		if ((A_0 & 1) != 0)
		{
			delete(((void *) h), 40);
		}
		
		return ((void *) h);
	}

	/// <summary>
	/// Calls sde first, then checks bit 0 of A_0 before calling delete.
	/// </summary>
	internal static unsafe void* ReleasePipeFittingAndAccessoryPressureDropData(PipeFittingAndAccessoryPressureDropData *h, uint A_0)
	{
		sde(h);
		if ((A_0 & 1) != 0)
		{
			delete(((void *) h), 56);
		}
		
		return ((void *) h);
	}

	/// <summary>
	/// Calls sdf on fixture flow data. A_0 = 0 leaves the storage in place.
	/// </summary>
	internal static unsafe void* ReleasePipePlumbingFixtureFlowData(PipePlumbingFixtureFlowData *h, uint A_0)
	{
		sdf(h);
		if ((A_0 & 1) != 0)
		{
			delete(((void *) h), 64);
		}
		
		return ((void *) h);
	}

	/// <summary>
	/// Calls sdg on pipe pressure drop data. delete follows only for odd A_0.
	/// </summary>
	internal static unsafe void* ReleasePipePressureDropData(PipePressureDropData *h, uint A_0)
	{
		sdg(h);
		if ((A_0 & 1) != 0)
		{
			delete(((void *) h), 168);
		}
		
		return ((void *) h);
	}

	/// <summary>
	/// Creator for pipe segments.
	/// </summary>
	internal static unsafe Object PipeSegmentProxy_PipeSegment_Creator(PipeSegment *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new PipeSegmentProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Creator for primary size criteria.
	/// </summary>
	internal static unsafe Object PrimarySizeCriterionProxy_PrimarySizeCriterion_Creator(PrimarySizeCriterion *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new PrimarySizeCriterionProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Native RbsCurve objects become MEPCurveProxy instances.
	/// </summary>
	internal static unsafe Object MEPCurveProxy_RbsCurve_Creator(RbsCurve *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new MEPCurveProxy(pNativeObj, owned);
	}

	/// <summary>
	/// RbsDistributionSysType objects become DistributionSysTypeProxy instances.
	/// </summary>
	internal static unsafe Object DistributionSysTypeProxy_RbsDistributionSysType_Creator(RbsDistributionSysType *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new DistributionSysTypeProxy(pNativeObj, owned);
	}

	/// <summary>
	/// RbsDuctCurve objects become DuctProxy instances.
	/// </summary>
	internal static unsafe Object DuctProxy_RbsDuctCurve_Creator(RbsDuctCurve *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new DuctProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Creator for duct insulation, forwarding owned.
	/// </summary>
	internal static unsafe Object DuctInsulationProxy_RbsDuctInsulation_Creator(RbsDuctInsulation *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new DuctInsulationProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Creator for duct insulation types.
	/// </summary>
	internal static unsafe Object DuctInsulationTypeProxy_RbsDuctInsulationType_Creator(RbsDuctInsulationType *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new DuctInsulationTypeProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Creator for duct lining.
	/// </summary>
	internal static unsafe Object DuctLiningProxy_RbsDuctLining_Creator(RbsDuctLining *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new DuctLiningProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Creator for duct lining types.
	/// </summary>
	internal static unsafe Object DuctLiningTypeProxy_RbsDuctLiningType_Creator(RbsDuctLiningType *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new DuctLiningTypeProxy(pNativeObj, owned);
	}

	/// <summary>
	/// RbsDuctSettingsElem objects become DuctSettingsProxy instances.
	/// </summary>
	internal static unsafe Object DuctSettingsProxy_RbsDuctSettingsElem_Creator(RbsDuctSettingsElem *pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		return new DuctSettingsProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Calls sdu first. delete follows only when bit 0 of A_0 is set, and the same address is
	/// always returned.
	/// </summary>
	internal static unsafe void* ReleaseDuctSizeIterator(DuctSizeIterator *h, uint A_0)
	{
		sdu(h);
		if ((A_0 & 1) != 0)
		{
			delete(((void *) h), 32);
		}
		
		return ((void *) h);
	}
}
