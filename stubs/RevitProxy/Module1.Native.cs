// Stand-in of the host's native functions that Module1 calls unqualified, as a piece of the partial
// class Module1 compiled into Part's assembly. Native objects here are blocks from
// Marshal.AllocHGlobal with nothing inside to tear down, so the destructors do nothing and the
// free functions hand the block back.
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;

internal partial class Module1
{
    /// <summary>Copies srcSize bytes; throws when they don't fit in dstSize.</summary>
    internal static unsafe void memcpy_s(void* dst, ulong dstSize, void* src, ulong srcSize) => Buffer.MemoryCopy(src, dst, dstSize, srcSize);

    internal static unsafe void delete(void* block, ulong size) => Marshal.FreeHGlobal((IntPtr)block);
    internal static unsafe void FreeDimensionEqualityLabelFormatting(DimensionEqualityLabelFormatting* nativeObj) => Marshal.FreeHGlobal((IntPtr)nativeObj);
    internal static unsafe void FreePlane(Plane* nativeObj) => Marshal.FreeHGlobal((IntPtr)nativeObj);
    internal static unsafe void FreeLeader(void* block) => Marshal.FreeHGlobal((IntPtr)block);
    internal static unsafe void FreeLinkLoadResult(void* block) => Marshal.FreeHGlobal((IntPtr)block);
    internal static unsafe void FreeOrdinateDimSetting(void* block) => Marshal.FreeHGlobal((IntPtr)block);

    internal static unsafe void DestroyDimensionEqualityLabelFormatting(DimensionEqualityLabelFormatting* nativeObj) { }
    internal static unsafe void DestroyPlane(Plane* nativeObj) { }
    internal static unsafe void DestroyImageTypeOptions(ImageTypeOptions* h) { }
    internal static unsafe void DestroyLinkLoadResult(LinkLoadResult* h) { }
    internal static unsafe void DestroyLeader(Leader* h) { }
    internal static unsafe void DestroyLightFamily(LightFamily* h) { }
    internal static unsafe void DestroyLightGroupManager(LightGroupManager* h) { }
    internal static unsafe void DestroyLightGroup(LightGroupProxy* h) { }
    internal static unsafe void DestroyLightType(LightType* h) { }
    internal static unsafe void DestroyMultiReferenceAnnotationOptions(MultiReferenceAnnotationOptions* h) { }
    internal static unsafe void DestroyOrdinateDimSetting(OrdinateDimSetting* h) { }

    /// <summary>Null for a null pointer, else a proxy that doesn't own it.</summary>
    internal static unsafe void ConvertNativeToDimensionEqualityLabelFormatting(DimensionEqualityLabelFormatting* nativeObj, ref DimensionEqualityLabelFormattingProxy managedObj)
    {
        managedObj = nativeObj == null ? null : new DimensionEqualityLabelFormattingProxy(nativeObj, false);
    }
}
