// Stand-in of the CAD host's file format: project (.rvt) and family (.rfa) documents of the
// in-memory model load from and save to plain XML, values in internal units (feet, square feet,
// cubic feet, kelvin).
//   <Project>
//     <Element class="ProjectInfo|ViewPlan|Wall|GlobalParameter" category="MEPSpaces" name="" uniqueId=""
//              x="" y="" z="" viewType="FloorPlan" spec="frequency" value="">
//       <Parameter name="" storage="String|Double|Integer" spec="length|area|volume|temperature|number"
//                  guid="" value=""/>
//     </Element>
//   </Project>
//   <Family category="MechanicalEquipment">
//     <Parameter name="" storage="" unit="mm|kW|W|V|m3/h" instance="true|false"/>
//     <Type name=""><Value name="" value=""/></Type>
//     <ReferencePlane name="" x="" y="" z=""/>
//   </Family>
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Reads and writes the model's XML files, with values in internal units, parsed and written in
    /// the invariant culture. Load builds a family document from its Parameter, Type and
    /// ReferencePlane nodes, or a project from its Element nodes and their parameters. It adds a
    /// project information element when the loaded project reports none. Save writes the family
    /// data back, or only the project elements that are exactly Element or of the ProjectInfo,
    /// ViewPlan, Wall and GlobalParameter classes, leaving out ElementId values.
    /// </summary>
    internal static class XmlStore
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        internal static Document Load(Autodesk.Revit.ApplicationServices.Application app, string path)
        {
            XElement root = XDocument.Load(path).Root;
            bool isFamily = root.Name.LocalName == "Family";
            var doc = new Document(app, path, isFamily);
            if (isFamily)
            {
                doc.FamilyCategory = Bic((string)root.Attribute("category") ?? "MechanicalEquipment");
                foreach (XElement p in root.Elements("Parameter"))
                {
                    doc.FamilyManager.Parameters.Add(new FamilyParameter(Definition(p), (bool?)p.Attribute("instance") ?? false, UnitUtils.UnitOf((string)p.Attribute("unit"))));
                }
                foreach (XElement t in root.Elements("Type"))
                {
                    var type = new FamilyType((string)t.Attribute("name"));
                    foreach (XElement v in t.Elements("Value"))
                    {
                        FamilyParameter fp = doc.FamilyManager.get_Parameter((string)v.Attribute("name"));
                        type.Values[fp.Definition.Name] = Parse(fp.StorageType, (string)v.Attribute("value"));
                    }
                    doc.FamilyManager.TypeList.Add(type);
                }
                foreach (XElement r in root.Elements("ReferencePlane"))
                {
                    doc.ReferencePlanes.Add(((string)r.Attribute("name"), Point(r)));
                }
                return doc;
            }
            foreach (XElement x in root.Elements("Element"))
            {
                Element e;
                switch ((string)x.Attribute("class"))
                {
                    case "ProjectInfo": e = new ProjectInfo(); break;
                    case "ViewPlan": e = new ViewPlan { ViewType = (ViewType)Enum.Parse(typeof(ViewType), (string)x.Attribute("viewType") ?? "FloorPlan"), Origin = Point(x) }; break;
                    case "Wall": e = new Wall(); break;
                    case "GlobalParameter":
                        string spec = (string)x.Attribute("spec") ?? "number";
                        var g = new GlobalParameter { Spec = UnitUtils.Spec(spec) };
                        g.SetLoadedValue(new DoubleParameterValue((double?)x.Attribute("value") ?? 0));
                        e = g;
                        break;
                    default:
                        e = new Element();
                        if (x.Attribute("x") != null) { e.Location = new LocationPoint(Point(x)); }
                        break;
                }
                e.Name = (string)x.Attribute("name") ?? "";
                e.UniqueId = (string)x.Attribute("uniqueId");
                string category = (string)x.Attribute("category");
                if (category == null && e is ProjectInfo) { category = "ProjectInformation"; }
                if (category == null && e is View) { category = "Views"; }
                if (category != null) { e.Category = Category.Of(Bic(category)); }
                foreach (XElement p in x.Elements("Parameter"))
                {
                    Definition def = Definition(p);
                    string guid = (string)p.Attribute("guid");
                    e.AddParameter(def, guid == null ? (Guid?)null : Guid.Parse(guid), Parse(def.Storage, (string)p.Attribute("value")));
                }
                doc.Place(e);
            }
            if (doc.ProjectInformation == null) { doc.Place(new ProjectInfo { Name = "Project Information", Category = Category.Of(BuiltInCategory.OST_ProjectInformation) }); }
            return doc;
        }

        internal static void Save(Document doc, string path)
        {
            XElement root;
            if (doc.IsFamilyDocument)
            {
                FamilyManager fm = doc.FamilyManager;
                root = new XElement("Family", new XAttribute("category", doc.FamilyCategory.ToString().Replace("OST_", "")),
                    fm.Parameters.Select(p => new XElement("Parameter", new XAttribute("name", p.Definition.Name), new XAttribute("storage", p.StorageType),
                        new XAttribute("unit", UnitName(p.GetUnitTypeId())), new XAttribute("instance", p.IsInstance))),
                    fm.TypeList.Select(t => new XElement("Type", new XAttribute("name", t.Name),
                        t.Values.Where(v => v.Value != null).Select(v => new XElement("Value", new XAttribute("name", v.Key), new XAttribute("value", Text(v.Value)))))),
                    doc.ReferencePlanes.Select(r => new XElement("ReferencePlane", new XAttribute("name", r.Name), PointAttributes(r.Position))));
            }
            else
            {
                root = new XElement("Project", doc.Elements.Where(e => e.GetType() == typeof(Element) || e is ProjectInfo || e is ViewPlan || e is Wall || e is GlobalParameter).Select(e =>
                    new XElement("Element",
                        e.GetType() == typeof(Element) ? null : new XAttribute("class", e.GetType().Name),
                        new XAttribute("name", e.Name), new XAttribute("uniqueId", e.UniqueId),
                        e.Category == null ? null : new XAttribute("category", e.Category.Name),
                        e is View v ? new object[] { new XAttribute("viewType", v.ViewType), PointAttributes(v.Origin) } : null,
                        e.Location is LocationPoint lp ? PointAttributes(lp.Point) : null,
                        e is GlobalParameter g ? new object[] { new XAttribute("spec", g.Spec.TypeId.Replace("spec:", "")), new XAttribute("value", Text(((DoubleParameterValue)g.GetValue()).Value)) } : null,
                        e.OwnParameters.Select(p => new XElement("Parameter", new XAttribute("name", p.Definition.Name), new XAttribute("storage", p.StorageType),
                            p.Definition.Spec == null ? null : new XAttribute("spec", p.Definition.Spec.TypeId.Replace("spec:", "")),
                            p.IsShared ? new XAttribute("guid", p.GUID) : null,
                            p.Value == null || p.Value is ElementId ? null : new XAttribute("value", Text(p.Value)))))));
            }
            new XDocument(root).Save(path);
        }

        static BuiltInCategory Bic(string name) => (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), "OST_" + name);

        static Definition Definition(XElement p)
        {
            var storage = (StorageType)Enum.Parse(typeof(StorageType), (string)p.Attribute("storage") ?? "String");
            string spec = (string)p.Attribute("spec");
            return new Definition((string)p.Attribute("name"), storage, spec == null ? null : UnitUtils.Spec(spec));
        }

        static object Parse(StorageType st, string text)
        {
            if (text == null) { return null; }
            switch (st)
            {
                case StorageType.Double: return double.Parse(text, Inv);
                case StorageType.Integer: return int.Parse(text, Inv);
                case StorageType.String: return text;
                default: return null;
            }
        }

        static string Text(object value) => Convert.ToString(value, Inv);

        static XYZ Point(XElement x) => new XYZ((double?)x.Attribute("x") ?? 0, (double?)x.Attribute("y") ?? 0, (double?)x.Attribute("z") ?? 0);
        static object[] PointAttributes(XYZ p) => new object[] { new XAttribute("x", Text(p.X)), new XAttribute("y", Text(p.Y)), new XAttribute("z", Text(p.Z)) };

        static string UnitName(ForgeTypeId unit) =>
            new[] { "mm", "kW", "W", "V", "m3/h" }.FirstOrDefault(n => UnitUtils.UnitOf(n) == unit) ?? "";
    }
}
