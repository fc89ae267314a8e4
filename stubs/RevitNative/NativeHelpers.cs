// Stand-in for the native Revit layer, which cannot be had and is not rebuilt: Module1's native
// helper functions (destroy and free steps, application hand-off, runtime class test, weak pointers,
// delegated converters, memcpy_s, critical sections, exception_ptr) and the native heap behind them.
// Plain: the free steps free the block (through NativeHeap); the converters and the exception_ptr copy do
// their work; every other step does nothing.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.Base;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Electrical;
using Autodesk.Revit.Proxy.Runtime;

namespace Autodesk.Revit.Proxy.Base
{
    /// <summary>
    /// The native heap: zeroed blocks from Marshal.AllocHGlobal, tracked so that freeing a block that
    /// is not live (freed twice, or never allocated here) throws instead of corrupting memory.
    /// </summary>
    internal static unsafe class NativeHeap
    {
        private static readonly HashSet<long> s_live = new HashSet<long>();

        internal static void* Alloc(int size)
        {
            byte* p = (byte*)Marshal.AllocHGlobal(size);
            for (int i = 0; i < size; i++)
                p[i] = 0;
            lock (s_live)
                s_live.Add((long)p);
            return p;
        }

        internal static bool IsLive(void* p)
        {
            lock (s_live)
                return s_live.Contains((long)p);
        }

        internal static void Free(void* p)
        {
            lock (s_live)
            {
                if (!s_live.Remove((long)p))
                    throw new InvalidOperationException($"0x{(long)p:X} is not a live native block.");
            }
            Marshal.FreeHGlobal((IntPtr)p);
        }
    }
}

internal static unsafe partial class Module1
{
    // operator delete(void*, size_t).
    internal static void delete(void* p, ulong size) => NativeHeap.Free(p);

    // Free steps that follow a destroy step.
    internal static void rtp(void* p) => NativeHeap.Free(p);
    internal static void rur(void* p) => NativeHeap.Free(p);
    internal static void ryy(void* p) => NativeHeap.Free(p);
    internal static void rzc(void* p) => NativeHeap.Free(p);
    internal static void mut(void* p) => NativeHeap.Free(p);
    internal static void mwm(void* p) => NativeHeap.Free(p);
    internal static void mxa(void* p) => NativeHeap.Free(p);

    // Destroy steps (native destructors); the stand-in objects hold nothing to tear down.
    internal static void tui(RbsSize* p) { } internal static void tqp(ConduitSize* p) { }
    internal static void ruu(ConduitSizeIterator* p) { } internal static void rug(CableTraySizeIterator* p) { }
    internal static void tuj(Plane* p) { } internal static void ryz(void* p) { } internal static void rza(void* p) { }
    internal static void sye(void* p) { } internal static void sdb(void* p) { } internal static void sdc(void* p) { }
    internal static void sdd(void* p) { } internal static void sde(void* p) { } internal static void sdf(void* p) { }
    internal static void sdg(void* p) { } internal static void sdu(void* p) { } internal static void muz(void* p) { }
    internal static void mvd(void* p) { } internal static void nxp(void* p) { } internal static void msh(void* p) { }
    internal static void nqq(void* p) { }

    // The running application. There is none here, so finalizer-path releases are never handed over
    // (and, with tsp() false, are left alone).
    internal static RevitApplication* tsq() => null;
    internal static bool tsp() => false;
    internal static DiscardedObjectsHospice* ruf(RevitApplication* application) => null;
    internal static void oth(DiscardedObjectsHospice* hospice, RbsSize* p) { }
    internal static void ohp(DiscardedObjectsHospice* hospice, ConduitSize* p) { }
    internal static void ohq(DiscardedObjectsHospice* hospice, ConduitSizeIterator* p) { }
    internal static void ogz(DiscardedObjectsHospice* hospice, CableTraySizeIterator* p) { }

    // Runtime class test: a native AObject starts with a pointer to its runtime class.
    private static ARuntimeClass* s_temperatureRatingTypeClass;
    internal static ARuntimeClass* rrt()
    {
        if (s_temperatureRatingTypeClass == null)
            s_temperatureRatingTypeClass = (ARuntimeClass*)NativeHeap.Alloc(8);
        return s_temperatureRatingTypeClass;
    }
    internal static bool rru(AObject* obj, ARuntimeClass* runtimeClass) => *(ARuntimeClass**)obj == runtimeClass;

    // Weak pointers: a link holds the proxied object in its first 8 bytes; bit 0 of the flags frees it.
    internal static void* rqv(ProxyLink* link) => *(void**)link;
    internal static void nxa(auj* weakPtr, uint flags)
    {
        if ((flags & 1) != 0)
            NativeHeap.Free(weakPtr);
    }
    internal static void validateManagedInstance(void* p) { }
    internal static void validateNativeInstance(void* p) { }

    // Delegated native-to-managed converters: a borrowing proxy of a non-null object, null for null.
    internal static void kaf(FolderItemInfo* nativeObj, ref FolderItemInfoProxy managedObj) => managedObj = nativeObj == null ? null : new FolderItemInfoProxy(nativeObj, false);
    internal static void kdx(DimensionEqualityLabelFormatting* nativeObj, ref DimensionEqualityLabelFormattingProxy managedObj) => managedObj = nativeObj == null ? null : new DimensionEqualityLabelFormattingProxy(nativeObj, false);
    internal static void mtz(ElectricalDemandFactorValue* nativeObj, ref ElectricalDemandFactorValueProxy managedObj) => managedObj = nativeObj == null ? null : new ElectricalDemandFactorValueProxy(nativeObj, false);
    internal static void mxa(FabricationPartSizeMap* nativeObj, ref FabricationPartSizeMapProxy managedObj) => managedObj = nativeObj == null ? null : new FabricationPartSizeMapProxy(nativeObj, false);

    // memcpy_s(dst, dstSize, src, count).
    internal static void mkv(void* dst, ulong dstSize, void* src, ulong count) => Buffer.MemoryCopy(src, dst, (long)dstSize, (long)count);

    // The UTF-16 characters of an AString, stored inline and null-terminated.
    internal static char* mqa(AString* s) => (char*)s;

    internal static void EnterCriticalSection(_RTL_CRITICAL_SECTION* cs) { }
    internal static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* cs) { }

    // An exception_ptr is one 64-bit payload.
    internal static void __ExceptionPtrCopy(void* destination, void* source) => *(long*)destination = *(long*)source;
    internal static void __ExceptionPtrDestroy(void* target) { }
}
