/*
 * Test helpers that drive the real program. App runs the main window in a new temporary working
 * folder, answers its modal message boxes from a timer, and records their text. Radio runs
 * stubs/radio.py with python3 on a link in another temporary folder. Tests build an App, act
 * through menus, tree clicks and panels, then pump the message loop until a message appears.
 * Working directory, culture and FormManager's form list are shared by the whole process, so test
 * parallelization is turned off and Dispose undoes each change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EvneRia;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TALLERIO.Tests
{
    /// <summary>
    /// The real main window, started in a folder of its own on the given settings file. It presses
    /// OK in the modal message boxes that the program shows and keeps their texts in Messages.
    /// </summary>
    internal sealed class App : IDisposable
    {
        public readonly string Folder = NewFolder();
        public readonly List<string> Messages = new List<string>();
        public MainForm MainForm;
        /// <summary>
        /// Captured at construction so Dispose can restore it after a test changes CurrentCulture.
        /// </summary>
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, including inside the modal loop of a shown
        /// message box, which is how it gets to close one.
        /// </summary>
        private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };

        public App(string settings)
        {
            // Set first, so the settings file written below and anything else the program writes
            // by relative name lands in this test's folder.
            Environment.CurrentDirectory = Folder;
            if (settings != null)
            {
                // A null settings argument writes no file.
                File.WriteAllText(ChSetForm.CpsSetFileName, settings);
            }
            closer.Tick += (s, e) => CloseMessageBoxes();
            closer.Start();
            Start();
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "tallerio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Starts the main window again, as a new start of the program reads the settings file.
        /// </summary>
        public void Start()
        {
            MainForm?.Dispose();
            MainForm = new MainForm();
            MainForm.Show();
            // Waits until at least one form has registered in FormManager.loadedForms. Dispose
            // clears that list so that the next start waits again.
            Pump(() => FormManager.loadedForms.Count > 0);
        }

        public ChSetForm ChSetForm => MainForm.MdiChildren.OfType<ChSetForm>().Single();
        public TreeView Tree => (TreeView)ChSetForm.SplitContainer1.Panel1.Controls[0].Controls[0];
        public string Settings => File.ReadAllText(ChSetForm.CpsSetFileName);

        public T Panel<T>() where T : Form
        {
            return ChSetForm.SplitContainer1.Panel2.Controls.OfType<T>().Single();
        }

        public T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls[name];
        }

        /// <summary>
        /// Clicks tree node 1 to 3 with the mouse events that ChSetForm handles.
        /// </summary>
        public void ClickNode(int index)
        {
            var node = Tree.Nodes[0].Nodes[index - 1];
            // A point 2 pixels inside the node's bounds, so the tree's hit test finds that node.
            var click = new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0);
            foreach (string raise in new[] { "OnMouseDown", "OnMouseUp" })
            {
                // OnMouseDown and OnMouseUp are protected, so reflection is used to raise them on
                // the tree.
                typeof(Control).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tree, new object[] { click });
            }
            // One pass of the message loop lets ChSetForm's handlers finish.
            Pump(() => true);
        }

        public ToolStripMenuItem Menu(int index)
        {
            return (ToolStripMenuItem)MainForm.MainMenuStrip.Items[index];
        }

        /// <summary>
        /// Runs the message loop until done is true.
        /// </summary>
        public static void Pump(Func<bool> done, int seconds = 10)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            do
            {
                // The deadline is checked before each pass, so a condition that never holds ends
                // in a TimeoutException. done is checked only after a pass, so Pump(() => true)
                // runs exactly one.
                if (DateTime.Now > end)
                {
                    throw new TimeoutException();
                }
                Application.DoEvents();
                Thread.Sleep(5);
            } while (!done());
        }

        private void CloseMessageBoxes()
        {
            // ToList is needed because pressing the button closes the form, which changes
            // OpenForms while it is being enumerated.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                Messages.Add(string.Join(" ", box.Controls.OfType<Label>().Select(label => label.Text)));
                // Single expects exactly one button, as in an OK-only message box, and throws for
                // a modal form with more.
                box.Controls.OfType<Button>().Single().PerformClick();
            }
        }

        public void Dispose()
        {
            closer.Dispose();
            // Forms are closed newest first, from a copied list, because closing changes
            // OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
            {
                form.Close();
            }
            MainForm.Dispose();
            FormManager.ClearAllForms();
            CultureInfo.CurrentCulture = culture;
            // Moves the working directory out of the folder before the folder is deleted.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// The radio stand-in of stubs/, on its own pseudo-terminal linked at Link, with its memory
    /// image in Image.
    /// </summary>
    internal sealed class Radio : IDisposable
    {
        public readonly string Folder = App.NewFolder();
        public string Image => Path.Combine(Folder, "image.bin");
        public string Link => Path.Combine(Folder, "radio");
        private readonly Process process;

        public Radio(byte[] image = null, bool silent = false)
        {
            if (image != null)
            {
                File.WriteAllBytes(Image, image);
            }
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries until it finds a folder that holds stubs/radio.py.
            while (!File.Exists(Path.Combine(stubs, "stubs", "radio.py")))
            {
                // TrimEnd matters because GetDirectoryName of a path ending in a slash returns
                // that same folder, and the loop would never move up.
                stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
            }
            process = Process.Start(new ProcessStartInfo("python3",
                $"\"{Path.Combine(stubs, "stubs", "radio.py")}\" \"{Image}\" \"{Link}\"" + (silent ? " --silent" : "")) { UseShellExecute = false });
            // Waits until the script has created the link, so the App can open it as its port.
            App.Pump(() => File.Exists(Link));
        }

        public void Dispose()
        {
            // Kill, then WaitForExit, so the process has ended before its folder is deleted.
            process.Kill();
            process.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }
}
