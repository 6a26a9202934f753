/*
 * Runs the ControlRevit helpers in sequence against sample.rvt and sample.rfa and prints each
 * return value next to the state read back from the document. Later calls build on earlier ones.
 * The loaded family feeds the four instance calls. Instances a and b are then moved, rotated,
 * given new parameter values and grouped. The 建物名 project parameter is set, then created, then set
 * again. Family-editor calls run on a second document opened from the .rfa.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ControlRevit;

namespace ControlRevitExample
{
    /// <summary>
    /// Calls each ControlRevit helper once on the stand-in project and family files shipped beside
    /// it, printing what each returned and what changed in the document.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            // Both sample files, and params.txt used as the shared parameter file, are resolved
            // against the executable's folder rather than the working directory.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            var app = new Application();
            Document doc = app.OpenDocumentFile(Path.Combine(dir, "sample.rvt"));
            var uidoc = new UIDocument(doc);
            var prj = new ProjectControl();
            var fam = new FamilyControl();

            Family family = prj.LoadFamily(doc, Path.Combine(dir, "sample.rfa"));
            Console.WriteLine($"LoadFamily: {family.Name}, symbols {string.Join(", ", family.GetFamilySymbolIds().Select(id => doc.GetElement(id).Name))}");
            // The same .rfa is loaded a second time through FamilyControl; a null return prints as
            // "null" instead of throwing.
            Console.WriteLine($"FamilyControl.LoadFamily again (already loaded): {fam.LoadFamily(doc, Path.Combine(dir, "sample.rfa"))?.Name ?? "null"}");

            FamilyInstance a = prj.CreateInstance(doc, family, new XYZ(10, 20, 0));
            FamilyInstance b = prj.CreateInstance(doc, family, "Type A", new XYZ(5, 5, 0));
            FamilyInstance c = fam.CreateInstance(doc, family, new XYZ(0, 0, 3));
            FamilyInstance d = fam.CreateInstanceWithRot(doc, family, new XYZ(1, 1, 0), 90);
            foreach (FamilyInstance fi in new[] { a, b, c, d })
            {
                // The cast assumes point-based instances; an instance located by a curve would
                // throw InvalidCastException here.
                Console.WriteLine($"instance {fi.Id}: {fi.Symbol.Name} at {((LocationPoint)fi.Location).Point}");
            }

            // Interpolation is evaluated left to right, so the point is read after Moveinstance
            // has run.
            Console.WriteLine($"Moveinstance: {fam.Moveinstance(doc, a, new XYZ(12, 20, 0))} -> {((LocationPoint)a.Location).Point}");
            // The axis is a vertical line through the point a was just moved to, and the angle is
            // π/2 radians, whereas CreateInstanceWithRot above was given 90.
            Console.WriteLine($"RotateInstance 90°: {fam.RotateInstance(doc, a, Line.CreateBound(new XYZ(12, 20, 0), new XYZ(12, 20, 1)), Math.PI / 2)}");
            Console.WriteLine($"Left plane: X {fam.GetRefPlanePosition_X(doc, a, "Left"):0.###} Y {fam.GetRefPlanePosition_Y(doc, a, "Left"):0.###}, Front Z {fam.GetRefPlanePosition_Z(doc, a, "Front"):0.###}");

            Console.WriteLine($"ChangeTypeParameter モデル: {prj.ChangeTypeParameter(doc, b, "モデル", "A-2")} -> {b.Symbol.LookupParameter("モデル").AsString()}");
            Console.WriteLine($"ChangeInstanceParameter 記号: {prj.ChangeInstanceParameter(doc, b, "記号", "AC-1")} -> {b.LookupParameter("記号").AsString()}");
            Console.WriteLine($"CreatePointLoad: {prj.CreatePointLoad(doc, new XYZ(1, 2, 3), new XYZ(0, 0, -10))?.Point}");
            Group group = prj.CreateGroup(doc, doc.Create, new[] { a.Id, b.Id });
            Console.WriteLine($"CreateGroup: {string.Join(", ", group.GetMemberIds())}");

            Console.WriteLine($"SwitchViewPlan: {prj.SwitchViewPlan(uidoc, doc)} -> {uidoc.ActiveView.Name}");
            Console.WriteLine($"GetViewPlanHeight RF: {prj.GetViewPlanHeight(uidoc, doc, "RF")}");

            string shared = Path.Combine(dir, "params.txt");
            // This runs before 建物名 is created, so its result shows how the setter reports a
            // parameter that does not exist yet.
            Console.WriteLine($"SetProjectInfoItem 建物名 before it exists: {prj.SetProjectInfoItem(doc, "建物名", "x")}");
            Console.WriteLine($"CreateProjectInfoItem 建物名: {prj.CreateProjectInfoItem(doc, "建物名", "本社ビル", BuiltInParameterGroup.PG_DATA, BuiltInCategory.OST_ProjectInformation, shared)}");
            Console.WriteLine($"SetProjectInfoItem 建物名: {prj.SetProjectInfoItem(doc, "建物名", "新本社ビル")} -> {doc.ProjectInformation.LookupParameter("建物名").AsString()}");
            // GetElement with a string looks the element up by UniqueId; ?. prints nothing when
            // the space lacks the parameter.
            Console.WriteLine($"CreateSpaceItem 床面積: {prj.CreateSpaceItem(doc, "床面積", "0", BuiltInParameterGroup.PG_DATA, BuiltInCategory.OST_MEPSpaces, shared)} -> space has {doc.GetElement("space-101").LookupParameter("床面積")?.AsValueString()}");
            // Last throws InvalidOperationException if no measurable spec's TypeId contains
            // "frequency".
            ForgeTypeId frequency = UnitUtils.GetAllMeasurableSpecs().Last(s => s.TypeId.Contains("frequency"));
            // The read-back casts assume the global parameter holds a double; any other value type
            // throws InvalidCastException.
            Console.WriteLine($"CreateGlobalParameter 周波数: {prj.CreateGlobalParameter(doc, "周波数", 60, frequency)} -> {((DoubleParameterValue)((GlobalParameter)doc.GetElement(GlobalParametersManager.FindByName(doc, "周波数"))).GetValue()).Value}");

            Document famDoc = app.OpenDocumentFile(Path.Combine(dir, "sample.rfa"));
            // The printed number is the current type's raw value from FamilyManager, shown with an
            // ft suffix rather than in the mm of the label.
            Console.WriteLine($"ChangeParameter 幅 1000 mm: {fam.ChangeParameter(famDoc, "幅", "1000")} -> {famDoc.FamilyManager.CurrentType.AsDouble(famDoc.FamilyManager.get_Parameter("幅")):0.####} ft");
            Console.WriteLine($"ChangeParameter 冷房能力 2 kW: {fam.ChangeParameter(famDoc, "冷房能力", "2")} -> {famDoc.FamilyManager.CurrentType.AsDouble(famDoc.FamilyManager.get_Parameter("冷房能力"))}");
            Console.WriteLine($"DeleteFamilyType: {fam.DeleteFamilyType(famDoc, "AB-123")} -> types {string.Join(", ", famDoc.FamilyManager.Types.Select(t => t.Name))}");
            Console.WriteLine($"ErrorMessage: {prj.ErrorMessage?.Message ?? "none"}");
        }
    }
}
