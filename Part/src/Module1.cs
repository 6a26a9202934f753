/*
 * Module1 is a set of static helpers that move values between managed proxy objects and the native
 * objects behind them. The ManagedToNative converters unwrap a proxy into a native pointer slot
 * that the caller supplies. When the proxy is null, they either write null or throw, depending on
 * convParam.Option. The creator methods do the reverse: each wraps a native pointer in a new proxy
 * and forwards the caller's owned flag unchanged. The Release methods always run a destructor
 * first and then, depending on flag bits, free the storage; other helpers copy int buffers and
 * zero a block's first eight bytes.
 */
using Autodesk.Revit.Proxy.DB;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.Runtime;
using Autodesk.Revit.Proxy.Exceptions;

internal partial class Module1
{
    /// <summary>
    /// Writes its result through the double pointer instead of returning it, so the caller owns the
    /// slot. A non-null proxy fills the slot from getNativeObjectAsConstGCurve. A null proxy with
    /// Option AllowNull writes null, and a null proxy with any other option throws. A null proxy
    /// with a null convParam leaves the slot as the caller set it.
    /// </summary>
    internal static unsafe void ManagedToNativeConstCurve(Autodesk.Revit.Proxy.DB.CurveProxy managedObj, GCurve** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // The == form calls a user-defined equality operator if CurveProxy defines one, while the
        // is null form used in some sibling converters only compares the reference.
        if (managedObj == null)
        {
            // convParam is tested before its Option is read, so a null parameter object never
            // reaches the member access below.
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    // Returning here skips the accessor call, so the caller receives a null native
                    // pointer and must handle it.
                    return;
                }

                // The exception carries convParam.ArgName and convParam.ToString(), so the failure
                // names the caller's argument; the FunctionIdProxy identifies this converter.
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGCurveProxyTypeConverter.h", 99, "APIGCurveProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (GCurve*)managedObj.getNativeObjectAsConstGCurve();
        }
    }

    /// <summary>
    /// Null handling matches ManagedToNativeConstCurve step for step; the only difference is the
    /// accessor, getNativeObjectAsGCurve instead of getNativeObjectAsConstGCurve. The two
    /// converters fill the same GCurve** slot type, so pick the one whose accessor the call site
    /// needs.
    /// </summary>
    internal static unsafe void ManagedToNativeCurve(Autodesk.Revit.Proxy.DB.CurveProxy managedObj, GCurve** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGCurveProxyTypeConverter.h", 118, "APIGCurveProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (GCurve*)managedObj.getNativeObjectAsGCurve();
        }
    }

    /// <summary>
    /// Same three-way null handling as the curve converters, but for SketchPlaneProxy. Success
    /// writes the result of getNativeObjectAsSketchPlane, cast to SketchPlane*.
    /// </summary>
    internal static unsafe void ManagedToNativeSketchPlane(Autodesk.Revit.Proxy.DB.SketchPlaneProxy managedObj, SketchPlane** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        // is null checks the reference directly and never runs an overloaded operator, so a proxy
        // type's own equality logic cannot affect this test.
        if (managedObj is null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APISketchPlaneProxyTypeConverter.h", 79, "APISketchPlaneProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (SketchPlane*)managedObj.getNativeObjectAsSketchPlane();
        }
    }

    /// <summary>
    /// The proxy is constructed around the pointer, and owned is passed through as given. The
    /// return type is object, so callers must cast to CurveElementFilterProxy. The U1 marshalling
    /// makes the bool a single byte on the native side.
    /// </summary>
    internal static unsafe object CurveElementFilterProxy_CurveElementFilter_Creator(CurveElementFilter* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.CurveElementFilterProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Wraps a CustomInitialColor pointer in a CustomInitialColorProxy from the Lighting namespace
    /// and forwards owned unchanged.
    /// </summary>
    internal static unsafe object CustomInitialColorProxy_CustomInitialColor_Creator(CustomInitialColor* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.Lighting.CustomInitialColorProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The managed type here is BoundingBoxXYZProxy, but the native side is BoundedSpace. The
    /// pairing comes from the accessor getNativeObjectAsBoundedSpace, not from matching names.
    /// </summary>
    internal static unsafe void ManagedToNativeBoundedSpace(Autodesk.Revit.Proxy.DB.BoundingBoxXYZProxy managedObj, BoundedSpace** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Foundation\\UtilityAPI\\inc\\APIBoundedSpaceProxyTypeConverter.h", 75, "APIBoundedSpaceProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (BoundedSpace*)managedObj.getNativeObjectAsBoundedSpace();
        }
    }

    /// <summary>
    /// RenderingSettingsProxy unwraps to GRenderSettings through getNativeObjectAsGRenderSettings.
    /// A null proxy follows the AllowNull rule shared by every pointer converter here.
    /// </summary>
    internal static unsafe void ManagedToNativeRenderSettings(Autodesk.Revit.Proxy.DB.RenderingSettingsProxy managedObj, GRenderSettings** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Foundation\\GraphicsAPI\\inc\\APIGRenderSettingsProxyTypeConverter.h", 83, "APIGRenderSettingsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (GRenderSettings*)managedObj.getNativeObjectAsGRenderSettings();
        }
    }

    /// <summary>
    /// Uses == null rather than is null. Apart from that, null handling and the single accessor
    /// call match the other pointer converters.
    /// </summary>
    internal static unsafe void ManagedToNativeViewOrientation3D(Autodesk.Revit.Proxy.DB.ViewOrientation3DProxy managedObj, ViewOrientation3D** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIViewOrientation3DProxyTypeConverter.h", 70, "APIViewOrientation3DProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (ViewOrientation3D*)managedObj.getNativeObjectAsViewOrientation3D();
        }
    }

    /// <summary>
    /// Maps a native DBView3d pointer to View3DProxy, forwarding owned as received.
    /// </summary>
    internal static unsafe object View3DProxy_DBView3d_Creator(DBView3d* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.View3DProxy(pNativeObj, owned);
    }

    /// <summary>
    /// ViewDraftingProxy is built from a DBViewAnonDrafting pointer, not from DBViewDrafting; the
    /// DBViewDrafting pointer goes to ViewSheetProxy below.
    /// </summary>
    internal static unsafe object ViewDraftingProxy_DBViewAnonDrafting_Creator(DBViewAnonDrafting* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.ViewDraftingProxy(pNativeObj, owned);
    }

    /// <summary>
    /// ViewportProxy unwraps through getNativeObjectAsViewport. The thrown error identifies the
    /// Viewport converter.
    /// </summary>
    internal static unsafe void ManagedToNativeViewport(Autodesk.Revit.Proxy.DB.ViewportProxy managedObj, Viewport** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIViewportProxyTypeConverter.h", 79, "APIViewportProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (Viewport*)managedObj.getNativeObjectAsViewport();
        }
    }

    /// <summary>
    /// A DBViewDrafting pointer produces a ViewSheetProxy here. The choice between this creator and
    /// the ViewDraftingProxy one is made by the native pointer type a caller holds.
    /// </summary>
    internal static unsafe object ViewSheetProxy_DBViewDrafting_Creator(DBViewDrafting* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.ViewSheetProxy(pNativeObj, owned);
    }

    /// <summary>
    /// PlanViewRangeProxy unwraps to PlanViewRange, with the same null checks and exception shape
    /// as the others.
    /// </summary>
    internal static unsafe void ManagedToNativePlanViewRange(Autodesk.Revit.Proxy.DB.PlanViewRangeProxy managedObj, PlanViewRange** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIPlanViewRangeProxyTypeConverter.h", 70, "APIPlanViewRangeProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (PlanViewRange*)managedObj.getNativeObjectAsPlanViewRange();
        }
    }

    /// <summary>
    /// Wraps a DBViewPlan pointer in ViewPlanProxy and forwards owned as given.
    /// </summary>
    internal static unsafe object ViewPlanProxy_DBViewPlan_Creator(DBViewPlan* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.ViewPlanProxy(pNativeObj, owned);
    }

    /// <summary>
    /// ImageTypeOptionsProxy unwraps to ImageTypeOptions. A null proxy yields null only under
    /// AllowNull.
    /// </summary>
    internal static unsafe void ManagedToNativeImageTypeOptions(Autodesk.Revit.Proxy.DB.ImageTypeOptionsProxy managedObj, ImageTypeOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIImageTypeOptionsProxyTypeConverter.h", 75, "APIImageTypeOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (ImageTypeOptions*)managedObj.getNativeObjectAsImageTypeOptions();
        }
    }

    /// <summary>
    /// ImageViewProxy is created from a DBViewRendering pointer, so the proxy name and the native
    /// type differ.
    /// </summary>
    internal static unsafe object ImageViewProxy_DBViewRendering_Creator(DBViewRendering* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.ImageViewProxy(pNativeObj, owned);
    }

    /// <summary>
    /// The colour crosses as one uint value rather than a pointer to an object, and managedObj is
    /// always replaced by a fresh ColorProxy. The uint is read once and copied into the constructor
    /// call, so later writes at nativeObj do not reach the proxy.
    /// </summary>
    internal static unsafe void NativeToManagedColor(uint* nativeObj, ref Autodesk.Revit.Proxy.DB.ColorProxy managedObj)
    {
        managedObj = new Autodesk.Revit.Proxy.DB.ColorProxy(*nativeObj);
    }

    /// <summary>
    /// Writes the value from getAColor into the uint at nativeObj. Unlike the pointer converters,
    /// the AllowNull branch cannot store null into a uint, so it writes nothing.
    /// </summary>
    internal static unsafe void ManagedToNativeColor(Autodesk.Revit.Proxy.DB.ColorProxy managedObj, uint* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
            {
                // After this return, *nativeObj still holds whatever the caller put there; a
                // caller that allows null must preinitialise it if it reads the value.
                return;
            }

            // The exception names this converter and the caller's argument, in the same shape as
            // the pointer converters.
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Foundation\\UtilityAPI\\Source\\APIAColorProxyTypeConverter.h", 40, "APIAColorProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        }
        else
        {
            *nativeObj = managedObj.getAColor();
        }
    }

    /// <summary>
    /// count is a number of 4-byte elements, not bytes. The same byte size is given as both the
    /// destination capacity and the copy length, so the destination must hold at least count times
    /// four bytes. For example, count 5 copies 20 bytes.
    /// </summary>
    internal static unsafe void CopyIntBuffer(void* toObj, void* fromObj, ulong count)
    {
        // The 4ul literal keeps the multiplication in ulong, matching the type of count.
        ulong size = count * 4ul;
        memcpy_s(toObj, size, fromObj, size);
    }

    internal static unsafe void DiscardBuffer(ulong count, void* buffer)
    {
    }

    /// <summary>
    /// A null native pointer gives a null managed reference. Any other pointer gets a new
    /// ScheduleDefinitionProxy on every call, so two calls with the same pointer yield two distinct
    /// proxy objects.
    /// </summary>
    internal static unsafe void NativeToManagedScheduleDefinition(ScheduleSchema* nativeObj, ref Autodesk.Revit.Proxy.DB.ScheduleDefinitionProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
        }
        else
        {
            // The owned argument is fixed at false here, whereas the creator methods forward
            // whatever flag their caller passes.
            managedObj = new Autodesk.Revit.Proxy.DB.ScheduleDefinitionProxy(nativeObj, false);
        }
    }

    /// <summary>
    /// ViewScheduleExportOptionsProxy unwraps through getNativeObjectAsViewScheduleExportOptions,
    /// with the shared AllowNull rule for a null proxy.
    /// </summary>
    internal static unsafe void ManagedToNativeViewScheduleExportOptions(Autodesk.Revit.Proxy.DB.ViewScheduleExportOptionsProxy managedObj, ViewScheduleExportOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIViewScheduleExportOptionsProxyTypeConverter.h", 70, "APIViewScheduleExportOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (ViewScheduleExportOptions*)managedObj.getNativeObjectAsViewScheduleExportOptions();
        }
    }

    /// <summary>
    /// Wraps a DBViewSchedule pointer in ViewScheduleProxy and passes owned through unchanged.
    /// </summary>
    internal static unsafe object ViewScheduleProxy_DBViewSchedule_Creator(DBViewSchedule* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.ViewScheduleProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Wraps a DBViewSection pointer in ViewSectionProxy with the caller's owned flag.
    /// </summary>
    internal static unsafe object ViewSectionProxy_DBViewSection_Creator(DBViewSection* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.ViewSectionProxy(pNativeObj, owned);
    }

    /// <summary>
    /// LeaderProxy unwraps to Leader. The exception path reports convParam.ArgName so the failing
    /// argument can be identified.
    /// </summary>
    internal static unsafe void ManagedToNativeLeader(Autodesk.Revit.Proxy.DB.LeaderProxy managedObj, Leader** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APILeaderProxyTypeConverter.h", 79, "APILeaderProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (Leader*)managedObj.getNativeObjectAsLeader();
        }
    }

    /// <summary>
    /// Maps a DatumPlane pointer to DatumPlaneProxy and forwards owned.
    /// </summary>
    internal static unsafe object DatumPlaneProxy_DatumPlane_Creator(DatumPlane* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.DatumPlaneProxy(pNativeObj, owned);
    }

    /// <summary>
    /// FormatOptionsProxy unwraps to FormatOptions, with null allowed only under AllowNull.
    /// </summary>
    internal static unsafe void ManagedToNativeFormatOptions(Autodesk.Revit.Proxy.DB.FormatOptionsProxy managedObj, FormatOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Foundation\\UtilityAPI\\inc\\APIFormatOptionsProxyTypeConverter.h", 70, "APIFormatOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (FormatOptions*)managedObj.getNativeObjectAsFormatOptions();
        }
    }

    /// <summary>
    /// Both flag bits are read here. Bit 1 (value 1) decides whether the storage is freed at all;
    /// when it is clear, only the destructor runs and the object's memory stays where it is. When
    /// bit 1 is set, bit 3 (value 4) picks how it is freed. For example, flags 1 goes through
    /// FreeDimensionEqualityLabelFormatting, flags 5 goes through the sized delete of 80 bytes, and
    /// flags 0 or 4 free nothing.
    /// </summary>
    internal static unsafe void* ReleaseDimensionEqualityLabelFormatting(DimensionEqualityLabelFormatting* nativeObj, uint flags)
    {
        // The destructor runs on every call and before any free, so the object is never destroyed
        // after its storage has been released.
        DestroyDimensionEqualityLabelFormatting(nativeObj);
        if ((flags & 1u) != 0u)
        {
            if ((flags & 4u) == 0u)
            {
                FreeDimensionEqualityLabelFormatting(nativeObj);
            }
            else
            {
                delete(nativeObj, 80ul);
            }
        }
        // The same address comes back even when bit value 1 caused the storage to be freed; in
        // that case the returned pointer must not be dereferenced.
        return nativeObj;
    }

    /// <summary>
    /// The whole conversion is delegated to ConvertNativeToDimensionEqualityLabelFormatting, which
    /// fills managedObj through the ref parameter.
    /// </summary>
    internal static unsafe void NativeToManagedDimensionEqualityLabelFormatting(DimensionEqualityLabelFormatting* nativeObj, ref Autodesk.Revit.Proxy.DB.DimensionEqualityLabelFormattingProxy managedObj)
    {
        ConvertNativeToDimensionEqualityLabelFormatting(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Converts in the opposite direction to the NativeToManaged method above. A proxy is unwrapped
    /// with getNativeObjectAsDimensionEqualityLabelFormatting, and a null proxy follows the
    /// AllowNull rule.
    /// </summary>
    internal static unsafe void ManagedToNativeDimensionEqualityLabelFormatting(Autodesk.Revit.Proxy.DB.DimensionEqualityLabelFormattingProxy managedObj, DimensionEqualityLabelFormatting** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIDimensionEqualityLabelFormattingProxyTypeConverter.h", 83, "APIDimensionEqualityLabelFormattingProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (DimensionEqualityLabelFormatting*)managedObj.getNativeObjectAsDimensionEqualityLabelFormatting();
        }
    }

    /// <summary>
    /// Wraps a Dimension pointer in DimensionProxy and forwards owned.
    /// </summary>
    internal static unsafe object DimensionProxy_Dimension_Creator(Dimension* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.DimensionProxy(pNativeObj, owned);
    }

    /// <summary>
    /// OrdinateDimensionSettingProxy maps to the native OrdinateDimSetting, so the two names
    /// differ. The accessor call defines this pairing.
    /// </summary>
    internal static unsafe void ManagedToNativeOrdinateDimSetting(Autodesk.Revit.Proxy.DB.OrdinateDimensionSettingProxy managedObj, OrdinateDimSetting** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIOrdinateDimSettingProxyTypeConverter.h", 83, "APIOrdinateDimSettingProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (OrdinateDimSetting*)managedObj.getNativeObjectAsOrdinateDimSetting();
        }
    }

    /// <summary>
    /// DimensionTypeProxy is created from a DimensionStyle pointer; the managed and native names
    /// differ.
    /// </summary>
    internal static unsafe object DimensionTypeProxy_DimensionStyle_Creator(DimensionStyle* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.DimensionTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Wraps an ElementIntersectsElementFilter pointer in the proxy of the same name with the given
    /// owned flag.
    /// </summary>
    internal static unsafe object ElementIntersectsElementFilterProxy_ElementIntersectsElementFilter_Creator(ElementIntersectsElementFilter* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.ElementIntersectsElementFilterProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Accepts any ElementProxy and writes the Element pointer from getNativeObjectAsElement. A
    /// null proxy is rejected unless convParam allows null.
    /// </summary>
    internal static unsafe void ManagedToNativeElement(Autodesk.Revit.Proxy.DB.ElementProxy managedObj, Element** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIElementProxyTypeConverter.h", 79, "APIElementProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (Element*)managedObj.getNativeObjectAsElement();
        }
    }

    /// <summary>
    /// SolidProxy maps to the native GBRep through the const accessor getNativeObjectAsConstGBRep.
    /// </summary>
    internal static unsafe void ManagedToNativeConstSolid(Autodesk.Revit.Proxy.DB.SolidProxy managedObj, GBRep** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGBRepProxyTypeConverter.h", 99, "APIGBRepProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (GBRep*)managedObj.getNativeObjectAsConstGBRep();
        }
    }

    /// <summary>
    /// Wraps an ElementIntersectsFilter pointer in ElementIntersectsFilterProxy.
    /// </summary>
    internal static unsafe object ElementIntersectsFilterProxy_ElementIntersectsFilter_Creator(ElementIntersectsFilter* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.ElementIntersectsFilterProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Wraps an ElementIntersectsSolidFilter pointer in ElementIntersectsSolidFilterProxy,
    /// forwarding owned.
    /// </summary>
    internal static unsafe object ElementIntersectsSolidFilterProxy_ElementIntersectsSolidFilter_Creator(ElementIntersectsSolidFilter* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.ElementIntersectsSolidFilterProxy(pNativeObj, owned);
    }

    /// <summary>
    /// CopyPasteOptionsProxy unwraps to CopyPasteOptions, with the shared null rules.
    /// </summary>
    internal static unsafe void ManagedToNativeCopyPasteOptions(Autodesk.Revit.Proxy.DB.CopyPasteOptionsProxy managedObj, CopyPasteOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Revit\\RevitDBAPI\\inc\\APICopyPasteOptionsProxyTypeConverter.h", 75, "APICopyPasteOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (CopyPasteOptions*)managedObj.getNativeObjectAsCopyPasteOptions();
        }
    }

    /// <summary>
    /// LineProxy unwraps to GLine through the const accessor, in the same pattern as
    /// ManagedToNativeConstCurve.
    /// </summary>
    internal static unsafe void ManagedToNativeConstLine(Autodesk.Revit.Proxy.DB.LineProxy managedObj, GLine** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGLineProxyTypeConverter.h", 99, "APIGLineProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (GLine*)managedObj.getNativeObjectAsConstGLine();
        }
    }

    /// <summary>
    /// This uses the same flag scheme as ReleaseDimensionEqualityLabelFormatting. Bit value 1 asks
    /// for the storage to be freed, and bit value 4 picks the sized delete over FreePlane. For
    /// example, flags 5 frees 128 bytes through delete, and flags 0 only runs DestroyPlane.
    /// </summary>
    internal static unsafe void* ReleasePlane(Plane* nativeObj, uint flags)
    {
        // The destructor runs first on every call, whatever the flags, so no path frees the Plane
        // before it is destroyed.
        DestroyPlane(nativeObj);
        if ((flags & 1u) != 0u)
        {
            if ((flags & 4u) == 0u)
            {
                FreePlane(nativeObj);
            }
            else
            {
                delete(nativeObj, 128ul);
            }
        }
        // The input pointer is returned unchanged. After a free under bit value 1 it points to
        // released memory, so it can only serve as an address.
        return nativeObj;
    }

    /// <summary>
    /// PlaneProxy unwraps to Plane. A Plane obtained this way is a different path from
    /// ReleasePlane, which receives a native pointer directly.
    /// </summary>
    internal static unsafe void ManagedToNativePlane(Autodesk.Revit.Proxy.DB.PlaneProxy managedObj, Plane** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIPlaneProxyTypeConverter.h", 73, "APIPlaneProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (Plane*)managedObj.getNativeObjectAsPlane();
        }
    }

    /// <summary>
    /// TransformProxy maps to NativeTransform, and the accessor used is getNativeObjectAsTrf. A
    /// null proxy follows the same AllowNull rule as the rest.
    /// </summary>
    internal static unsafe void ManagedToNativeTransform(Autodesk.Revit.Proxy.DB.TransformProxy managedObj, NativeTransform** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Foundation\\UtilityAPI\\inc\\APITrfProxyTypeConverter.h", 70, "APITrfProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (NativeTransform*)managedObj.getNativeObjectAsTrf();
        }
    }

    /// <summary>
    /// ExtrusionProxy wraps an ExtrusionElem pointer; the names differ, and owned is forwarded
    /// unchanged.
    /// </summary>
    internal static unsafe object ExtrusionProxy_ExtrusionElem_Creator(ExtrusionElem* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.ExtrusionProxy(pNativeObj, owned);
    }

    /// <summary>
    /// CurveLoopProxy unwraps to CurveLoop with the shared null handling.
    /// </summary>
    internal static unsafe void ManagedToNativeCurveLoop(Autodesk.Revit.Proxy.DB.CurveLoopProxy managedObj, CurveLoop** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj is null)
        {
            if (!(convParam is null))
            {
                if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
                {
                    *nativeObj = null;
                    return;
                }

                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APICurveLoopProxyTypeConverter.h", 79, "APICurveLoopProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
        }
        else
        {
            *nativeObj = (CurveLoop*)managedObj.getNativeObjectAsCurveLoop();
        }
    }

    /// <summary>
    /// Wraps a FaceSplitter pointer in FaceSplitterProxy with the caller's owned flag.
    /// </summary>
    internal static unsafe object FaceSplitterProxy_FaceSplitter_Creator(FaceSplitter* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.FaceSplitterProxy(pNativeObj, owned);
    }

    internal static unsafe void ReleaseStdHandle(StdHandle* handle)
    {
    }

    /// <summary>
    /// GeomCombinationProxy is created from a FamilyGeomCombination pointer.
    /// </summary>
    internal static unsafe object GeomCombinationProxy_FamilyGeomCombination_Creator(FamilyGeomCombination* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.GeomCombinationProxy(pNativeObj, owned);
    }

    /// <summary>
    /// FilledRegionTypeProxy wraps a FilledRegionAttributes pointer, not a type object of matching
    /// name.
    /// </summary>
    internal static unsafe object FilledRegionTypeProxy_FilledRegionAttributes_Creator(FilledRegionAttributes* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.FilledRegionTypeProxy(pNativeObj, owned);
    }

    /// <summary>
    /// Stores zero into the first eight bytes of block by writing it as a long; any bytes beyond
    /// those eight are left untouched. The block must span at least eight bytes. The same pointer
    /// is returned, so the call can be used inside an expression.
    /// </summary>
    internal static unsafe SignalWeir* ZeroInitializeBlock(SignalWeir* block)
    {
        *(long*)block = 0L;
        return block;
    }

    /// <summary>
    /// Wraps a FilledRegion pointer in FilledRegionProxy and forwards owned.
    /// </summary>
    internal static unsafe object FilledRegionProxy_FilledRegion_Creator(FilledRegion* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.FilledRegionProxy(pNativeObj, owned);
    }

    /// <summary>
    /// GenericFormProxy is built from a GenSweep pointer, so the managed and native names differ.
    /// </summary>
    internal static unsafe object GenericFormProxy_GenSweep_Creator(GenSweep* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
    {
        return new Autodesk.Revit.Proxy.DB.GenericFormProxy(pNativeObj, owned);
    }
}
