/*
 * Exercises ProjectControl and FamilyControl directly. They run against a hosted project with
 * three plans and two spaces, a family file with three types and a shared-parameter file. Failures
 * come back as false or null, and for ProjectControl the caught exception is kept in ErrorMessage,
 * which the tests check by type. Family-side calls work on a family document opened from the same
 * file; project-side calls work on the project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ControlRevit;
using Xunit;

namespace Tests
{
    public class ControlRevitTests
    {
        /// <summary>
        /// EF-3, the last of the three types, is the default pick. The unit attributes are what
        /// ChangeParameter converts. The Left and Top reference planes are read back relative to an
        /// instance.
        /// </summary>
        const string FamilyXml = @"<Family>
  <Parameter name='モデル' storage='String' />
  <Parameter name='幅' storage='Double' unit='mm' />
  <Parameter name='冷房能力' storage='Double' unit='kW' />
  <Parameter name='消費電力' storage='Double' unit='W' />
  <Parameter name='電圧' storage='Double' unit='V' />
  <Parameter name='風量' storage='Double' unit='m3/h' />
  <Parameter name='製品質量' storage='Double' />
  <Parameter name='台数' storage='Integer' />
  <Parameter name='記号' storage='String' instance='true' />
  <Parameter name='高さ' storage='Double' unit='mm' instance='true' />
  <Type name='AB-1'><Value name='モデル' value='A' /></Type>
  <Type name='CD-2' /><Type name='EF-3' />
  <ReferencePlane name='Left' x='-1' y='0' z='0' /><ReferencePlane name='Top' x='0' y='0' z='2' />
</Family>";

        /// <summary>
        /// A tab-separated shared-parameter file with one group and two parameters, an area and a
        /// text. Each has a fixed GUID that the tests also look up.
        /// </summary>
        static readonly string Shared = Files.Write(Files.Dir(), "params.txt",
            "*GROUP\tID\tNAME\nGROUP\t1\tTemplate\n*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\n" +
            "PARAM\t2e0f4b6c-323f-47da-9698-2a375a150222\t延床面積\tAREA\t\t1\nPARAM\t37ca1813-7f5f-40f9-9859-1f6d43fcc24a\t建物名\tTEXT\t\t1\n");

        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts from a fresh
        /// project with no bindings.
        /// </summary>
        readonly ProjectControl prj = new ProjectControl();
        readonly FamilyControl fam = new FamilyControl();
        readonly Document doc = Files.Open("p.rvt", Files.Project(
            "<Element class='ViewPlan' name='3D' viewType='ThreeD' /><Element class='ViewPlan' name='1F' viewType='FloorPlan' z='1' /><Element class='ViewPlan' name='RF' viewType='FloorPlan' z='30' />",
            Files.Space("s1", "101"), Files.Space("s2", "102")));
        readonly string familyPath = Files.Write(Files.Dir(), "AC.rfa", FamilyXml);

        static XYZ At(FamilyInstance fi) => ((LocationPoint)fi.Location).Point;

        [Fact]
        public void LoadFamily_gives_a_symbol_per_type_and_reloads_through_the_load_options()
        {
            Family family = prj.LoadFamily(doc, familyPath);
            Assert.Equal(new[] { "AB-1", "CD-2", "EF-3" }, family.GetFamilySymbolIds().Select(id => doc.GetElement(id).Name));
            // Loading the same file again returns the same Family. Here FamilyControl's LoadFamily
            // gives null, and so does a path that does not exist.
            Assert.Same(family, prj.LoadFamily(doc, familyPath));
            Assert.Null(fam.LoadFamily(doc, familyPath));
            Assert.Null(prj.LoadFamily(doc, familyPath + ".missing"));
        }

        [Fact]
        public void CreateInstance_places_the_last_symbol_or_the_one_whose_name_holds_the_type_name()
        {
            Family family = prj.LoadFamily(doc, familyPath);
            // With no type name, the last symbol, EF-3, is used. With "CD", the symbol whose name
            // contains it is used. CreateInstanceWithRot also takes the last symbol.
            FamilyInstance last = prj.CreateInstance(doc, family, new XYZ(1, 2, 3));
            FamilyInstance named = prj.CreateInstance(doc, family, "CD", new XYZ(4, 5, 6));
            FamilyInstance rot = fam.CreateInstanceWithRot(doc, family, new XYZ(7, 8, 9), 90);
            Assert.Equal("EF-3", last.Symbol.Name);
            Assert.Equal("CD-2", named.Symbol.Name);
            Assert.Equal("EF-3", rot.Symbol.Name);
            Assert.Equal(5, At(named).Y);
            Assert.Equal(9, At(rot).Z);
            // A null family gives null. A type name that no symbol contains gives null and records
            // an ArgumentException.
            Assert.Null(fam.CreateInstance(doc, null, XYZ.Zero));
            Assert.Null(prj.CreateInstance(doc, family, "ZZ", XYZ.Zero));
            Assert.IsType<ArgumentException>(prj.ErrorMessage);
        }

        [Fact]
        public void DeleteFamilyType_deletes_all_types_but_the_last_and_renames_it()
        {
            Document famDoc = doc.Application.OpenDocumentFile(familyPath);
            // Every type but the last is deleted and the remaining one is renamed. An empty name
            // returns false and leaves NEW-2 as the current type.
            Assert.True(fam.DeleteFamilyType(famDoc, "NEW-1"));
            Assert.Equal(new[] { "NEW-1" }, famDoc.FamilyManager.Types.Select(t => t.Name));
            Assert.True(fam.DeleteFamilyType(famDoc, "NEW-2"));
            Assert.Equal(new[] { "NEW-2" }, famDoc.FamilyManager.Types.Select(t => t.Name));
            Assert.False(fam.DeleteFamilyType(famDoc, ""));
            Assert.Equal("NEW-2", famDoc.FamilyManager.CurrentType.Name);
        }

        /// <summary>
        /// Each stored value is in the foot-based internal unit: 304.8 mm is 1 foot, and 2 kW is
        /// 2000 × 10.76391. 製品質量 has no unit and is stored as given.
        /// </summary>
        [Theory]
        [InlineData("幅", "304.8", 1.0)]
        [InlineData("冷房能力", "2", 21527.82)]
        [InlineData("消費電力", "2", 21.52782)]
        [InlineData("電圧", "100", 1076.391)]
        [InlineData("風量", "1000", 9.80963)]
        [InlineData("製品質量", "12.5", 12.5)]
        public void ChangeParameter_converts_each_unit_it_names(string name, string value, double stored)
        {
            Document famDoc = doc.Application.OpenDocumentFile(familyPath);
            Assert.True(fam.ChangeParameter(famDoc, name, value));
            Assert.Equal(stored, famDoc.FamilyManager.CurrentType.AsDouble(famDoc.FamilyManager.get_Parameter(name)).Value, 6);
        }

        [Fact]
        public void ChangeParameter_sets_text_and_integers_and_fails_on_bad_input()
        {
            Document famDoc = doc.Application.OpenDocumentFile(familyPath);
            FamilyManager fm = famDoc.FamilyManager;
            Assert.True(fam.ChangeParameter(famDoc, "モデル", "X-1"));
            Assert.True(fam.ChangeParameter(famDoc, "台数", "3"));
            Assert.Equal("X-1", fm.CurrentType.AsString(fm.get_Parameter("モデル")));
            Assert.Equal(3, fm.CurrentType.AsInteger(fm.get_Parameter("台数")));
            // A non-number for a length returns false, as does an unknown name. No transaction is
            // left open afterwards.
            Assert.False(fam.ChangeParameter(famDoc, "幅", "wide"));
            Assert.False(fam.ChangeParameter(famDoc, "無い", "1"));
            Assert.False(famDoc.IsModifiable);
        }

        [Fact]
        public void Instances_move_rotate_and_report_their_reference_planes()
        {
            FamilyInstance fi = prj.CreateInstance(doc, prj.LoadFamily(doc, familyPath), new XYZ(1, 1, 0));
            // Moving from (1, 1, 0) to (10, 20, 0) puts the Left plane, at x −1 in the family, at
            // x 9. The Top plane at z 2 reads 2.
            Assert.True(fam.Moveinstance(doc, fi, new XYZ(10, 20, 0)));
            Assert.Equal(9, fam.GetRefPlanePosition_X(doc, fi, "Left"), 9);
            Assert.Equal(2, fam.GetRefPlanePosition_Z(doc, fi, "Top"), 9);
            // A quarter turn about the vertical line through the instance turns Left's (−1, 0)
            // offset into (0, −1), so x reads 10 and y reads 19.
            Assert.True(fam.RotateInstance(doc, fi, Line.CreateBound(new XYZ(10, 20, 0), new XYZ(10, 20, 1)), Math.PI / 2));
            Assert.Equal(10, fam.GetRefPlanePosition_X(doc, fi, "Left"), 9);
            Assert.Equal(19, fam.GetRefPlanePosition_Y(doc, fi, "Left"), 9);
            // An unknown plane gives 0, and no sketch plane is left in the project.
            Assert.Equal(0.0, fam.GetRefPlanePosition_X(doc, fi, "None"));
            Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(SketchPlane)));
        }

        [Fact]
        public void Parameters_point_loads_and_groups()
        {
            FamilyInstance fi = prj.CreateInstance(doc, prj.LoadFamily(doc, familyPath), XYZ.Zero);
            Assert.True(prj.ChangeInstanceParameter(doc, fi, "記号", "AC-1"));
            Assert.Equal("AC-1", fi.LookupParameter("記号").AsString());
            // The partial name モデ finds the モデル type parameter.
            Assert.True(prj.ChangeTypeParameter(doc, fi, "モデ", "B"));
            Assert.Equal("B", fi.Symbol.LookupParameter("モデル").AsString());
            Assert.False(prj.ChangeTypeParameter(doc, fi, "無い", "B"));
            // An unknown type parameter returns false, but an unknown instance parameter throws
            // KeyNotFoundException. Setting 高さ returns false.
            Assert.Throws<KeyNotFoundException>(() => prj.ChangeInstanceParameter(doc, fi, "無い", "x"));
            Assert.False(prj.ChangeInstanceParameter(doc, fi, "高さ", "1"));

            // The point load keeps the force vector given. A group made from one instance holds
            // just that instance.
            Assert.Equal(-5, prj.CreatePointLoad(doc, new XYZ(1, 2, 3), new XYZ(0, 0, -5)).ForceVector.Z);
            Assert.Equal(new[] { fi.Id }, prj.CreateGroup(doc, doc.Create, new[] { fi.Id }).GetMemberIds());
            // An empty id list gives null and records an ArgumentException.
            Assert.Null(prj.CreateGroup(doc, doc.Create, new ElementId[0]));
            Assert.IsType<ArgumentException>(prj.ErrorMessage);
        }

        [Fact]
        public void SwitchViewPlan_goes_to_the_1F_plan_and_plans_give_their_height()
        {
            var uidoc = new UIDocument(doc);
            // Switching goes to the plan named 1F and returns false when there is none.
            // GetViewPlanHeight gives the plan's z, or 0 for an unknown name.
            Assert.True(prj.SwitchViewPlan(uidoc, doc));
            Assert.Equal("1F", uidoc.ActiveView.Name);
            Assert.Equal(30, prj.GetViewPlanHeight(uidoc, doc, "RF"));
            Assert.Equal(0, prj.GetViewPlanHeight(uidoc, doc, "9F"));

            Document no1F = Files.Open("n.rvt", Files.Project("<Element class='ViewPlan' name='3D' viewType='ThreeD' />"));
            Assert.False(prj.SwitchViewPlan(new UIDocument(no1F), no1F));
        }

        [Fact]
        public void Project_information_items_are_bound_from_the_shared_file_then_set()
        {
            // Setting fails before the item is bound. CreateProjectInfoItem binds the item from
            // the shared file and sets the value, so 延床面積 reads back 100.
            Assert.False(prj.SetProjectInfoItem(doc, "建物名", "A"));
            Assert.True(prj.CreateProjectInfoItem(doc, "建物名", "A", BuiltInParameterGroup.PG_DATA, BuiltInCategory.OST_ProjectInformation, Shared));
            Assert.True(prj.CreateProjectInfoItem(doc, "延床面積", "100", BuiltInParameterGroup.PG_DATA, BuiltInCategory.OST_ProjectInformation, Shared));
            Assert.True(prj.SetProjectInfoItem(doc, "建物名", "B"));
            Assert.Equal("B", doc.ProjectInformation.LookupParameter("建物名").AsString());
            Assert.Equal(100, doc.ProjectInformation.get_Parameter(new Guid("2e0f4b6c-323f-47da-9698-2a375a150222")).AsDouble());
            // Setting the area item to "5" returns false, although the item is bound.
            Assert.False(prj.SetProjectInfoItem(doc, "延床面積", "5"));
            // A second creation goes through the existing binding.
            Assert.True(prj.CreateProjectInfoItem(doc, "建物名", "C", BuiltInParameterGroup.PG_DATA, BuiltInCategory.OST_ProjectInformation, Shared));
            // Recreating 建物名 leaves two bindings.
            Assert.Equal(2, doc.ParameterBindings.Size);
        }

        [Fact]
        public void A_project_information_item_missing_from_the_shared_file_rolls_its_binding_back()
        {
            // A name that is not in the shared file records KeyNotFoundException. Non-numeric text
            // for the area records FormatException. Neither call leaves a binding or a parameter.
            Assert.False(prj.CreateProjectInfoItem(doc, "無い", "A", BuiltInParameterGroup.PG_DATA, BuiltInCategory.OST_ProjectInformation, Shared));
            Assert.IsType<KeyNotFoundException>(prj.ErrorMessage);
            Assert.False(prj.CreateProjectInfoItem(doc, "延床面積", "many", BuiltInParameterGroup.PG_DATA, BuiltInCategory.OST_ProjectInformation, Shared));
            Assert.IsType<FormatException>(prj.ErrorMessage);
            Assert.Equal(0, doc.ParameterBindings.Size);
            Assert.Null(doc.ProjectInformation.LookupParameter("延床面積"));
        }

        [Fact]
        public void Space_items_are_bound_to_every_space_and_need_a_space()
        {
            // Binding to spaces sets the value on every space. A second call adds no binding.
            Assert.True(prj.CreateSpaceItem(doc, "延床面積", "0", BuiltInParameterGroup.PG_DATA, BuiltInCategory.OST_MEPSpaces, Shared));
            Assert.All(new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_MEPSpaces), s => Assert.Equal("0 m²", s.LookupParameter("延床面積").AsValueString()));
            Assert.True(prj.CreateSpaceItem(doc, "延床面積", "0", BuiltInParameterGroup.PG_DATA, BuiltInCategory.OST_MEPSpaces, Shared));
            Assert.Equal(1, doc.ParameterBindings.Size);

            Document empty = Files.Open("e.rvt", Files.Project());
            // A project without spaces returns false.
            Assert.False(prj.CreateSpaceItem(empty, "延床面積", "0", BuiltInParameterGroup.PG_DATA, BuiltInCategory.OST_MEPSpaces, Shared));
        }

        [Fact]
        public void CreateGlobalParameter_creates_then_sets_and_refuses_family_documents()
        {
            // The spec is any measurable spec whose id contains "frequency". A second call with an
            // existing name changes its value instead of adding a parameter.
            ForgeTypeId spec = UnitUtils.GetAllMeasurableSpecs().First(s => s.TypeId.Contains("frequency"));
            Assert.True(prj.CreateGlobalParameter(doc, "周波数", 50, spec));
            Assert.True(prj.CreateGlobalParameter(doc, "周波数", 60, spec));
            var g = (GlobalParameter)doc.GetElement(GlobalParametersManager.FindByName(doc, "周波数"));
            Assert.Equal(60, ((DoubleParameterValue)g.GetValue()).Value);
            Assert.Single(GlobalParametersManager.GetAllGlobalParameters(doc));
            Assert.True(prj.CreateGlobalParameter(doc, "電圧", 200, spec));
            // CreateSpaceParameter also adds a global parameter, so the list reads 周波数, 電圧, 相.
            Assert.True(prj.CreateSpaceParameter(doc, "相", 3, ParameterType.Number));
            Assert.Equal(new[] { "周波数", "電圧", "相" }, GlobalParametersManager.GetAllGlobalParameters(doc).Select(id => doc.GetElement(id).Name));
            // On a family document the call returns false and records a NullReferenceException.
            Assert.False(prj.CreateGlobalParameter(doc.Application.OpenDocumentFile(familyPath), "周波数", 50, spec));
            Assert.IsType<NullReferenceException>(prj.ErrorMessage);
        }
    }
}
