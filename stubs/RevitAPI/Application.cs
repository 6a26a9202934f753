// Stand-in of the CAD host's API (Autodesk.Revit.ApplicationServices, .Creation, .Attributes, .UI,
// .UI.Selection): the session, factories, ribbon and command plumbing that this project calls,
// written from its calls only. The host program itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        internal readonly List<Document> OpenDocuments = new List<Document>();
        public Application() { Create = new Autodesk.Revit.Creation.Application(); }

        public Autodesk.Revit.Creation.Application Create { get; }
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>The shared parameter file named by SharedParametersFilename; null when it is unset or missing.</summary>
        public DefinitionFile OpenSharedParameterFile() =>
            File.Exists(SharedParametersFilename) ? DefinitionFile.Read(SharedParametersFilename) : null;

        /// <summary>Opens a project (.rvt) or family (.rfa) file saved in the stand-in's XML form.</summary>
        public Document OpenDocumentFile(string modelPathName)
        {
            Document doc = XmlStore.Load(this, modelPathName);
            OpenDocuments.Add(doc);
            return doc;
        }
    }
}

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        internal Application() { }
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding(categorySet);
    }

    public class ItemFactoryBase
    {
        internal readonly Autodesk.Revit.DB.Document Doc;
        internal ItemFactoryBase(Autodesk.Revit.DB.Document doc) { Doc = doc; }

        /// <summary>Places an instance of an active symbol of this document at a point.</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType)
        {
            if (symbol == null || symbol.Document != Doc) { throw new ArgumentException("The symbol does not belong to this document."); }
            if (!symbol.IsActive) { throw new InvalidOperationException("The symbol is not active."); }
            var fi = new FamilyInstance { Symbol = symbol, Name = symbol.Name, Category = symbol.Category, Location = new LocationPoint(location) };
            foreach (FamilyParameter p in symbol.Family.Source.FamilyManager.Parameters.Where(p => p.IsInstance))
            {
                FamilyType type = symbol.Family.Source.FamilyManager.TypeList.FirstOrDefault(t => t.Name == symbol.Name);
                fi.AddParameter(p.Definition, null, type?.Get(p));
            }
            return Doc.AddElement(fi);
        }
    }

    public class FamilyItemFactory : ItemFactoryBase
    {
        internal FamilyItemFactory(Autodesk.Revit.DB.Document doc) : base(doc) { }
    }

    public class Document : ItemFactoryBase
    {
        internal Document(Autodesk.Revit.DB.Document doc) : base(doc) { }

        /// <summary>A group of existing elements.</summary>
        public Group NewGroup(ICollection<ElementId> elementIds)
        {
            if (elementIds == null || elementIds.Count == 0 || elementIds.Any(id => Doc.GetElement(id) == null))
            {
                throw new ArgumentException("A group needs existing elements.");
            }
            var group = new Group { Name = "Group" };
            group.Members.AddRange(elementIds);
            return Doc.AddElement(group);
        }
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual, ReadOnly }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public class Selection { }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Cancelled = 1, Succeeded = 0, Failed = -1 }
    public enum TaskDialogResult { Close }
    public enum PostableCommand { ReloadCurrentModel }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        public UIApplication(Autodesk.Revit.ApplicationServices.Application application) { Application = application; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; private set; }

        /// <summary>The command posted last, which the host runs once the current command returns.</summary>
        public RevitCommandId PostedCommand { get; private set; }

        public UIDocument OpenAndActivateDocument(string modelPath)
        {
            ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(modelPath));
            return ActiveUIDocument;
        }
        public void PostCommand(RevitCommandId commandId) { PostedCommand = commandId; }
    }

    public class UIDocument
    {
        View activeView;
        public UIDocument(Document document)
        {
            Document = document;
            activeView = new FilteredElementCollector(document).OfClass(typeof(View)).Cast<View>().FirstOrDefault();
        }
        public Document Document { get; }
        public Selection.Selection Selection { get; } = new Selection.Selection();

        /// <summary>The first view of the file at the start; it can't change while a transaction is open.</summary>
        public View ActiveView
        {
            get => activeView;
            set
            {
                if (Document.IsModifiable) { throw new InvalidOperationException("The active view can't change while a transaction is open."); }
                activeView = value ?? throw new ArgumentNullException(nameof(value));
            }
        }
    }

    public class RevitCommandId
    {
        RevitCommandId(string name) { Name = name; }
        public string Name { get; }
        public static RevitCommandId LookupPostableCommandId(PostableCommand postableCommand) => new RevitCommandId(postableCommand.ToString());
    }

    public class UIControlledApplication
    {
        readonly List<RibbonPanel> panels = new List<RibbonPanel>();
        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }
        public List<RibbonPanel> GetRibbonPanels() => panels.ToList();
    }

    public class RibbonPanel
    {
        readonly List<RibbonItem> items = new List<RibbonItem>();
        internal RibbonPanel(string name) { Name = name; }
        public string Name { get; }
        public RibbonItem AddItem(RibbonItemData itemData)
        {
            var data = (PushButtonData)itemData;
            var button = new PushButton(data.Name, data.Text, data.AssemblyName, data.ClassName);
            items.Add(button);
            return button;
        }
        public IList<RibbonItem> GetItems() => items.ToList();
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name)
        {
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }
        public string Text { get; set; }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
    }

    public class RibbonItem
    {
        internal RibbonItem(string name, string text) { Name = name; ItemText = text; }
        public string Name { get; }
        public string ItemText { get; set; }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }
        public string AssemblyName { get; }
        public string ClassName { get; }
    }

    public static class TaskDialog
    {
        /// <summary>Prints its title and text.</summary>
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine("[TaskDialog] " + title + ": " + mainInstruction);
            return TaskDialogResult.Close;
        }
    }
}
