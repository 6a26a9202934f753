/*
 * Converts between managed proxy objects and native objects for site, grid, HVAC load, image,
 * import, tag, lighting, annotation and path types, using four kinds of static routine. ToNative
 * converters write a proxy's native pointer into a caller's slot and treat a null proxy according
 * to a conversion option. Creator functions wrap a native pointer in a new proxy and pass the
 * caller's ownership flag through. NativeTo converters take the pointer out of a slot, empty the
 * slot and make the new proxy the owner. Dispose routines run a native destructor and then free
 * the memory or not, depending on bits in a flags word. No state is shared between calls; each
 * routine acts only on the pointers it is given.
 */
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.Analysis;
using Autodesk.Revit.Proxy.DB.Lighting;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Runtime;

internal partial class Module1
{
  /// <summary>
  /// Stores the native site object behind managedObj into *nativeObj. The ToNative converters in
  /// this class all have this shape, so the null rules noted here apply to each of them.
  /// </summary>
  internal static unsafe void ConvertSiteLocationToNative(
    SiteLocationProxy managedObj,
    GeoSite** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    // A null proxy has three outcomes. With no convParam, nothing is written and *nativeObj keeps
    // whatever the caller placed there. With an option that permits null, a zero pointer is
    // written. With any other option, the method throws.
    if (managedObj == null)
    {
      if (convParam != null)
      {
        // Only eUseNullAsNative allows a null proxy. Any other option throws before the zero
        // write, and the exception carries convParam.ArgName and convParam's string form so the
        // error points at the caller's argument.
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIGeoSiteProxyTypeConverter.h", 79, "APIGeoSiteProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsGeoSite();
  }

  /// <summary>
  /// Converts a project position proxy to its native pointer under the same three-way null rule as
  /// the site converter. The write goes through a long pointer, so it stores all 8 bytes of the
  /// slot.
  /// </summary>
  internal static unsafe void ConvertProjectPositionToNative(
    ProjectPositionProxy managedObj,
    ProjectPosition** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIProjectPositionProxyTypeConverter.h", 70, "APIProjectPositionProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsProjectPosition();
  }

  /// <summary>
  /// Wraps a native geo location in a ProjectLocationProxy. owned is passed through unchanged, so
  /// the caller decides whether the proxy takes responsibility for the native object. Returning
  /// object lets every creator share one signature shape.
  /// </summary>
  internal static unsafe object ProjectLocationProxy_GeoLocation_Creator(
    GeoLocation* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new ProjectLocationProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Builds a SiteLocationProxy around a native GeoSite. This is the reverse of
  /// ConvertSiteLocationToNative.
  /// </summary>
  internal static unsafe object SiteLocationProxy_GeoSite_Creator(
    GeoSite* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new SiteLocationProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Wraps native grid attributes in a GridTypeProxy. The bool is marshalled as a single byte
  /// because of the U1 attribute.
  /// </summary>
  internal static unsafe object GridTypeProxy_GridAttributes_Creator(
    GridAttributes* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new GridTypeProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Grid converter. For example, a null managedObj with an eUseNullAsNative option stores 0 in
  /// *nativeObj. A null managedObj with a null convParam leaves *nativeObj untouched.
  /// </summary>
  internal static unsafe void ConvertGridToNative(
    GridProxy managedObj,
    Grid** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIGridProxyTypeConverter.h", 79, "APIGridProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsGrid();
  }

  /// <summary>
  /// A native GridChain is exposed through MultiSegmentGridProxy, so the proxy name and the native
  /// type name differ here.
  /// </summary>
  internal static unsafe object MultiSegmentGridProxy_GridChain_Creator(
    GridChain* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new MultiSegmentGridProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Wraps a native Grid. This is the reverse of ConvertGridToNative.
  /// </summary>
  internal static unsafe object GridProxy_Grid_Creator(
    Grid* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new GridProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Creates the proxy for a native HVAC load building type element, passing the ownership flag
  /// through.
  /// </summary>
  internal static unsafe object HVACLoadBuildingTypeProxy_HVACLoadBuildingTypeElem_Creator(
    HVACLoadBuildingTypeElem* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new HVACLoadBuildingTypeProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Creates the proxy for a native HVAC load space type element. It follows the same pattern as
  /// the building type creator above.
  /// </summary>
  internal static unsafe object HVACLoadSpaceTypeProxy_HVACLoadSpaceTypeElem_Creator(
    HVACLoadSpaceTypeElem* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new HVACLoadSpaceTypeProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Creates the proxy for a native HVAC load type element.
  /// </summary>
  internal static unsafe object HVACLoadTypeProxy_HVACLoadTypeElem_Creator(
    HVACLoadTypeElem* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new HVACLoadTypeProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Wraps a native hemispherical light distribution. This is one of the light distribution
  /// creators in this class.
  /// </summary>
  internal static unsafe object HemisphericalLightDistributionProxy_HemisphericalLightDistribution_Creator(
    HemisphericalLightDistribution* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new HemisphericalLightDistributionProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Converts image placement options to native under the usual null rules. Its exception
  /// identifier differs from the others only in the header and position it names.
  /// </summary>
  internal static unsafe void ConvertImagePlacementOptionsToNative(
    ImagePlacementOptionsProxy managedObj,
    ImagePlacementOptions** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIImagePlacementOptionsProxyTypeConverter.h", 83, "APIImagePlacementOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsImagePlacementOptions();
  }

  /// <summary>
  /// Wraps a native ImageInstance in an ImageInstanceProxy.
  /// </summary>
  internal static unsafe object ImageInstanceProxy_ImageInstance_Creator(
    ImageInstance* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new ImageInstanceProxy(pNativeObj, owned);
  }

  /// <summary>
  /// A native ImageSymbol is exposed as ImageTypeProxy.
  /// </summary>
  internal static unsafe object ImageTypeProxy_ImageSymbol_Creator(
    ImageSymbol* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new ImageTypeProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Converts an external resource reference proxy to its native pointer. A null proxy throws
  /// unless the option is eUseNullAsNative.
  /// </summary>
  internal static unsafe void ConvertExternalResourceReferenceToNative(
    ExternalResourceReferenceProxy managedObj,
    ExternalResourceReference** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIExternalResourceReferenceProxyTypeConverter.h", 83, "APIExternalResourceReferenceProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsExternalResourceReference();
  }

  /// <summary>
  /// Runs the ImageTypeOptions destructor and frees the memory with a sized delete of 136 only when
  /// bit 1 of flags is set. This routine tests bit 1 only, so flags 1 and 5 behave the same here.
  /// </summary>
  internal static unsafe void* DisposeImageTypeOptions(ImageTypeOptions* h, uint flags)
  {
    DestroyImageTypeOptions(h);
    // Example: flags 0 runs only the destructor and leaves the storage with the caller. Flags 1
    // runs the destructor and then deletes.
    if ((flags & 1u) != 0u)
    {
      delete(h, 136UL);
    }
    // h is returned whether or not it was freed. When bit 1 was set, the returned address no
    // longer refers to live memory and must not be dereferenced.
    return h;
  }

  /// <summary>
  /// Converts DGN import options to native. This is the first of four import option converters with
  /// the same null behaviour.
  /// </summary>
  internal static unsafe void ConvertDgnImportOptionsToNative(
    DGNImportOptionsProxy managedObj,
    DGNImportOptions** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIDGNImportOptionsProxyTypeConverter.h", 79, "APIDGNImportOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsDGNImportOptions();
  }

  /// <summary>
  /// Converts DWG import options to native. It follows the same rules as the DGN converter above.
  /// </summary>
  internal static unsafe void ConvertDwgImportOptionsToNative(
    DWGImportOptionsProxy managedObj,
    DWGImportOptions** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIDWGImportOptionsProxyTypeConverter.h", 79, "APIDWGImportOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsDWGImportOptions();
  }

  /// <summary>
  /// Converts SAT import options to native.
  /// </summary>
  internal static unsafe void ConvertSatImportOptionsToNative(
    SATImportOptionsProxy managedObj,
    SATImportOptions** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Revit\\RevitDBAPI\\inc\\APISATImportOptionsProxyTypeConverter.h", 79, "APISATImportOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsSATImportOptions();
  }

  /// <summary>
  /// Converts SKP import options to native. A null proxy with a non-null convParam throws unless
  /// the option permits null.
  /// </summary>
  internal static unsafe void ConvertSkpImportOptionsToNative(
    SKPImportOptionsProxy managedObj,
    SKPImportOptions** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Revit\\RevitDBAPI\\inc\\APISKPImportOptionsProxyTypeConverter.h", 79, "APISKPImportOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsSKPImportOptions();
  }

  /// <summary>
  /// Tears down a native LinkLoadResult in place and optionally releases its storage, returning the
  /// same address.
  /// </summary>
  internal static unsafe void* DisposeLinkLoadResult(LinkLoadResult* h, uint flags)
  {
    // The destructor always runs first, in every flags case, so any freeing below acts on an
    // already destroyed object.
    DestroyLinkLoadResult(h);
    // Bit 1 of flags decides whether the memory is released after destruction. When it is clear,
    // only the destructor runs and the storage stays with the caller. When it is set, bit 4
    // chooses how to free it: FreeLinkLoadResult when bit 4 is clear, sized delete when it is set.
    // Only bits 1 and 4 are tested, so other bits never change the outcome.
    if ((flags & 1u) != 0u)
    {
      // Worked example: flags 3 gives 3&1=1 and 3&4=0, so FreeLinkLoadResult is used. Flags 5
      // gives 5&4=4, so delete is called with 256.
      if ((flags & 4u) == 0u)
        FreeLinkLoadResult(h);
      else
        delete(h, 256UL);
    }
    return h;
  }

  /// <summary>
  /// Wraps a native ImportInstance in its proxy, with the ownership flag supplied by the caller.
  /// </summary>
  internal static unsafe object ImportInstanceProxy_ImportInstance_Creator(
    ImportInstance* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new ImportInstanceProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Wraps a native IndependentTag in its proxy.
  /// </summary>
  internal static unsafe object IndependentTagProxy_IndependentTag_Creator(
    IndependentTag* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new IndependentTagProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Converts an initial color proxy to native. It pairs with the InitialColor creator below, which
  /// goes the other way.
  /// </summary>
  internal static unsafe void ConvertInitialColorToNative(
    InitialColorProxy managedObj,
    InitialColor** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIInitialColorProxyTypeConverter.h", 79, "APIInitialColorProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsInitialColor();
  }

  /// <summary>
  /// Wraps a native InitialColor, the reverse of ConvertInitialColorToNative.
  /// </summary>
  internal static unsafe object InitialColorProxy_InitialColor_Creator(
    InitialColor* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new InitialColorProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Creates the proxy for a native initial flux intensity. This is one of several initial
  /// intensity kinds handled in this class.
  /// </summary>
  internal static unsafe object InitialFluxIntensityProxy_InitialFluxIntensity_Creator(
    InitialFluxIntensity* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new InitialFluxIntensityProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Creates the proxy for a native initial illuminance intensity.
  /// </summary>
  internal static unsafe object InitialIlluminanceIntensityProxy_InitialIlluminanceIntensity_Creator(
    InitialIlluminanceIntensity* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new InitialIlluminanceIntensityProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Converts the general InitialIntensity proxy to native. The specific intensity kinds have
  /// creators here but no converter of their own in this class.
  /// </summary>
  internal static unsafe void ConvertInitialIntensityToNative(
    InitialIntensityProxy managedObj,
    InitialIntensity** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIInitialIntensityProxyTypeConverter.h", 79, "APIInitialIntensityProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsInitialIntensity();
  }

  /// <summary>
  /// Wraps a native InitialIntensity. This is the reverse of ConvertInitialIntensityToNative.
  /// </summary>
  internal static unsafe object InitialIntensityProxy_InitialIntensity_Creator(
    InitialIntensity* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new InitialIntensityProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Creates the proxy for a native initial luminous intensity.
  /// </summary>
  internal static unsafe object InitialLuminousIntensityProxy_InitialLuminousIntensity_Creator(
    InitialLuminousIntensity* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new InitialLuminousIntensityProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Creates the proxy for a native initial wattage intensity.
  /// </summary>
  internal static unsafe object InitialWattageIntensityProxy_InitialWattageIntensity_Creator(
    InitialWattageIntensity* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new InitialWattageIntensityProxy(pNativeObj, owned);
  }

  /// <summary>
  /// The InsertableObj pointer is cast to ElementType* because that is the type the proxy
  /// constructor takes. The cast only reinterprets the address and does not convert the object.
  /// </summary>
  internal static unsafe object InsertableObjectProxy_InsertableObj_Creator(
    InsertableObj* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new InsertableObjectProxy((ElementType*) pNativeObj, owned);
  }

  /// <summary>
  /// Wraps a native Instance in an InstanceProxy.
  /// </summary>
  internal static unsafe object InstanceProxy_Instance_Creator(
    Instance* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new InstanceProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Destroys a native Leader and, when bit 1 of flags is set, frees it with FreeLeader, or with a
  /// sized delete of 144 when bit 4 is also set. Flags 4 alone has bit 1 clear, so only the
  /// destructor runs.
  /// </summary>
  internal static unsafe void* DisposeLeader(Leader* h, uint flags)
  {
    DestroyLeader(h);
    if ((flags & 1u) != 0u)
    {
      if ((flags & 4u) == 0u)
        FreeLeader(h);
      else
        delete(h, 144UL);
    }
    return h;
  }

  /// <summary>
  /// Wraps a native Leader. DisposeLeader above handles the teardown of the same native type.
  /// </summary>
  internal static unsafe object LeaderProxy_Leader_Creator(
    Leader* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new LeaderProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Native level attributes are exposed as LevelTypeProxy.
  /// </summary>
  internal static unsafe object LevelTypeProxy_LevelAttributes_Creator(
    LevelAttributes* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new LevelTypeProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Wraps a native Level in a LevelProxy.
  /// </summary>
  internal static unsafe object LevelProxy_Level_Creator(
    Level* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new LevelProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Converts a light distribution proxy to native under the usual null rules.
  /// </summary>
  internal static unsafe void ConvertLightDistributionToNative(
    LightDistributionProxy managedObj,
    LightDistribution** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APILightDistributionProxyTypeConverter.h", 79, "APILightDistributionProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsLightDistribution();
  }

  /// <summary>
  /// Wraps a native LightDistribution, the reverse of the converter above.
  /// </summary>
  internal static unsafe object LightDistributionProxy_LightDistribution_Creator(
    LightDistribution* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new LightDistributionProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Moves a native LightFamily out of the slot and into a new proxy. An empty slot yields a null
  /// proxy and leaves the slot as it was.
  /// </summary>
  internal static unsafe void ConvertNativeToLightFamily(LightFamilySlot* nativeObj, ref LightFamilyProxy managedObj)
  {
    // The slot is read as a 64-bit value, so any nonzero value is treated as a pointer.
    long num = *(long*) nativeObj;
    if (num == 0L)
    {
      managedObj = null;
    }
    else
    {
      // The pointer is kept in a local before the slot is zeroed, so the address survives the
      // clear. After this step the slot no longer holds the object and only the new proxy refers
      // to it.
      LightFamily* pNativeObj = (LightFamily*) num;
      *(long*) nativeObj = 0L;
      // owned is always true here, unlike the creators, because the object has just been taken out
      // of the slot.
      managedObj = new LightFamilyProxy(pNativeObj, true);
    }
  }

  /// <summary>
  /// Moves a native LightType out of its slot into an owning LightTypeProxy. It follows the same
  /// read, clear and wrap order as ConvertNativeToLightFamily.
  /// </summary>
  internal static unsafe void ConvertNativeToLightType(LightTypeSlot* nativeObj, ref LightTypeProxy managedObj)
  {
    long num = *(long*) nativeObj;
    if (num == 0L)
    {
      managedObj = null;
    }
    else
    {
      LightType* pNativeObj = (LightType*) num;
      *(long*) nativeObj = 0L;
      managedObj = new LightTypeProxy(pNativeObj, true);
    }
  }

  /// <summary>
  /// Destroys a LightFamily and deletes it with size 32 only when bit 1 of flags is set. There is
  /// no bit-4 branch, so bit 4 has no effect here.
  /// </summary>
  internal static unsafe void* DisposeLightFamily(LightFamily* h, uint flags)
  {
    DestroyLightFamily(h);
    if ((flags & 1u) != 0u)
      delete(h, 32UL);
    return h;
  }

  /// <summary>
  /// Moves a native LightGroupManager from its slot into an owning proxy. A zero slot gives null.
  /// </summary>
  internal static unsafe void ConvertNativeToLightGroupManager(LightGroupManagerSlot* nativeObj, ref LightGroupManagerProxy managedObj)
  {
    long num = *(long*) nativeObj;
    if (num == 0L)
    {
      managedObj = null;
    }
    else
    {
      LightGroupManager* pNativeObj = (LightGroupManager*) num;
      *(long*) nativeObj = 0L;
      managedObj = new LightGroupManagerProxy(pNativeObj, true);
    }
  }

  /// <summary>
  /// The unqualified LightGroupProxy is the native pointer type, and the fully qualified
  /// Autodesk.Revit.Proxy.DB.Lighting.LightGroupProxy is the managed wrapper. The namespace
  /// qualification is what tells the two apart in this method.
  /// </summary>
  internal static unsafe void ConvertNativeToLightGroup(LightGroupSlot* nativeObj, ref Autodesk.Revit.Proxy.DB.Lighting.LightGroupProxy managedObj)
  {
    long num = *(long*) nativeObj;
    if (num == 0L)
    {
      managedObj = null;
    }
    else
    {
      // The native pointer is captured before the slot is cleared on the next line.
      LightGroupProxy* pNativeObj = (LightGroupProxy*) num;
      *(long*) nativeObj = 0L;
      // The managed wrapper is created as owner of the native group.
      managedObj = new Autodesk.Revit.Proxy.DB.Lighting.LightGroupProxy(pNativeObj, true);
    }
  }

  /// <summary>
  /// Destroys a LightGroupManager and, when bit 1 is set, deletes it with size 24. The pointer is
  /// returned either way.
  /// </summary>
  internal static unsafe void* DisposeLightGroupManager(LightGroupManager* h, uint flags)
  {
    DestroyLightGroupManager(h);
    if ((flags & 1u) != 0u)
      delete(h, 24UL);
    return h;
  }

  /// <summary>
  /// Takes the native LightGroupProxy pointer type, not the managed wrapper. It deletes with size
  /// 32 when bit 1 is set.
  /// </summary>
  internal static unsafe void* DisposeLightGroup(LightGroupProxy* h, uint flags)
  {
    DestroyLightGroup(h);
    if ((flags & 1u) != 0u)
      delete(h, 32UL);
    return h;
  }

  /// <summary>
  /// Converts a light shape proxy to native under the usual null rules.
  /// </summary>
  internal static unsafe void ConvertLightShapeToNative(
    LightShapeProxy managedObj,
    LightShape** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APILightShapeProxyTypeConverter.h", 79, "APILightShapeProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsLightShape();
  }

  /// <summary>
  /// Wraps a native LightShape.
  /// </summary>
  internal static unsafe object LightShapeProxy_LightShape_Creator(
    LightShape* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new LightShapeProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Converts a loss factor proxy to native. It pairs with the LossFactor creator further down.
  /// </summary>
  internal static unsafe void ConvertLossFactorToNative(
    LossFactorProxy managedObj,
    LossFactor** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APILossFactorProxyTypeConverter.h", 79, "APILossFactorProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsLossFactor();
  }

  /// <summary>
  /// Destroys a LightType and, only when bit 1 is set, deletes it with size 24.
  /// </summary>
  internal static unsafe void* DisposeLightType(LightType* h, uint flags)
  {
    DestroyLightType(h);
    if ((flags & 1u) != 0u)
      delete(h, 24UL);
    return h;
  }

  /// <summary>
  /// Wraps a native LineAndTextAttrSymbol in its proxy.
  /// </summary>
  internal static unsafe object LineAndTextAttrSymbolProxy_LineAndTextAttrSymbol_Creator(
    LineAndTextAttrSymbol* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new LineAndTextAttrSymbolProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Wraps a native LineLightShape in its proxy.
  /// </summary>
  internal static unsafe object LineLightShapeProxy_LineLightShape_Creator(
    LineLightShape* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new LineLightShapeProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Wraps a native LossFactor, the reverse of ConvertLossFactorToNative.
  /// </summary>
  internal static unsafe object LossFactorProxy_LossFactor_Creator(
    LossFactor* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new LossFactorProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Converts a multi-reference annotation type proxy to native. A null proxy throws unless
  /// eUseNullAsNative is set.
  /// </summary>
  internal static unsafe void ConvertMultiReferenceAnnotationTypeToNative(
    MultiReferenceAnnotationTypeProxy managedObj,
    MultiReferenceAnnotationType** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIMultiReferenceAnnotationTypeProxyTypeConverter.h", 79, "APIMultiReferenceAnnotationTypeProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsMultiReferenceAnnotationType();
  }

  /// <summary>
  /// Destroys MultiReferenceAnnotationOptions and deletes it with size 136 when bit 1 is set. Bit 4
  /// is not tested.
  /// </summary>
  internal static unsafe void* DisposeMultiReferenceAnnotationOptions(MultiReferenceAnnotationOptions* h, uint flags)
  {
    DestroyMultiReferenceAnnotationOptions(h);
    if ((flags & 1u) != 0u)
      delete(h, 136UL);
    return h;
  }

  /// <summary>
  /// Converts multi-reference annotation options to native. It pairs with the dispose routine
  /// above, which handles the same native type.
  /// </summary>
  internal static unsafe void ConvertMultiReferenceAnnotationOptionsToNative(
    MultiReferenceAnnotationOptionsProxy managedObj,
    MultiReferenceAnnotationOptions** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam != null)
      {
        if (convParam.Option != ManagedProxyToNativeOption.eUseNullAsNative)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("D:\\Ship\\2021_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APIMultiReferenceAnnotationOptionsProxyTypeConverter.h", 83, "APIMultiReferenceAnnotationOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
        *(long*) nativeObj = 0L;
      }
    }
    else
      *(long*) nativeObj = managedObj.getNativeObjectAsMultiReferenceAnnotationOptions();
  }

  /// <summary>
  /// Wraps a native MultiReferenceAnnotation.
  /// </summary>
  internal static unsafe object MultiReferenceAnnotationProxy_MultiReferenceAnnotation_Creator(
    MultiReferenceAnnotation* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new MultiReferenceAnnotationProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Wraps a native MultiReferenceAnnotationType, the reverse of its ToNative converter above.
  /// </summary>
  internal static unsafe object MultiReferenceAnnotationTypeProxy_MultiReferenceAnnotationType_Creator(
    MultiReferenceAnnotationType* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new MultiReferenceAnnotationTypeProxy(pNativeObj, owned);
  }

  /// <summary>
  /// Destroys an OrdinateDimSetting and, when bit 1 is set, frees it with FreeOrdinateDimSetting,
  /// or with a sized delete of 32 when bit 4 is also set. Example: flags 5 gives delete with 32,
  /// and flags 1 gives FreeOrdinateDimSetting.
  /// </summary>
  internal static unsafe void* DisposeOrdinateDimSetting(OrdinateDimSetting* h, uint flags)
  {
    DestroyOrdinateDimSetting(h);
    if ((flags & 1u) != 0u)
    {
      if ((flags & 4u) == 0u)
        FreeOrdinateDimSetting(h);
      else
        delete(h, 32UL);
    }
    return h;
  }

  /// <summary>
  /// Wraps a native Path3d in a Path3dProxy, passing the ownership flag through.
  /// </summary>
  internal static unsafe object Path3dProxy_Path3d_Creator(
    Path3d* pNativeObj,
    [MarshalAs(UnmanagedType.U1)] bool owned)
  {
    return new Path3dProxy(pNativeObj, owned);
  }
}
