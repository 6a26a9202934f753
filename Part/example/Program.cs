/*
 * Calls each Module1 helper once on unmanaged memory from Marshal.AllocHGlobal and prints what
 * came back. The three curve conversions differ only in the proxy and the null option. The
 * eThrowOnNull call is expected to raise ArgumentNullException naming the parameter.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Lighting;
using Autodesk.Revit.Proxy.Runtime;

namespace PartExample
{
    /// <summary>Runs each kind of Module1 function once on native objects allocated here.</summary>
    static unsafe class Program
    {
        static void Main()
        {
            var allowNull = new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.AllowNull, "curve");
            var throwOnNull = new ManagedProxyToNativeParameter(ManagedProxyToNativeOption.eThrowOnNull, "curve");
            GCurve* curve = (GCurve*)Marshal.AllocHGlobal(16);
            GCurve* result;

            Module1.ManagedToNativeCurve(new CurveProxy(curve, false), &result, allowNull);
            Console.WriteLine($"ManagedToNativeCurve(proxy): 0x{(long)result:x} (native 0x{(long)curve:x})");
            Module1.ManagedToNativeCurve(null, &result, allowNull);
            Console.WriteLine($"ManagedToNativeCurve(null, AllowNull): 0x{(long)result:x}");
            try
            {
                Module1.ManagedToNativeCurve(null, &result, throwOnNull);
            }
            catch (ArgumentNullException ex)
            {
                Console.WriteLine($"ManagedToNativeCurve(null, eThrowOnNull): {ex.GetType().Name}, argument {ex.ParamName}");
            }

            // The effect of the true argument is printed back through the proxy's Owned flag.
            object grid = Module1.GridProxy_Grid_Creator((Grid*)Marshal.AllocHGlobal(8), true);
            Console.WriteLine($"GridProxy_Grid_Creator: {grid.GetType().FullName}, owned {((NativeProxy)grid).Owned}");

            // slot is a stack long holding the address of a fresh allocation. Its own address is
            // passed, so the value printed afterwards shows what the call wrote there.
            long slot = (long)Marshal.AllocHGlobal(32);
            LightFamilyProxy family = null;
            Module1.ConvertNativeToLightFamily((LightFamilySlot*)&slot, ref family);
            Console.WriteLine($"ConvertNativeToLightFamily: slot now {slot}, proxy owned {family.Owned}");

            int[] from = { 1, 2, 3, 4 };
            int[] to = new int[4];
            // fixed pins both arrays so the GC cannot move them while native code holds the
            // pointers; to[3] starts at 0 and the count is 3.
            fixed (int* f = from, t = to)
            {
                Module1.CopyIntBuffer(t, f, 3);
            }
            Console.WriteLine($"CopyIntBuffer(3): {string.Join(", ", to)}");

            // The block is prefilled with -1 so any zeroing shows in the output.
            long[] block = { -1, -1 };
            fixed (long* b = block)
            {
                Module1.ZeroInitializeBlock((SignalWeir*)b);
            }
            Console.WriteLine($"ZeroInitializeBlock: {block[0]}, {block[1]}");

            Plane* plane = (Plane*)Marshal.AllocHGlobal(128);
            void* released = Module1.ReleasePlane(plane, 5);
            Console.WriteLine($"ReleasePlane(flags 5): returned the same pointer {released == plane}, storage freed by the sized delete");
        }
    }
}
