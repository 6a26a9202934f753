/*
 * Runs the uninstall in one blocking pass on the UI thread once the progress window is on screen.
 * It first deletes a fixed list of add-in files from the current user's Revit add-ins folder, then
 * every file under the configured root folder, then the folders under it, deepest first. The Load
 * handler only prepares the bar and turns the buttons off, and the Shown handler does all the
 * work, repainting the status label itself so each step shows. Paths that fail to delete go into
 * one list, which is shown to the user at the end; then this window hides and the next form opens
 * modally.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ModelAutoPlacement;

namespace Uninstaller
{
    public partial class progress : Form
    {
        /// <summary>
        /// Builds the controls and wires progress_Load and progress_Shown to the form's events, so
        /// neither handler runs unless this call comes first.
        /// </summary>
        public progress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before the window first appears. Only the bar's lower bound is set here; its
        /// Maximum depends on counting entries, which happens later in progress_Shown.
        /// </summary>
        private void progress_Load(object sender, EventArgs e)
        {
            progressBar1.Minimum = 0;
            // All three buttons stay disabled for the whole run, and nothing in this file enables
            // them again.
            button1.Enabled = false;
            button2.Enabled = false;
            button3.Enabled = false;
        }

        /// <summary>
        /// Shown fires after the form is first displayed, so the window is visible before this
        /// long, blocking work starts. The handler never hands control back to the message loop
        /// until the next form is opened.
        /// </summary>
        private void progress_Shown(object sender, EventArgs e)
        {
            label2.Text = "削除対象を確認中...";
            // Update forces an immediate repaint. The handler keeps the UI thread busy, so without
            // Update the new text would not appear on screen until the work had ended.
            label2.Update();
            // Lists every file and folder under the root recursively, but not the root itself, so
            // the root folder is left in place. The result is lazy: Count() walks the tree once
            // here, and the foreach further down walks it again.
            IEnumerable<string> srcfileEntries = Directory.EnumerateFileSystemEntries(AppConfig.GetInstance().RootFolder, "*", SearchOption.AllDirectories);
            progressBar1.Maximum = srcfileEntries.Count() + 10;
            progressBar1.Value = 0;

            // ApplicationData is the current user's roaming profile folder, so only that user's
            // add-in files are targeted.
            var currentUser = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string targetPath = Path.Combine(currentUser, "Autodesk", "Revit", "Addins", "2020");
            // Holds the full paths of the add-in's own files and its bundled assemblies in that
            // folder. Names are matched exactly, and any other file in the folder is left alone.
            List<string> dependent_library = new List<string>();
            dependent_library.Add(Path.Combine(targetPath, "MathNet.Numerics.dll"));
            dependent_library.Add(Path.Combine(targetPath, "BouncyCastle.Crypto.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "ControlRevit.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "Enums.NET.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "ICSharpCode.SharpZipLib.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "Microsoft.IO.RecyclableMemoryStream.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "Microsoft.Win32.Primitives.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "ModelAutoPlacement.addin" ));
            dependent_library.Add(Path.Combine(targetPath, "ModelAutoPlacement.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "ModelAutoPlacementTool.config" ));
            dependent_library.Add(Path.Combine(targetPath, "netstandard.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "NPOI.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "NPOI.OOXML.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "NPOI.OpenXml4Net.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "NPOI.OpenXmlFormats.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "SixLabors.Fonts.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "SixLabors.ImageSharp.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.AppContext.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Buffers.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Collections.Concurrent.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Collections.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Collections.NonGeneric.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Collections.Specialized.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.ComponentModel.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.ComponentModel.EventBasedAsync.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.ComponentModel.Primitives.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.ComponentModel.TypeConverter.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Configuration.ConfigurationManager.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Console.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Data.Common.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Diagnostics.Contracts.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Diagnostics.Debug.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Diagnostics.FileVersionInfo.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Diagnostics.Process.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Diagnostics.StackTrace.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Diagnostics.TextWriterTraceListener.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Diagnostics.Tools.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Diagnostics.TraceSource.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Diagnostics.Tracing.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Drawing.Primitives.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Dynamic.Runtime.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Globalization.Calendars.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Globalization.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Globalization.Extensions.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.IO.Compression.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.IO.Compression.ZipFile.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.IO.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.IO.FileSystem.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.IO.FileSystem.DriveInfo.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.IO.FileSystem.Primitives.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.IO.FileSystem.Watcher.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.IO.IsolatedStorage.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.IO.MemoryMappedFiles.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.IO.Pipes.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.IO.UnmanagedMemoryStream.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Linq.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Linq.Expressions.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Linq.Parallel.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Linq.Queryable.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Memory.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Net.Http.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Net.NameResolution.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Net.NetworkInformation.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Net.Ping.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Net.Primitives.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Net.Requests.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Net.Security.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Net.Sockets.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Net.WebHeaderCollection.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Net.WebSockets.Client.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Net.WebSockets.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Numerics.Vectors.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.ObjectModel.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Reflection.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Reflection.Extensions.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Reflection.Primitives.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Resources.Reader.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Resources.ResourceManager.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Resources.Writer.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.CompilerServices.Unsafe.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.CompilerServices.VisualC.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.Extensions.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.Handles.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.InteropServices.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.InteropServices.RuntimeInformation.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.Numerics.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.Serialization.Formatters.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.Serialization.Json.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.Serialization.Primitives.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Runtime.Serialization.Xml.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.AccessControl.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.Claims.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.Cryptography.Algorithms.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.Cryptography.Csp.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.Cryptography.Encoding.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.Cryptography.Primitives.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.Cryptography.X509Certificates.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.Cryptography.Xml.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.Permissions.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.Principal.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.Principal.Windows.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Security.SecureString.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Text.Encoding.CodePages.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Text.Encoding.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Text.Encoding.Extensions.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Text.RegularExpressions.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Threading.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Threading.Overlapped.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Threading.Tasks.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Threading.Tasks.Parallel.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Threading.Thread.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Threading.ThreadPool.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Xml.XPath.XDocument.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Threading.Timer.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.ValueTuple.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Xml.ReaderWriter.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Xml.XDocument.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Xml.XmlDocument.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Xml.XmlSerializer.dll" ));
            dependent_library.Add(Path.Combine(targetPath, "System.Xml.XPath.dll" ));
            // Each listed path and each entry under the root adds one step. With the 121 listed
            // paths and, say, 50 entries under the root, Maximum is 50 + 10 + 121 = 181. Every
            // path and entry advances the bar by one when handled, so the bar stops at 171, ten
            // short of full.
            progressBar1.Maximum += dependent_library.Count;

            // A file that can't be deleted is kept in this list for the user, and the remaining
            // deletions go on.
            List<string> undeletedEntries = new List<string>();
            // An exception that escapes the per-file catch ends this loop and is swallowed. The
            // listed files not yet reached are then neither tried nor reported, and work moves on
            // to the root folder.
            try
            {
                // A listed file that does not exist is skipped without error but still advances
                // the bar, so this loop always adds exactly one step per listed path.
                foreach (string dependentStr in dependent_library)
                {
                    if (File.Exists(dependentStr))
                    {
                        // The label shows the full path being removed, followed by the Japanese
                        // suffix for "deleting".
                        label2.Text = dependentStr + "を削除中";
                        label2.Update();
                        // A failure on one file is recorded and the loop goes on to the next, so
                        // one locked file does not stop the rest.
                        try
                        {
                            File.Delete(dependentStr);
                        }
                        catch (Exception)
                        {
                            undeletedEntries.Add(dependentStr);
                        }
                    }
                    progressBar1.Value++;
                }
            }
            catch (Exception)
            {

            }

            // Collects every entry that is not a file. File.Exists returns false for a folder
            // path, so this gathers the folders, along with any entry that has vanished since it
            // was listed.
            List<string> dstFolderEntries = new List<string>();
            // As above, an exception outside the per-entry catches ends both loops here silently.
            // The failures recorded up to that point are still shown below.
            try
            {
                // Walks the tree a second time. Files are deleted in the order they come, while
                // folders are set aside so they can be removed only after their contents are gone.
                foreach (string dstPath in srcfileEntries)
                {
                    if (File.Exists(dstPath))
                    {
                        label2.Text = dstPath + "を削除中";
                        label2.Update();
                        try
                        {
                            File.Delete(dstPath);
                        }
                        catch (Exception)
                        {
                            undeletedEntries.Add(dstPath);
                        }
                        // Only file entries advance the bar here; folder entries advance it in the
                        // second loop instead.
                        progressBar1.Value++;
                    }
                    else
                    {
                        dstFolderEntries.Add(dstPath);
                    }
                }

                // A folder is always listed before anything inside it, so reversing puts children
                // ahead of their parents. For root\a and root\a\b, b is removed first, and a is
                // then empty when its turn comes. Directory.Delete here is not recursive, so this
                // order is what lets nested folders be removed.
                dstFolderEntries.Reverse();
                foreach (string dstPath in dstFolderEntries)
                {
                    // The check skips entries that no longer exist. A folder that still holds
                    // something throws here and is kept in the list, like a file.
                    if (Directory.Exists(dstPath))
                    {
                        try
                        {
                            Directory.Delete(dstPath);
                        }
                        catch (Exception)
                        {
                            undeletedEntries.Add(dstPath);
                        }
                    }
                    // Advances once per folder entry, including entries skipped because they no
                    // longer exist, so the folder and file steps together equal the number of
                    // entries enumerated.
                    progressBar1.Value++;
                }
            }
            catch (Exception)
            {

            }
            // Shown only when something failed. Each path that could not be removed, whether a
            // listed add-in file, a file or a folder, appears on its own line, in the order it
            // failed.
            if (undeletedEntries.Count > 0)
            {
                MessageBox.Show("次のファイルとフォルダを削除できませんでした。\r\n" + string.Join("\r\n", undeletedEntries), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The form is hidden, not closed. ShowDialog blocks until the next form closes, so
            // this handler returns only after that.
            var finish = new finish();
            this.Hide();
            finish.ShowDialog();
        }
    }
}
