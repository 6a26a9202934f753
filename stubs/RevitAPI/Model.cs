// Stand-in of the CAD host's API (namespace Autodesk.Revit.DB), written from this project's calls
// only: a plain in-memory model of documents, elements, parameters and transactions. It is not the
// host's API; the host program itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Holds an in-memory model of documents, elements, parameters, locations and transactions that
    /// imitates the host's API. Setting a parameter value, moving a point location or rotating it
    /// first passes an undo action to the owning document's Change method. A transaction's RollBack
    /// runs its recorded undo actions newest first. Element queries go through
    /// FilteredElementCollector, which tests each stored element against every predicate added to
    /// it.
    /// </summary>
    public enum StorageType { None, Integer, Double, String, ElementId }
    /// <summary>
    /// The integer values here are not Revit's own (Revit gives OST_Walls as -2000011), so ids
    /// built from them do not match ids in a real model.
    /// </summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000100,
        OST_Views = -2000101,
        OST_ProjectInformation = -2000102,
        OST_MEPSpaces = -2000103,
        OST_SharedParameters = -2000104,
        OST_MechanicalEquipment = -2000105,
        OST_GenericModel = -2000106,
    }
    public enum BuiltInParameterGroup { INVALID = -1, PG_DATA, PG_TEXT, PG_ENERGY_ANALYSIS, PG_MECHANICAL_HVAC, PG_FLOW }
    public enum ParameterType { Invalid, Number }
    public enum ViewType { Undefined, FloorPlan, CeilingPlan, ThreeD }
    public enum TransactionStatus { Uninitialized, Started, Committed, RolledBack }

    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.######}, {1:0.######}, {2:0.######})", X, Y, Z);
    }

    public class Line
    {
        internal XYZ Start, End;
        /// <summary>
        /// Revit throws when the two points are too close together; this stub accepts any points,
        /// and a zero-length line then gives NaN coordinates in Rotate.
        /// </summary>
        public static Line CreateBound(XYZ start, XYZ end) => new Line { Start = start, End = end };

        /// <summary>Turns p by angle radians about this line (Rodrigues' formula).</summary>
        internal XYZ Rotate(XYZ p, double angle)
        {
            XYZ d = End - Start;
            double len = Math.Sqrt(d.X * d.X + d.Y * d.Y + d.Z * d.Z);
            double kx = d.X / len, ky = d.Y / len, kz = d.Z / len;
            XYZ v = p - Start;
            double c = Math.Cos(angle), s = Math.Sin(angle), dot = kx * v.X + ky * v.Y + kz * v.Z;
            return Start + new XYZ(
                v.X * c + (ky * v.Z - kz * v.Y) * s + kx * dot * (1 - c),
                v.Y * c + (kz * v.X - kx * v.Z) * s + ky * dot * (1 - c),
                v.Z * c + (kx * v.Y - ky * v.X) * s + kz * dot * (1 - c));
        }
    }

    public class Plane
    {
        internal Plane(XYZ origin) { Origin = origin; }
        public XYZ Origin { get; }
    }

    public class ElementId : IEquatable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public static ElementId InvalidElementId { get; } = new ElementId(-1);
        public bool Equals(ElementId other) => !(other is null) && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
        public override string ToString() => IntegerValue.ToString();
    }

    public class Category
    {
        static readonly Dictionary<BuiltInCategory, Category> all = new Dictionary<BuiltInCategory, Category>();
        /// <summary>
        /// A category name here is the enum name without its OST_ prefix, such as
        /// MechanicalEquipment, whereas Revit gives localized display names such as Mechanical
        /// Equipment.
        /// </summary>
        Category(BuiltInCategory bic) { Id = new ElementId((int)bic); Name = bic.ToString().Replace("OST_", ""); }
        public ElementId Id { get; }
        public string Name { get; }
        internal static Category Of(BuiltInCategory bic)
        {
            if (!all.TryGetValue(bic, out Category c)) { all[bic] = c = new Category(bic); }
            return c;
        }
    }

    public class CategorySet : IEnumerable<Category>
    {
        readonly List<Category> items = new List<Category>();
        public bool Insert(Category category)
        {
            if (Contains(category)) { return false; }
            items.Add(category);
            return true;
        }
        public bool Contains(Category category) => items.Any(c => c.Id == category?.Id);
        public IEnumerator<Category> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Spec and unit ids; value equality as the code's comparisons assume.</summary>
    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }
        public string TypeId { get; }
        public bool Equals(ForgeTypeId other) => !(other is null) && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId?.GetHashCode() ?? 0;
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
        public override string ToString() => TypeId;
    }

    public static class UnitTypeId
    {
        /// <summary>
        /// These unit ids, like the spec ids from UnitUtils.Spec, are short strings rather than
        /// Revit's versioned autodesk type ids, so a TypeId taken from the real host never equals
        /// them.
        /// </summary>
        public static ForgeTypeId Millimeters { get; } = new ForgeTypeId("unit:millimeters");
        public static ForgeTypeId Kilowatts { get; } = new ForgeTypeId("unit:kilowatts");
        public static ForgeTypeId Watts { get; } = new ForgeTypeId("unit:watts");
        public static ForgeTypeId Volts { get; } = new ForgeTypeId("unit:volts");
        public static ForgeTypeId CubicMetersPerHour { get; } = new ForgeTypeId("unit:cubicMetersPerHour");
    }

    public static class UnitUtils
    {
        /// <summary>Internal units are feet, square feet, cubic feet and kelvin.</summary>
        static readonly string[] measurable = { "length", "area", "volume", "temperature", "number", "frequency" };
        /// <summary>
        /// Gives only six spec ids, where Revit lists every measurable spec it knows.
        /// </summary>
        public static IList<ForgeTypeId> GetAllMeasurableSpecs() => measurable.Select(Spec).ToList();
        internal static ForgeTypeId Spec(string name) => new ForgeTypeId("spec:" + name);

        /// <summary>A value in internal units shown in metric display units.</summary>
        internal static string Display(ForgeTypeId spec, double v)
        {
            switch (spec?.TypeId)
            {
                case "spec:length": return Format(v * 304.8) + " mm";
                case "spec:area": return Format(v * 0.09290304) + " m²";
                case "spec:volume": return Format(v * 0.028316846592) + " m³";
                case "spec:temperature": return Format(v - 273.15) + " °C";
                case "spec:frequency": return Format(v) + " Hz";
                default: return Format(v);
            }
        }
        internal static string Format(double v) => Math.Round(v, 6).ToString(CultureInfo.InvariantCulture);

        internal static ForgeTypeId UnitOf(string shortName)
        {
            switch (shortName)
            {
                case "mm": return UnitTypeId.Millimeters;
                case "kW": return UnitTypeId.Kilowatts;
                case "W": return UnitTypeId.Watts;
                case "V": return UnitTypeId.Volts;
                case "m3/h": return UnitTypeId.CubicMetersPerHour;
                default: return null;
            }
        }
    }

    public class Definition
    {
        internal Definition(string name, StorageType storage, ForgeTypeId spec) { Name = name; Storage = storage; Spec = spec; }
        public string Name { get; }
        internal StorageType Storage { get; }
        internal ForgeTypeId Spec { get; }
    }

    /// <summary>A definition from the shared parameter file.</summary>
    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, StorageType storage, ForgeTypeId spec, Guid guid) : base(name, storage, spec) { GUID = guid; }
        public Guid GUID { get; }
    }

    public class Parameter
    {
        readonly Element owner;
        readonly Guid? guid;
        internal object Value;

        internal Parameter(Element owner, Definition definition, Guid? guid, object value)
        {
            this.owner = owner;
            this.guid = guid;
            Definition = definition;
            Value = value ?? DefaultOf(definition.Storage);
        }
        internal static object DefaultOf(StorageType st) =>
            st == StorageType.Double ? 0.0 : st == StorageType.Integer ? 0 : st == StorageType.ElementId ? (object)ElementId.InvalidElementId : null;

        public Definition Definition { get; }
        public StorageType StorageType => Definition.Storage;
        public bool IsShared => guid.HasValue;
        public Guid GUID => guid ?? throw new InvalidOperationException("The parameter is not a shared parameter.");

        public string AsString() => StorageType == StorageType.String ? (string)Value : null;
        public double AsDouble() => StorageType == StorageType.Double ? (double)Value : 0.0;
        public int AsInteger() => StorageType == StorageType.Integer ? (int)Value : 0;
        public ElementId AsElementId() => StorageType == StorageType.ElementId ? (ElementId)Value : ElementId.InvalidElementId;
        /// <summary>
        /// Unlike Revit, which formats by the document's unit settings and gives the element's name
        /// for ElementId storage, this stub always shows fixed metric units through
        /// UnitUtils.Display, for example a length of 1 foot as 304.8 mm, and gives null for
        /// ElementId storage.
        /// </summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double: return UnitUtils.Display(Definition.Spec, (double)Value);
                case StorageType.Integer: return Value.ToString();
                case StorageType.String: return (string)Value;
                default: return null;
            }
        }

        public bool Set(string value) => Assign(StorageType.String, value);
        public bool Set(double value) => Assign(StorageType.Double, value);
        public bool Set(int value) => Assign(StorageType.Integer, value);
        public bool Set(ElementId value) => Assign(StorageType.ElementId, value);

        /// <summary>A value of another storage type than the parameter's is refused with false.</summary>
        bool Assign(StorageType st, object value)
        {
            if (st != StorageType) { return false; }
            object old = Value;
            owner.Document.Change(() => Value = old);
            Value = value;
            return true;
        }
        public override string ToString() => Definition.Name + " = " + (AsValueString() ?? "");
    }

    public class ParameterSet : IEnumerable<Parameter>
    {
        readonly List<Parameter> items;
        internal ParameterSet(IEnumerable<Parameter> items) { this.items = items.ToList(); }
        public int Size => items.Count;
        public IEnumerator<Parameter> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Parameters by name; a missing name throws.</summary>
    public class ParameterMap : IEnumerable<Parameter>
    {
        readonly Dictionary<string, Parameter> items = new Dictionary<string, Parameter>();
        internal ParameterMap(IEnumerable<Parameter> parameters)
        {
            foreach (Parameter p in parameters)
            {
                if (!items.ContainsKey(p.Definition.Name)) { items.Add(p.Definition.Name, p); }
            }
        }
        public Parameter this[string name] => items[name];
        public IEnumerator<Parameter> GetEnumerator() => items.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Element
    {
        internal readonly List<Parameter> OwnParameters = new List<Parameter>();
        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; }
        public string UniqueId { get; internal set; }
        public virtual string Name { get; internal set; } = "";
        public Category Category { get; internal set; }
        public Location Location { get; internal set; }

        public ParameterSet Parameters => new ParameterSet(OwnParameters);
        public ParameterMap ParametersMap => new ParameterMap(OwnParameters);
        public Parameter LookupParameter(string name) => OwnParameters.FirstOrDefault(p => p.Definition.Name == name);
        public Parameter get_Parameter(Guid guid) => OwnParameters.FirstOrDefault(p => p.IsShared && p.GUID == guid);
        /// <summary>
        /// Revit returns these in the order its properties palette shows them; this stub gives them
        /// in the order they were added.
        /// </summary>
        public IList<Parameter> GetOrderedParameters() => OwnParameters.ToList();

        internal Parameter AddParameter(Definition definition, Guid? guid, object value)
        {
            var p = new Parameter(this, definition, guid, value);
            OwnParameters.Add(p);
            return p;
        }
    }

    public class ElementSet : List<Element> { }
    public class ElementType : Element { }
    public class ProjectInfo : Element { }
    public class Wall : Element { }

    public class Group : Element
    {
        internal List<ElementId> Members = new List<ElementId>();
        public IList<ElementId> GetMemberIds() => Members.ToList();
    }

    public class View : Element
    {
        public ViewType ViewType { get; internal set; }
        public XYZ Origin { get; internal set; } = XYZ.Zero;
    }
    public class ViewPlan : View { }

    public class SketchPlane : Element
    {
        Plane plane;
        public Plane GetPlane() => plane;
        /// <summary>A plane through the referenced plane's position; a null reference throws.</summary>
        public static SketchPlane Create(Document doc, Reference reference)
        {
            if (reference == null) { throw new ArgumentNullException(nameof(reference)); }
            var sp = new SketchPlane { plane = new Plane(reference.Position), Name = reference.Name };
            doc.AddElement(sp);
            return sp;
        }
    }

    public class Reference
    {
        internal Reference(string name, XYZ position) { Name = name; Position = position; }
        internal string Name { get; }
        internal XYZ Position { get; }
    }

    public class Location
    {
        internal Element Owner;
        public virtual bool Rotate(Line axis, double angle) => false;
    }

    public class LocationPoint : Location
    {
        XYZ point;
        internal LocationPoint(XYZ point) { this.point = point; }
        public XYZ Point
        {
            get => point;
            set
            {
                XYZ old = point;
                Owner.Document.Change(() => point = old);
                point = value;
            }
        }
        /// <summary>Radians about the Z axis.</summary>
        public double Rotation { get; private set; }

        public override bool Rotate(Line axis, double angle)
        {
            XYZ oldPoint = point;
            double oldRotation = Rotation;
            Owner.Document.Change(() => { point = oldPoint; Rotation = oldRotation; });
            point = axis.Rotate(point, angle);
            Rotation += angle;
            return true;
        }
    }

    public abstract class ElementFilter
    {
        internal abstract bool Passes(Element e);
    }

    public class ElementCategoryFilter : ElementFilter
    {
        readonly BuiltInCategory category;
        public ElementCategoryFilter(BuiltInCategory category) { this.category = category; }
        internal override bool Passes(Element e) => e.Category != null && e.Category.Id.IntegerValue == (int)category;
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        readonly Document doc;
        readonly List<Func<Element, bool>> filters = new List<Func<Element, bool>>();
        public FilteredElementCollector(Document document) { doc = document; }

        FilteredElementCollector Where(Func<Element, bool> f) { filters.Add(f); return this; }
        public FilteredElementCollector WherePasses(ElementFilter filter) => Where(filter.Passes);
        public FilteredElementCollector OfCategory(BuiltInCategory category) => Where(new ElementCategoryFilter(category).Passes);
        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);
        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));
        public IList<Element> ToElements() => this.ToList();
        public Element FirstElement() => this.FirstOrDefault();
        /// <summary>
        /// Revit throws InvalidOperationException when a collector with no filter applied is
        /// iterated; this stub then gives every element of the document.
        /// </summary>
        public IEnumerator<Element> GetEnumerator() => doc.Elements.Where(e => filters.All(f => f(e))).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FailureHandlingOptions
    {
        internal bool ForcedModalHandling = true;
        public FailureHandlingOptions SetForcedModalHandling(bool value) { ForcedModalHandling = value; return this; }
    }

    /// <summary>
    /// A change to a document needs an open transaction; RollBack, and Dispose of a transaction
    /// still open, undo its changes in reverse order.
    /// </summary>
    public class Transaction : IDisposable
    {
        readonly Document doc;
        string name;
        internal readonly List<Action> Undo = new List<Action>();
        readonly FailureHandlingOptions options = new FailureHandlingOptions();

        public Transaction(Document document) { doc = document; }
        public Transaction(Document document, string name) { doc = document; this.name = name; }
        public TransactionStatus Status { get; private set; } = TransactionStatus.Uninitialized;

        public TransactionStatus Start(string name) { this.name = name; return Start(); }
        public TransactionStatus Start()
        {
            if (Status == TransactionStatus.Started) { throw new InvalidOperationException("The transaction has already been started."); }
            if (doc.OpenTransaction != null) { throw new InvalidOperationException("Another transaction is open on this document."); }
            if (string.IsNullOrEmpty(name)) { throw new InvalidOperationException("A transaction needs a name."); }
            Undo.Clear();
            doc.OpenTransaction = this;
            return Status = TransactionStatus.Started;
        }
        public TransactionStatus Commit() => Commit(options);
        /// <summary>
        /// The options, forced modal handling included, are ignored and no failure processing
        /// happens, so this stub always reports Committed, where Revit can roll the transaction
        /// back on unresolved failures.
        /// </summary>
        public TransactionStatus Commit(FailureHandlingOptions options)
        {
            EnsureStarted();
            Undo.Clear();
            doc.OpenTransaction = null;
            return Status = TransactionStatus.Committed;
        }
        public TransactionStatus RollBack()
        {
            EnsureStarted();
            for (int i = Undo.Count - 1; i >= 0; i--) { Undo[i](); }
            Undo.Clear();
            doc.OpenTransaction = null;
            return Status = TransactionStatus.RolledBack;
        }
        public FailureHandlingOptions GetFailureHandlingOptions() => options;
        void EnsureStarted()
        {
            if (Status != TransactionStatus.Started) { throw new InvalidOperationException("The transaction has not been started."); }
        }
        public void Dispose()
        {
            if (Status == TransactionStatus.Started) { RollBack(); }
        }
    }

    public class SaveAsOptions : IDisposable
    {
        public bool OverwriteExistingFile { get; set; }
        public void Dispose() { }
    }
}
