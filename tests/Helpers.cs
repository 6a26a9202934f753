/*
 * Shared test plumbing: temporary folders and files, documents and hosts opened from XML text, the
 * add-in's data folder and config, dialog answering on a UI thread, and reflection calls to
 * non-public methods. Tests share the config file beside the add-in assembly, the AppConfig
 * singleton, environment variables and the WinForms open-form list, which is why parallel test
 * runs are switched off below. Ui.Run is the core: it runs a body on an STA thread while a timer
 * finds each new modal dialog and either records and confirms it or applies the next queued
 * answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ModelAutoPlacement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Temporary files and stand-in documents made from their XML text.</summary>
    static class Files
    {
        /// <summary>
        /// Each call makes a new, uniquely named folder under the system temp path; nothing here
        /// deletes them.
        /// </summary>
        public static string Dir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mapt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Creates the parent folders first, so names with subfolders such as "Model/a/b/AC1.rfa"
        /// work; an existing file is overwritten.
        /// </summary>
        public static string Write(string dir, string name, string text)
        {
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Each call writes the XML to its own new folder and opens it with a new Application.
        /// </summary>
        public static Document Open(string name, string xml) =>
            new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(Write(Dir(), name, xml));

        /// <summary>
        /// The name, extension included, is kept in the written path; the unknown-file-type case
        /// relies on a name without one.
        /// </summary>
        public static UIApplication Host(string name, string xml)
        {
            var uiapp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
            uiapp.OpenAndActivateDocument(Write(Dir(), name, xml));
            return uiapp;
        }

        /// <summary>
        /// Builds a MEPSpaces element at z=0, with the parameters text placed inside it unchanged.
        /// </summary>
        public static string Space(string uniqueId, string name, double x = 0, double y = 0, string parameters = "") =>
            $"<Element category=\"MEPSpaces\" name=\"{name}\" uniqueId=\"{uniqueId}\" x=\"{x}\" y=\"{y}\" z=\"0\">{parameters}</Element>";

        /// <summary>
        /// Always begins with an empty ProjectInfo element in exactly this text, which tests
        /// replace with a filled one by string match.
        /// </summary>
        public static string Project(params string[] elements) =>
            "<Project><Element class=\"ProjectInfo\" name=\"Project Information\" />" + string.Concat(elements) + "</Project>";

        /// <summary>The shipped data folder copied to a temporary RootFolder, named by the add-in's config.</summary>
        public static string AddinRoot()
        {
            string root = Dir();
            // Four levels up from the test output folder is expected to hold ModelAutoPlacement,
            // so this depends on the build output layout.
            string shipped = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../ModelAutoPlacement/ModelAutoPlacementTool"));
            foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                // Substring drops the shipped prefix and its separator, keeping each file's path
                // relative to the new root.
                string target = Path.Combine(root, file.Substring(shipped.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            string config = Path.Combine(Path.GetDirectoryName(typeof(App).Assembly.Location), "ModelAutoPlacementTool.config");
            // Overwrites the config beside the add-in assembly with the new RootFolder and
            // ExcelUse set to false.
            File.WriteAllText(config, $"<configuration><appSettings><add key=\"RootFolder\" value=\"{root}\" /><add key=\"ExcelUse\" value=\"false\" /></appSettings></configuration>");
            // The singleton is set directly as well, so code that already holds it sees the new
            // folder too.
            AppConfig.GetInstance().RootFolder = root;
            return root;
        }
    }

    /// <summary>
    /// Runs a command's code on a UI thread and answers its dialogs: each message box is recorded
    /// as "caption: text" and answered Yes or OK; every other dialog gets the next answer, or is cancelled.
    /// </summary>
    static class Ui
    {
        public static List<string> Run(Action body, params Action<Form>[] answers)
        {
            var messages = new List<string>();
            Exception error = null;
            // The thread is given the STA apartment below, which WinForms dialogs require.
            var thread = new Thread(() =>
            {
                var handled = new HashSet<Form>();
                var queue = new Queue<Action<Form>>(answers);
                // A WinForms timer ticks on this thread's message loop, which keeps running while
                // the body shows a modal dialog, so the handler can reach dialogs opened from
                // inside body().
                var timer = new System.Windows.Forms.Timer { Interval = 150 };
                timer.Tick += (s, e) =>
                {
                    // Takes the newest visible modal form not seen before; the handled set stops a
                    // form from being answered again while it is closing or waiting for its
                    // answer.
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !handled.Contains(f));
                    if (form == null) { return; }
                    handled.Add(form);
                    // Message boxes are recognised by their internal type name. The recorded text
                    // is the first non-null private string field that differs from the caption.
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        string text = form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form)).FirstOrDefault(t => t != null && t != form.Text);
                        messages.Add(form.Text + ": " + text);
                        Button yes = All(form).OfType<Button>().FirstOrDefault(b => b.Text == "Yes" || b.Text == "OK");
                        // A box with neither a Yes nor an OK button is simply closed.
                        if (yes != null) { yes.PerformClick(); } else { form.Close(); }
                    }
                    else if (queue.Count > 0)
                    {
                        // Answered after this tick, since an answer may open a dialog of its own.
                        Action<Form> answer = queue.Dequeue();
                        form.BeginInvoke(new Action(() => answer(form)));
                    }
                    else { form.Close(); }
                };
                timer.Start();
                // Exceptions are caught on the UI thread and rethrown after Join, because an
                // exception escaping a thread would end the process.
                try { body(); } catch (Exception ex) { error = ex; }
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Thirty seconds covers the whole run; a dialog that stays open, or a body that never
            // returns, makes Join time out.
            if (!thread.Join(30000)) { throw new TimeoutException("The dialogs were not answered."); }
            if (error != null) { throw new Exception("The command threw.", error); }
            return messages;
        }

        /// <summary>Runs a command the way the host does, answering its dialogs.</summary>
        public static (Result, List<string>) Execute(IExternalCommand command, UIApplication uiapp, params Action<Form>[] answers)
        {
            // Failed is never returned when Execute throws, because Run rethrows instead.
            Result result = Result.Failed;
            List<string> messages = Run(() =>
            {
                string message = "";
                result = command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
            }, answers);
            return (result, messages);
        }

        /// <summary>
        /// With no name, this returns the first control of type T in depth-first order; First
        /// throws when nothing matches.
        /// </summary>
        public static T Find<T>(Control parent, string name = null) where T : Control =>
            All(parent).OfType<T>().First(c => name == null || c.Name == name || c.Text == name);

        /// <summary>
        /// Each control is listed before its own children.
        /// </summary>
        static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Types a path into a file dialog and presses its Save or Open button.</summary>
        public static Action<Form> FileDialog(string path) => form =>
        {
            // The exact type check skips ComboBox subclasses, and the DropDown style picks the
            // editable file-name box.
            All(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            All(form).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        };

        public static Action<Form> Click(string button) => form => Find<Button>(form, button).PerformClick();
    }

    static class Private
    {
        public static object Call(object target, string method, params object[] args)
        {
            // Passing a Type as the target calls a static method, and null is then used as the
            // instance.
            Type type = target as Type ?? target.GetType();
            // Overloads are matched on the exact runtime types of args, so an int argument never
            // reaches a double parameter and a null argument cannot be matched.
            MethodInfo m = type.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length && x.GetParameters().Select(p => p.ParameterType).SequenceEqual(args.Select(a => a.GetType())));
            return m.Invoke(target is Type ? null : target, args);
        }
    }
}
