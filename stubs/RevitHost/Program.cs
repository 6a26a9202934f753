// Stand-in of the CAD host's part, no more: it reads the .addin manifests in the user's add-in
// folder for 2023, loads each add-in assembly, creates its Application class and calls OnStartup;
// opens the project file named on its command line; shows the ribbon's buttons and the manifests'
// Command entries in a plain window. A click creates the named command class and calls Execute,
// then prints the result, any posted command and the document's elements with their parameters.
// OnShutdown runs when the window closes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    static class Program
    {
        static UIApplication uiapp;
        static RevitCommandId lastPosted;

        [STAThread]
        static void Main(string[] args)
        {
            // Only the user's roaming add-in folder for 2023 is scanned here, whereas Revit also
            // loads manifests from the machine-wide add-in folder under ProgramData.
            string addins = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk", "Revit", "Addins", "2023");
            var controlled = new UIControlledApplication();
            var applications = new List<IExternalApplication>();
            var commands = new List<(string Text, string Assembly, string ClassName)>();
            foreach (string manifest in Directory.Exists(addins) ? Directory.GetFiles(addins, "*.addin") : new string[0])
            {
                foreach (XElement addin in XDocument.Load(manifest).Root.Elements("AddIn"))
                {
                    string assembly = Path.Combine(addins, (string)addin.Element("Assembly"));
                    string className = (string)addin.Element("FullClassName");
                    if ((string)addin.Attribute("Type") == "Application")
                    {
                        var app = (IExternalApplication)Create(assembly, className);
                        Console.WriteLine($"{className}.OnStartup: {app.OnStartup(controlled)}");
                        applications.Add(app);
                    }
                    else
                    {
                        commands.Add(((string)addin.Element("Text") ?? className, assembly, className));
                    }
                }
            }
            uiapp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
            if (args.Length > 0) { uiapp.OpenAndActivateDocument(Path.GetFullPath(args[0])); }

            var form = new Form { Text = "Host - " + (args.Length > 0 ? Path.GetFileName(args[0]) : "(no document)"), Width = 640, Height = 200 };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Fill };
            form.Controls.Add(bar);
            foreach (RibbonPanel panel in controlled.GetRibbonPanels())
            {
                foreach (PushButton b in panel.GetItems().OfType<PushButton>())
                {
                    AddButton(bar, b.ItemText, b.AssemblyName, b.ClassName);
                }
            }
            // Manifest Command entries sit on the same bar as the ribbon buttons here, whereas
            // Revit lists them under External Tools on the Add-Ins tab.
            foreach (var c in commands) { AddButton(bar, c.Text, c.Assembly, c.ClassName); }
            form.FormClosed += (s, e) => applications.ForEach(a => Console.WriteLine($"{a.GetType().FullName}.OnShutdown: {a.OnShutdown(controlled)}"));
            Application.Run(form);
        }

        static object Create(string assemblyPath, string className) =>
            Activator.CreateInstance(Assembly.LoadFrom(assemblyPath.Replace('\\', Path.DirectorySeparatorChar)).GetType(className, true));

        static void AddButton(FlowLayoutPanel bar, string text, string assembly, string className)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) => Run(assembly, className);
            bar.Controls.Add(button);
        }

        static void Run(string assembly, string className)
        {
            string message = "";
            try
            {
                var command = (IExternalCommand)Create(assembly, className);
                Result result = command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
                Console.WriteLine($"{className}: {result} {message}");
            }
            catch (Exception ex)
            {
                // A command that throws or returns Failed only gets a console line here, whereas
                // Revit shows the error or the returned message in a dialog.
                Console.WriteLine($"{className} threw: {ex}");
            }
            if (uiapp.PostedCommand != lastPosted)
            {
                lastPosted = uiapp.PostedCommand;
                Console.WriteLine("posted command: " + lastPosted.Name);
            }
            Document doc = uiapp.ActiveUIDocument?.Document;
            if (doc == null) { return; }
            foreach (Element e in new FilteredElementCollector(doc))
            {
                string at = e.Location is LocationPoint lp ? " at " + lp.Point : "";
                Console.WriteLine($"  {e.Id} {e.GetType().Name} {e.Category?.Name} '{e.Name}' {e.UniqueId}{at}");
                foreach (Parameter p in e.Parameters) { Console.WriteLine($"      {p.Definition.Name} = {p.AsValueString()}"); }
            }
        }
    }
}
