/*
 * Checks the ownership and null rules of a managed-proxy layer over native pointers. NativeHeap
 * serves as a tracking allocator whose IsLive tells whether a block has been freed.
 * Managed-to-native converters write into a one-slot stack buffer preset to Untouched, so a
 * converter that writes nothing leaves it unchanged. Native-to-managed converters either borrow a
 * pointer or take it, emptying the holder so the proxy alone frees it. Dispose tests subclass
 * proxies with a hook that throws, and destructor helpers are checked flag by flag.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Base;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Electrical;
using Autodesk.Revit.Proxy.DB.Fabrication;
using Autodesk.Revit.Proxy.DB.Mechanical;
using Autodesk.Revit.Proxy.DB.Plumbing;
using Autodesk.Revit.Proxy.Exceptions;
using Xunit;

namespace RevitProxy.Tests
{
    public unsafe class ProxyLayerTests
    {
        /// <summary>
        /// Preset into the slot before each conversion; finding it afterwards means nothing was
        /// written.
        /// </summary>
        private const long Untouched = 0x5EED;
        /// <summary>
        /// An address not taken from NativeHeap. It is passed only to non-owning proxies and to the
        /// constructor that refuses ownership.
        /// </summary>
        private static readonly void* Borrowed = (void*)0x12345678;

        /// <summary>
        /// One signature for converters with different slot types. The slot is a long, wide enough
        /// for a pointer or a uint, and native is the pointer to wrap or null.
        /// </summary>
        private delegate void ToNative(void* native, long* slot, ManagedProxyToNativeParameter convParam);

        /// <summary>
        /// Each entry wraps a non-null pointer in a non-owning proxy, or passes null, and
        /// reinterprets the slot as that converter's own slot type. The colour entry instead builds
        /// its value from the pointer truncated to uint.
        /// </summary>
        private static readonly Dictionary<string, ToNative> Converters = new Dictionary<string, ToNative>
        {
            ["001 Module1 (ShouldWriteNull)"] = (n, s, c) => Module1.ConvertTransformToNative(n == null ? null : new TransformProxy((Trf*)n, false), (Trf**)s, c),
            ["001 Module1.2 (IntPtr slot)"] = (n, s, c) => Module1.ConvertElementToNative(n == null ? null : new ElementProxy((Element*)n, false), (Element**)s, c),
            ["002 Module1 (typed slot)"] = (n, s, c) => Module1.ManagedToNativeView(n == null ? null : new ViewProxy((DBView*)n, false), (DBView**)s, c),
            ["002 Module1.2 (void** slot)"] = (n, s, c) => Module1.ManagedToNativeElement(n == null ? null : new ElementProxy((Element*)n, false), (Element**)s, c),
            ["002 Module1.2 AColor (value slot)"] = (n, s, c) => Module1.ManagedToNativeAColor(n == null ? null : new ColorProxy((uint)n), (uint*)s, c),
        };

        /// <summary>
        /// The name given here must come back as ParamName of the null exception.
        /// </summary>
        private static ManagedProxyToNativeParameter Param(ManagedProxyToNativeOption option) => new ManagedProxyToNativeParameter(option, "curve");

        [Theory]
        [InlineData("001 Module1 (ShouldWriteNull)", true)]
        [InlineData("001 Module1.2 (IntPtr slot)", true)]
        [InlineData("002 Module1 (typed slot)", true)]
        [InlineData("002 Module1.2 (void** slot)", true)]
        [InlineData("002 Module1.2 AColor (value slot)", false)]
        public void ManagedToNative_NullPolicy(string converter, bool writesNull)
        {
            ToNative convert = Converters[converter];
            long* slot = stackalloc long[1];
            *slot = Untouched;
            // Trace: with no parameter, a null proxy writes nothing. ThrowOnNull throws before
            // writing. AllowNull writes zero to pointer slots but leaves the value slot alone. A
            // non-null proxy writes its pointer.
            convert(null, slot, null);
            Assert.Equal(Untouched, *slot);
            var ex = Assert.Throws<ArgumentNullExceptionProxy>(() => convert(null, slot, Param(ManagedProxyToNativeOption.ThrowOnNull)));
            Assert.Equal("curve", ex.ParamName);
            Assert.Equal(Untouched, *slot);
            convert(null, slot, Param(ManagedProxyToNativeOption.AllowNull));
            Assert.Equal(writesNull ? 0L : Untouched, *slot);
            convert(Borrowed, slot, null);
            // The colour converter writes only a uint, yet the long still reads as Borrowed: both
            // values fit in the low 32 bits, which a little-endian machine stores first.
            Assert.Equal((long)Borrowed, *slot);
        }

        [Fact]
        public void NativeToManaged_BorrowsAndMapsNullToNull()
        {
            // One 8-byte block is wrapped by four borrowing converters in turn, and it must still
            // be live at the end.
            void* p = NativeHeap.Alloc(8);
            // Starting from a non-null proxy shows that a null native pointer replaces it with
            // null instead of keeping it.
            var duct = new DuctFittingAndAccessoryPressureDropDataProxy(null, false);
            Module1.ConvertPressureDropDataFromNative(null, ref duct);
            Assert.Null(duct);
            Module1.ConvertPressureDropDataFromNative((DuctFittingAndAccessoryPressureDropData*)p, ref duct);
            // Some getters return a raw pointer, compared with ==, and others return an IntPtr.
            Assert.True(duct.getNativeObjectAsDuctFittingAndAccessoryPressureDropData() == p);
            duct.Dispose();

            PipePressureDropDataProxy pipe = null;
            Module1.ConvertNativeToPipePressureDropData((PipePressureDropData*)p, ref pipe);
            Assert.Equal((IntPtr)p, pipe.getNativeObjectAsPipePressureDropData());
            pipe.Dispose();
            Module1.ConvertNativeToPipePressureDropData(null, ref pipe);
            Assert.Null(pipe);

            ScheduleDefinitionProxy schedule = null;
            Module1.NativeScheduleSchemaToManaged((ScheduleSchema*)p, ref schedule);
            // Disposing a borrowing proxy must not free the block, which the IsLive check below
            // confirms.
            schedule.Dispose();
            Module1.NativeScheduleSchemaToManaged(null, ref schedule);
            Assert.Null(schedule);

            ElectricalDemandFactorValueProxy demand = null;
            Module1.ConvertDemandFactorValueFromNative((ElectricalDemandFactorValue*)p, ref demand);
            Assert.True(demand.getNativeObjectAsElectricalDemandFactorValue() == p);
            demand.Dispose();
            Module1.ConvertDemandFactorValueFromNative(null, ref demand);
            Assert.Null(demand);

            Assert.True(NativeHeap.IsLive(p));
            NativeHeap.Free(p);
        }

        [Fact]
        public void TakeFromNative_EmptiesHolderAndTheProxyOwns()
        {
            // A stack cell holding the pointer, cast to each converter's holder type.
            long* holder = stackalloc long[1];
            void* p = NativeHeap.Alloc(8);
            *holder = (long)p;
            FabricationItemFileProxy file = null;
            // Taking moves ownership: the holder is zeroed, and the proxy's Dispose frees the
            // block, so IsLive turns false.
            Module1.TakeFabricationItemFileFromNative((NativeBlob77*)holder, ref file);
            Assert.Equal(0L, *holder);
            Assert.True(file.getNativeObjectAsFabricationItemFile() == p);
            file.Dispose();
            Assert.False(NativeHeap.IsLive(p));
            // With the holder already zero, taking again yields a null proxy.
            Module1.TakeFabricationItemFileFromNative((NativeBlob77*)holder, ref file);
            Assert.Null(file);

            p = NativeHeap.Alloc(8);
            *holder = (long)p;
            FabricationServiceButtonProxy button = null;
            // This converter also empties the holder and takes ownership.
            Module1.ConvertNativeToFabricationServiceButton((NativeBlob88*)holder, ref button);
            Assert.Equal(0L, *holder);
            Assert.Equal((IntPtr)p, button.getNativeObjectAsFabricationServiceButton());
            button.Dispose();
            Assert.False(NativeHeap.IsLive(p));
            Module1.ConvertNativeToFabricationServiceButton((NativeBlob88*)holder, ref button);
            Assert.Null(button);

            p = NativeHeap.Alloc(8);
            *holder = (long)p;
            FabricationPartRouteEndProxy routeEnd = null;
            Module1.TakeFabricationPartRouteEndFromNative((NativeBlob81*)holder, ref routeEnd);
            Assert.Equal(0L, *holder);
            Assert.Equal((IntPtr)p, routeEnd.getNativeObjectAsFabricationPartRouteEnd());
            routeEnd.Dispose();
            Assert.False(NativeHeap.IsLive(p));
        }

        /// <summary>
        /// Constructors that take only a pointer and own it outright.
        /// </summary>
        private static readonly Dictionary<string, Func<IntPtr, IDisposable>> SoleOwners = new Dictionary<string, Func<IntPtr, IDisposable>>
        {
            ["MEPSize"] = p => new MEPSizeProxy((RbsSize*)p),
            ["ConduitSize"] = p => new ConduitSizeProxy((ConduitSize*)p),
            ["ConduitSizeIterator"] = p => new ConduitSizeIteratorProxy((ConduitSizeIterator*)p),
            ["CableTraySizeIterator"] = p => new CableTraySizeIteratorProxy((CableTraySizeIterator*)p),
        };

        [Theory]
        [InlineData("MEPSize")]
        [InlineData("ConduitSize")]
        [InlineData("ConduitSizeIterator")]
        [InlineData("CableTraySizeIterator")]
        public void SoleOwner_RejectsNullAndFreesOnce(string kind)
        {
            // A zero pointer is refused with ParamName "object".
            var ex = Assert.Throws<ArgumentNullExceptionProxy>(() => SoleOwners[kind](IntPtr.Zero));
            Assert.Equal("object", ex.ParamName);
            void* p = NativeHeap.Alloc(32);
            IDisposable owner = SoleOwners[kind]((IntPtr)p);
            owner.Dispose();
            Assert.False(NativeHeap.IsLive(p));
            owner.Dispose(); // a second free would throw from NativeHeap
        }

        private sealed class HookFailed : Exception { }

        private static void* s_wrapped;
        /// <summary>
        /// Each entry records the disposing flag and whether the wrapped block was still live when
        /// the hook ran. It is static, so each case clears it first.
        /// </summary>
        private static readonly List<(bool disposing, bool nativeAlive)> HookCalls = new List<(bool, bool)>();

        /// <summary>
        /// Records, then throws, so the test can see whether the base release still runs.
        /// </summary>
        private static void FailingHook(bool disposing)
        {
            HookCalls.Add((disposing, NativeHeap.IsLive(s_wrapped)));
            throw new HookFailed();
        }

        /// <summary>
        /// Each subclass owns its pointer (true) and routes ReleaseUnmanagedResources to the
        /// throwing hook.
        /// </summary>
        private sealed class Tray : CableTrayProxy { internal Tray(void* p) : base((CableTray*)p, true) { } internal override void ReleaseUnmanagedResources(bool d) => FailingHook(d); }
        private sealed class TrayBase : CableTrayConduitBaseProxy { internal TrayBase(void* p) : base((CableTrayConduitBase*)p, true) { } internal override void ReleaseUnmanagedResources(bool d) => FailingHook(d); }
        private sealed class Pipe : ConduitProxy { internal Pipe(void* p) : base((Conduit*)p, true) { } internal override void ReleaseUnmanagedResources(bool d) => FailingHook(d); }
        private sealed class TrayRun : CableTrayRunProxy { internal TrayRun(void* p) : base((CableTrayRun*)p, true) { } internal override void ReleaseUnmanagedResources(bool d) => FailingHook(d); }
        private sealed class PipeRun : ConduitRunProxy { internal PipeRun(void* p) : base((ConduitRun*)p, true) { } internal override void ReleaseUnmanagedResources(bool d) => FailingHook(d); }
        private sealed class RunBase : CableTrayConduitRunBaseProxy { internal RunBase(void* p) : base((CableTrayConduitRunBase*)p, true) { } internal override void ReleaseUnmanagedResources(bool d) => FailingHook(d); }
        private sealed class Setting : ElectricalSettingProxy { internal Setting(void* p) : base((ElectricalSetting*)p, true) { } internal override void ReleaseUnmanagedResources(bool d) => FailingHook(d); }
        private sealed class TrayType : CableTrayTypeProxy { internal TrayType(void* p) : base((CableTrayType*)p, true) { } internal override void ReleaseUnmanagedResources(bool d) => FailingHook(d); }
        private sealed class Duct : DuctTypeProxy { internal Duct(void* p) : base((AbsDuctType*)p, true) { } internal override void ReleaseUnmanagedResources(bool d) => FailingHook(d); }

        private static readonly Dictionary<string, Func<IntPtr, IDisposable>> Wrappers = new Dictionary<string, Func<IntPtr, IDisposable>>
        {
            ["CableTray"] = p => new Tray((void*)p),
            ["CableTrayConduitBase"] = p => new TrayBase((void*)p),
            ["Conduit"] = p => new Pipe((void*)p),
            ["CableTrayRun"] = p => new TrayRun((void*)p),
            ["ConduitRun"] = p => new PipeRun((void*)p),
            ["CableTrayConduitRunBase"] = p => new RunBase((void*)p),
            ["ElectricalSetting"] = p => new Setting((void*)p),
            ["CableTrayType"] = p => new TrayType((void*)p),
            ["DuctType"] = p => new Duct((void*)p),
        };

        [Theory]
        [InlineData("CableTray")]
        [InlineData("CableTrayConduitBase")]
        [InlineData("Conduit")]
        [InlineData("CableTrayRun")]
        [InlineData("ConduitRun")]
        [InlineData("CableTrayConduitRunBase")]
        [InlineData("ElectricalSetting")]
        [InlineData("CableTrayType")]
        [InlineData("DuctType")]
        public void DisposeChain_RunsTheBaseEvenWhenTheHookThrows(string kind)
        {
            // s_wrapped is set before construction so the hook checks the same block.
            void* p = s_wrapped = NativeHeap.Alloc(8);
            IDisposable wrapper = Wrappers[kind]((IntPtr)p);
            HookCalls.Clear();
            // The hook's exception must escape Dispose rather than be swallowed.
            Assert.Throws<HookFailed>(() => wrapper.Dispose());
            Assert.Equal(new[] { (true, true) }, HookCalls); // the hook ran once, before the base
            Assert.False(NativeHeap.IsLive(p)); // then the owning base released the native object
        }

        private sealed class Factor : CorrectionFactorProxy
        {
            /// <summary>
            /// Thread-static, so tests on other threads cannot change the flag between its reset
            /// and its check.
            /// </summary>
            [ThreadStatic] internal static bool Disposed;
            internal Factor(RbsWireCorrectionFactorInfo* p, bool owned) : base(p, owned) { }
            /// <summary>
            /// A virtual override runs even when called from the base constructor, which lets the
            /// test see the disposal of a half-built object.
            /// </summary>
            protected override void Dispose(bool disposing) { Disposed = disposing; base.Dispose(disposing); }
        }

        [Fact]
        public void CorrectionFactor_RefusesOwnership()
        {
            var info = (RbsWireCorrectionFactorInfo*)Borrowed;
            Factor.Disposed = false;
            // Asking to own the native object throws, and the base first disposes the partly built
            // proxy with disposing = true.
            Assert.Throws<InvalidOperationExceptionProxy>(() => new Factor(info, true));
            Assert.True(Factor.Disposed);
            // Without ownership the proxy is created and exposes the same pointer.
            Assert.True(new Factor(info, false).getNativeObjectAsRbsWireCorrectionFactorInfo() == info);
        }

        [Fact]
        public void DestructorHelpers_FreeOnlyWhenTheFlagAsks()
        {
            // Each row gives a release helper, a flags value and whether the block should be
            // freed. The rows free exactly when bit 0 (value 1) is set: 5 frees, while 4 and 2 do
            // not.
            foreach (var (release, flags, frees) in new (Func<IntPtr, uint, IntPtr>, uint, bool)[]
            {
                ((p, f) => (IntPtr)Module1.ReleaseFabricationRodInfo((FabricationRodInfo*)p, f), 0u, false),
                ((p, f) => (IntPtr)Module1.ReleaseFabricationRodInfo((FabricationRodInfo*)p, f), 1u, true),
                ((p, f) => (IntPtr)Module1.ReleaseFabricationRodInfo((FabricationRodInfo*)p, f), 5u, true),
                ((p, f) => (IntPtr)Module1.DeleteFolderItemInfo((FolderItemInfo*)p, f), 2u, false),
                ((p, f) => (IntPtr)Module1.DeleteFolderItemInfo((FolderItemInfo*)p, f), 1u, true),
                ((p, f) => (IntPtr)Module1.ReleasePlane((Plane*)p, f), 4u, false),
                ((p, f) => (IntPtr)Module1.ReleasePlane((Plane*)p, f), 5u, true),
            })
            {
                IntPtr p = (IntPtr)NativeHeap.Alloc(8);
                // Each helper returns the pointer it was given, whether it freed it or not.
                Assert.Equal(p, release(p, flags));
                Assert.Equal(!frees, NativeHeap.IsLive((void*)p));
                // Blocks the helper kept are freed here, so no row leaves a block live.
                if (!frees)
                    NativeHeap.Free((void*)p);
            }
        }
    }
}
