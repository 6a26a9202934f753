// Stand-in of the host's proxy layer (namespaces Autodesk.Revit.Proxy.*) that Module1 calls, and the
// native structs it names, written from Module1's calls only: each proxy wraps a native address,
// records whether it owns it, and hands the address back from its getNativeObjectAs... accessor.
using System;

/// <summary>Native objects of the host, opaque here: the stand-in allocates them with Marshal.AllocHGlobal.</summary>
public struct BoundedSpace { }
/// <summary>
/// These native structs have no fields here, so anything Module1 reads or writes through their
/// pointers touches only a bare unmanaged block, not a host object with real contents.
/// </summary>
public struct CopyPasteOptions { }
public struct CurveElementFilter { }
public struct CurveLoop { }
public struct CustomInitialColor { }
public struct DBView3d { }
public struct DBViewAnonDrafting { }
public struct DBViewDrafting { }
public struct DBViewPlan { }
public struct DBViewRendering { }
public struct DBViewSchedule { }
public struct DBViewSection { }
public struct DGNImportOptions { }
public struct DWGImportOptions { }
public struct DatumPlane { }
public struct Dimension { }
public struct DimensionEqualityLabelFormatting { }
public struct DimensionStyle { }
public struct Element { }
public struct ElementIntersectsElementFilter { }
public struct ElementIntersectsFilter { }
public struct ElementIntersectsSolidFilter { }
public struct ElementType { }
public struct ExternalResourceReference { }
public struct ExtrusionElem { }
public struct FaceSplitter { }
public struct FamilyGeomCombination { }
public struct FilledRegion { }
public struct FilledRegionAttributes { }
public struct FormatOptions { }
public struct GBRep { }
public struct GCurve { }
public struct GLine { }
public struct GRenderSettings { }
public struct GenSweep { }
public struct GeoLocation { }
public struct GeoSite { }
public struct Grid { }
public struct GridAttributes { }
public struct GridChain { }
public struct HVACLoadBuildingTypeElem { }
public struct HVACLoadSpaceTypeElem { }
public struct HVACLoadTypeElem { }
public struct HemisphericalLightDistribution { }
public struct ImageInstance { }
public struct ImagePlacementOptions { }
public struct ImageSymbol { }
public struct ImageTypeOptions { }
public struct ImportInstance { }
public struct IndependentTag { }
public struct InitialColor { }
public struct InitialFluxIntensity { }
public struct InitialIlluminanceIntensity { }
public struct InitialIntensity { }
public struct InitialLuminousIntensity { }
public struct InitialWattageIntensity { }
public struct InsertableObj { }
public struct Instance { }
public struct Leader { }
public struct Level { }
public struct LevelAttributes { }
public struct LightDistribution { }
public struct LightFamily { }
public struct LightFamilySlot { }
public struct LightGroupManager { }
public struct LightGroupManagerSlot { }
public struct LightGroupProxy { }
public struct LightGroupSlot { }
public struct LightShape { }
public struct LightType { }
public struct LightTypeSlot { }
public struct LineAndTextAttrSymbol { }
public struct LineLightShape { }
public struct LinkLoadResult { }
public struct LossFactor { }
public struct MultiReferenceAnnotation { }
public struct MultiReferenceAnnotationOptions { }
public struct MultiReferenceAnnotationType { }
public struct NativeTransform { }
public struct OrdinateDimSetting { }
public struct Path3d { }
public struct PlanViewRange { }
public struct Plane { }
public struct ProjectPosition { }
public struct SATImportOptions { }
public struct SKPImportOptions { }
public struct ScheduleSchema { }
public struct SignalWeir { }
public struct SketchPlane { }
public struct StdHandle { }
public struct ViewOrientation3D { }
public struct ViewScheduleExportOptions { }
public struct Viewport { }

namespace Autodesk.Revit.Proxy.DB
{
    public unsafe class InsertableObjectProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public InsertableObjectProxy(global::ElementType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class BoundingBoxXYZProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public BoundingBoxXYZProxy(global::BoundedSpace* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsBoundedSpace() => NativeAddress;
    }
    public unsafe class CopyPasteOptionsProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public CopyPasteOptionsProxy(global::CopyPasteOptions* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsCopyPasteOptions() => NativeAddress;
    }
    public unsafe class CurveElementFilterProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public CurveElementFilterProxy(global::CurveElementFilter* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class CurveLoopProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public CurveLoopProxy(global::CurveLoop* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsCurveLoop() => NativeAddress;
    }
    public unsafe class CurveProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public CurveProxy(global::GCurve* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsConstGCurve() => NativeAddress;
        public long getNativeObjectAsGCurve() => NativeAddress;
    }
    public unsafe class DGNImportOptionsProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public DGNImportOptionsProxy(global::DGNImportOptions* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsDGNImportOptions() => NativeAddress;
    }
    public unsafe class DWGImportOptionsProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public DWGImportOptionsProxy(global::DWGImportOptions* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsDWGImportOptions() => NativeAddress;
    }
    public unsafe class DatumPlaneProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public DatumPlaneProxy(global::DatumPlane* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class DimensionEqualityLabelFormattingProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public DimensionEqualityLabelFormattingProxy(global::DimensionEqualityLabelFormatting* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsDimensionEqualityLabelFormatting() => NativeAddress;
    }
    public unsafe class DimensionProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public DimensionProxy(global::Dimension* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class DimensionTypeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public DimensionTypeProxy(global::DimensionStyle* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ElementIntersectsElementFilterProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ElementIntersectsElementFilterProxy(global::ElementIntersectsElementFilter* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ElementIntersectsFilterProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ElementIntersectsFilterProxy(global::ElementIntersectsFilter* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ElementIntersectsSolidFilterProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ElementIntersectsSolidFilterProxy(global::ElementIntersectsSolidFilter* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ElementProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ElementProxy(global::Element* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsElement() => NativeAddress;
    }
    public unsafe class ExternalResourceReferenceProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ExternalResourceReferenceProxy(global::ExternalResourceReference* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsExternalResourceReference() => NativeAddress;
    }
    public unsafe class ExtrusionProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ExtrusionProxy(global::ExtrusionElem* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class FaceSplitterProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public FaceSplitterProxy(global::FaceSplitter* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class FilledRegionProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public FilledRegionProxy(global::FilledRegion* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class FilledRegionTypeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public FilledRegionTypeProxy(global::FilledRegionAttributes* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class FormatOptionsProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public FormatOptionsProxy(global::FormatOptions* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsFormatOptions() => NativeAddress;
    }
    public unsafe class GenericFormProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public GenericFormProxy(global::GenSweep* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class GeomCombinationProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public GeomCombinationProxy(global::FamilyGeomCombination* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class GridProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public GridProxy(global::Grid* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsGrid() => NativeAddress;
    }
    public unsafe class GridTypeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public GridTypeProxy(global::GridAttributes* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ImageInstanceProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ImageInstanceProxy(global::ImageInstance* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ImagePlacementOptionsProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ImagePlacementOptionsProxy(global::ImagePlacementOptions* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsImagePlacementOptions() => NativeAddress;
    }
    public unsafe class ImageTypeOptionsProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ImageTypeOptionsProxy(global::ImageTypeOptions* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsImageTypeOptions() => NativeAddress;
    }
    public unsafe class ImageTypeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ImageTypeProxy(global::ImageSymbol* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ImageViewProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ImageViewProxy(global::DBViewRendering* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ImportInstanceProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ImportInstanceProxy(global::ImportInstance* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class IndependentTagProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public IndependentTagProxy(global::IndependentTag* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class InstanceProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public InstanceProxy(global::Instance* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class LeaderProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LeaderProxy(global::Leader* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsLeader() => NativeAddress;
    }
    public unsafe class LevelProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LevelProxy(global::Level* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class LevelTypeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LevelTypeProxy(global::LevelAttributes* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class LineAndTextAttrSymbolProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LineAndTextAttrSymbolProxy(global::LineAndTextAttrSymbol* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class LineProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LineProxy(global::GLine* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsConstGLine() => NativeAddress;
    }
    public unsafe class MultiReferenceAnnotationOptionsProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public MultiReferenceAnnotationOptionsProxy(global::MultiReferenceAnnotationOptions* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsMultiReferenceAnnotationOptions() => NativeAddress;
    }
    public unsafe class MultiReferenceAnnotationProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public MultiReferenceAnnotationProxy(global::MultiReferenceAnnotation* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class MultiReferenceAnnotationTypeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public MultiReferenceAnnotationTypeProxy(global::MultiReferenceAnnotationType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsMultiReferenceAnnotationType() => NativeAddress;
    }
    public unsafe class MultiSegmentGridProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public MultiSegmentGridProxy(global::GridChain* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class OrdinateDimensionSettingProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public OrdinateDimensionSettingProxy(global::OrdinateDimSetting* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsOrdinateDimSetting() => NativeAddress;
    }
    public unsafe class Path3dProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public Path3dProxy(global::Path3d* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class PlanViewRangeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public PlanViewRangeProxy(global::PlanViewRange* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsPlanViewRange() => NativeAddress;
    }
    public unsafe class PlaneProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public PlaneProxy(global::Plane* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsPlane() => NativeAddress;
    }
    public unsafe class ProjectLocationProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ProjectLocationProxy(global::GeoLocation* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ProjectPositionProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ProjectPositionProxy(global::ProjectPosition* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsProjectPosition() => NativeAddress;
    }
    public unsafe class RenderingSettingsProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public RenderingSettingsProxy(global::GRenderSettings* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsGRenderSettings() => NativeAddress;
    }
    public unsafe class SATImportOptionsProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public SATImportOptionsProxy(global::SATImportOptions* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsSATImportOptions() => NativeAddress;
    }
    public unsafe class SKPImportOptionsProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public SKPImportOptionsProxy(global::SKPImportOptions* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsSKPImportOptions() => NativeAddress;
    }
    public unsafe class ScheduleDefinitionProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ScheduleDefinitionProxy(global::ScheduleSchema* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class SiteLocationProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public SiteLocationProxy(global::GeoSite* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsGeoSite() => NativeAddress;
    }
    public unsafe class SketchPlaneProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public SketchPlaneProxy(global::SketchPlane* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsSketchPlane() => NativeAddress;
    }
    public unsafe class SolidProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public SolidProxy(global::GBRep* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsConstGBRep() => NativeAddress;
    }
    public unsafe class TransformProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public TransformProxy(global::NativeTransform* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsTrf() => NativeAddress;
    }
    public unsafe class View3DProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public View3DProxy(global::DBView3d* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ViewDraftingProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ViewDraftingProxy(global::DBViewAnonDrafting* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ViewOrientation3DProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ViewOrientation3DProxy(global::ViewOrientation3D* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsViewOrientation3D() => NativeAddress;
    }
    public unsafe class ViewPlanProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ViewPlanProxy(global::DBViewPlan* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ViewScheduleExportOptionsProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ViewScheduleExportOptionsProxy(global::ViewScheduleExportOptions* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsViewScheduleExportOptions() => NativeAddress;
    }
    public unsafe class ViewScheduleProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ViewScheduleProxy(global::DBViewSchedule* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ViewSectionProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ViewSectionProxy(global::DBViewSection* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ViewSheetProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ViewSheetProxy(global::DBViewDrafting* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class ViewportProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public ViewportProxy(global::Viewport* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsViewport() => NativeAddress;
    }
}

namespace Autodesk.Revit.Proxy.DB.Analysis
{
    public unsafe class HVACLoadBuildingTypeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public HVACLoadBuildingTypeProxy(global::HVACLoadBuildingTypeElem* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class HVACLoadSpaceTypeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public HVACLoadSpaceTypeProxy(global::HVACLoadSpaceTypeElem* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class HVACLoadTypeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public HVACLoadTypeProxy(global::HVACLoadTypeElem* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
}

namespace Autodesk.Revit.Proxy.DB.Lighting
{
    public unsafe class CustomInitialColorProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public CustomInitialColorProxy(global::CustomInitialColor* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class HemisphericalLightDistributionProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public HemisphericalLightDistributionProxy(global::HemisphericalLightDistribution* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class InitialColorProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public InitialColorProxy(global::InitialColor* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsInitialColor() => NativeAddress;
    }
    public unsafe class InitialFluxIntensityProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public InitialFluxIntensityProxy(global::InitialFluxIntensity* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class InitialIlluminanceIntensityProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public InitialIlluminanceIntensityProxy(global::InitialIlluminanceIntensity* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class InitialIntensityProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public InitialIntensityProxy(global::InitialIntensity* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsInitialIntensity() => NativeAddress;
    }
    public unsafe class InitialLuminousIntensityProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public InitialLuminousIntensityProxy(global::InitialLuminousIntensity* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class InitialWattageIntensityProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public InitialWattageIntensityProxy(global::InitialWattageIntensity* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class LightDistributionProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LightDistributionProxy(global::LightDistribution* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsLightDistribution() => NativeAddress;
    }
    public unsafe class LightFamilyProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LightFamilyProxy(global::LightFamily* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class LightGroupManagerProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LightGroupManagerProxy(global::LightGroupManager* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class LightGroupProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LightGroupProxy(global::LightGroupProxy* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class LightShapeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LightShapeProxy(global::LightShape* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsLightShape() => NativeAddress;
    }
    public unsafe class LightTypeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LightTypeProxy(global::LightType* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class LineLightShapeProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LineLightShapeProxy(global::LineLightShape* pNativeObj, bool owned) : base(pNativeObj, owned) { }
    }
    public unsafe class LossFactorProxy : Autodesk.Revit.Proxy.Runtime.NativeProxy
    {
        public LossFactorProxy(global::LossFactor* pNativeObj, bool owned) : base(pNativeObj, owned) { }
        public long getNativeObjectAsLossFactor() => NativeAddress;
    }
}
