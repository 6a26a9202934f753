/*
 * Exercises Module1's converters between managed proxy objects and native pointers, using
 * hand-made addresses and unmanaged blocks. The tests pin down how null proxies are handled under
 * each ManagedProxyToNativeParameter option, how ownership is marked on proxies built from
 * pointers, and how a slot is handed over and cleared. They also check what the copy, zeroing and
 * release helpers do to memory. Output slots are declared as long and cast to pointer-to-pointer,
 * so a slot left alone keeps a recognisable value.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Lighting;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Runtime;
using Xunit;

namespace Tests
{
    public unsafe class Module1Tests
    {
        /// <summary>
        /// Option objects shared by the tests; their strings "curve" and "site" are what a thrown
        /// null-argument exception reports as ParamName.
        /// </summary>
        static readonly ManagedProxyToNativeParameter AllowNull = new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.AllowNull, "curve");
        static readonly ManagedProxyToNativeParameter ThrowOnNull = new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.eThrowOnNull, "site");
        /// <summary>
        /// A value no converter writes here, so an unchanged slot proves the output was left alone.
        /// </summary>
        const long Untouched = 0x1234;

        [Fact]
        public void Converters_give_the_proxys_pointer_null_for_allowed_null_and_throw_otherwise()
        {
            // A real 8-byte block gives a genuine address to pass through the proxy; it is freed
            // at the end.
            GCurve* curve = (GCurve*)Marshal.AllocHGlobal(8);
            GCurve* outCurve;
            Module1.ManagedToNativeConstCurve(new CurveProxy(curve, false), &outCurve, ThrowOnNull);
            Assert.True(outCurve == curve);
            // With AllowNull, a null proxy writes a null pointer rather than leaving outCurve as
            // it was.
            Module1.ManagedToNativeCurve(null, &outCurve, AllowNull);
            Assert.True(outCurve == null);
            var ex = Assert.Throws<ArgumentNullExceptionProxy>(() => { GCurve* c; Module1.ManagedToNativeCurve(null, &c, ThrowOnNull); });
            Assert.Equal("site", ex.ParamName);
            // The function id names the internal converter, not the Module1 method that was
            // called.
            Assert.Equal("APIGCurveProxyTypeConverter::ManagedToNative", ex.FunctionId.Function);
            Marshal.FreeHGlobal((IntPtr)curve);
        }

        [Fact]
        public void The_second_files_converters_read_eUseNullAsNative_as_AllowNull()
        {
            long slot = Untouched;
            // eUseNullAsNative behaves like AllowNull: the 0x1234 slot is overwritten with 0.
            Module1.ConvertSiteLocationToNative(null, (GeoSite**)&slot, new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.eUseNullAsNative, "site"));
            Assert.Equal(0, slot);
            Assert.Throws<ArgumentNullExceptionProxy>(() => { long s; Module1.ConvertGridToNative(null, (Grid**)&s, ThrowOnNull); });
            slot = 0x40;
            // A non-null proxy replaces the slot's content: 0x40 becomes the proxy's 0x80 even
            // under ThrowOnNull.
            Module1.ConvertGridToNative(new GridProxy((Grid*)0x80, false), (Grid**)&slot, ThrowOnNull);
            Assert.Equal(0x80, slot);
        }

        [Fact]
        public void A_null_proxy_with_no_parameter_leaves_the_output_as_it_was()
        {
            long slot = Untouched;
            // With no parameter object, a null proxy neither throws nor writes.
            Module1.ManagedToNativePlane(null, (Plane**)&slot, null);
            Assert.Equal(Untouched, slot);
            Module1.ConvertProjectPositionToNative(null, (ProjectPosition**)&slot, null);
            Assert.Equal(Untouched, slot);
        }

        [Fact]
        public void The_colour_converter_writes_the_colour_and_leaves_it_on_allowed_null()
        {
            uint color = 7;
            Module1.ManagedToNativeColor(new ColorProxy(0xff00ff), &color, ThrowOnNull);
            Assert.Equal(0xff00ffu, color);
            Module1.ManagedToNativeColor(null, &color, AllowNull);
            Assert.Equal(0xff00ffu, color);
            Assert.Throws<ArgumentNullExceptionProxy>(() => { uint c; Module1.ManagedToNativeColor(null, &c, ThrowOnNull); });
            // Unlike the plane and project-position converters, the colour converter throws
            // NullReferenceException when the parameter is null instead of returning quietly.
            Assert.Throws<NullReferenceException>(() => { uint c; Module1.ManagedToNativeColor(null, &c, null); });
            ColorProxy back = null;
            // The reverse direction builds a proxy from the value at the pointer, and 0xff00ff
            // comes back unchanged.
            Module1.NativeToManagedColor(&color, ref back);
            Assert.Equal(0xff00ffu, back.getAColor());
        }

        [Fact]
        public void Creators_and_native_to_managed_set_ownership()
        {
            // The creator's bool becomes Owned, so passing true gives an owned proxy around
            // address 0x10.
            var grid = (GridProxy)Module1.GridProxy_Grid_Creator((Grid*)0x10, true);
            Assert.True(grid.Owned);
            Assert.Equal(0x10, grid.getNativeObjectAsGrid());

            ScheduleDefinitionProxy schedule = null;
            Module1.NativeToManagedScheduleDefinition((ScheduleSchema*)0x20, ref schedule);
            Assert.False(schedule.Owned);
            // A null native pointer sets the ref to null even though it already held a proxy.
            Module1.NativeToManagedScheduleDefinition(null, ref schedule);
            Assert.Null(schedule);

            DimensionEqualityLabelFormattingProxy label = null;
            Module1.NativeToManagedDimensionEqualityLabelFormatting((DimensionEqualityLabelFormatting*)0x30, ref label);
            Assert.Equal(0x30, label.getNativeObjectAsDimensionEqualityLabelFormatting());
            Assert.False(label.Owned);
            Module1.NativeToManagedDimensionEqualityLabelFormatting(null, ref label);
            Assert.Null(label);
        }

        [Fact]
        public void The_slot_hand_over_clears_the_slot_and_the_proxy_owns_the_pointer()
        {
            long slot = 0x50;
            LightGroupManagerProxy manager = null;
            // The pointer moves out of the slot into the proxy: the slot is cleared to 0 and the
            // proxy owns the pointer.
            Module1.ConvertNativeToLightGroupManager((LightGroupManagerSlot*)&slot, ref manager);
            Assert.Equal(0, slot);
            Assert.True(manager.Owned);

            LightFamilyProxy family = new LightFamilyProxy((LightFamily*)0x60, false);
            // The slot is 0 after the hand-over above, so this call sees a null pointer and
            // replaces the existing family proxy with null.
            Module1.ConvertNativeToLightFamily((LightFamilySlot*)&slot, ref family);
            Assert.Null(family);
        }

        [Fact]
        public void CopyIntBuffer_copies_four_bytes_per_element_and_ZeroInitializeBlock_clears_eight()
        {
            int[] from = { 1, 2, 3, 4 };
            int[] to = new int[4];
            fixed (int* f = from, t = to)
            {
                // The destination comes first; a count of 2 copies 8 bytes, so copying {1,2,3,4}
                // into zeros gives {1,2,0,0}.
                Module1.CopyIntBuffer(t, f, 2);
            }
            Assert.Equal(new[] { 1, 2, 0, 0 }, to);

            long[] block = { -1, -1 };
            fixed (long* b = block)
            {
                // Returns its argument and zeroes only the first 8 bytes, turning {-1,-1} into
                // {0,-1}.
                Assert.True(Module1.ZeroInitializeBlock((SignalWeir*)b) == (SignalWeir*)b);
            }
            Assert.Equal(new long[] { 0, -1 }, block);
        }

        [Fact]
        public void Release_functions_return_the_pointer_and_free_only_with_bit_1()
        {
            Plane* plane = (Plane*)Marshal.AllocHGlobal(128);
            *(long*)plane = 42;
            // Flag 4 has the lowest bit clear, so the block comes back unreleased and still holds
            // 42; flag 5 has it set.
            Assert.True(Module1.ReleasePlane(plane, 4) == plane);
            Assert.Equal(42, *(long*)plane);
            Assert.True(Module1.ReleasePlane(plane, 5) == plane);

            var leader = (Leader*)Marshal.AllocHGlobal(64);
            // Blocks passed with the lowest bit set are left to the release functions; the test
            // frees none of these blocks itself.
            Assert.True(Module1.DisposeLeader(leader, 1) == leader);
            var label = (DimensionEqualityLabelFormatting*)Marshal.AllocHGlobal(80);
            Assert.True(Module1.ReleaseDimensionEqualityLabelFormatting(label, 0) == label);
            Assert.True(Module1.ReleaseDimensionEqualityLabelFormatting(label, 1) == label);
        }
    }
}
