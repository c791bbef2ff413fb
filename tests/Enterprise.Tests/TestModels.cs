using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;

namespace Enterprise.Tests
{
    /// <summary>Opens the repository's model files and runs commands as the host does.</summary>
    internal static class TestModels
    {
        public static string RepoPath(string relative)
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var candidate = Path.Combine(dir.FullName, relative);
                if (File.Exists(candidate) || Directory.Exists(candidate)) return candidate;
            }
            throw new FileNotFoundException(relative);
        }

        public static Document Open(string relative) => ModelFile.Open(RepoPath(relative));

        /// <summary>The model file as JSON, for a test that changes it before loading.</summary>
        public static JObject Json(string relative) => JObject.Parse(File.ReadAllText(RepoPath(relative)));

        /// <summary>Runs the command class as a ribbon button does, through the host stand-in.</summary>
        public static Result Run<TCommand>(Document document, out string message, IDictionary<string, string> journal = null) where TCommand : IExternalCommand =>
            RevitHost.Program.Run(document, typeof(TCommand).Assembly.Location, typeof(TCommand).FullName, journal ?? new Dictionary<string, string>(), out message);

        /// <summary>
        /// Runs a workbook command as a person would: the save dialog is accepted under its default
        /// name in a fresh folder, its "create the file?" box (title "Save") with OK, and "Do You Want
        /// to open the File" with No; any other box is closed and its title and text returned, so a
        /// failure shows instead of hanging. The file name is typed with the folder in front, as
        /// Mono's dialog opens in the folder it last saved to (kept in ~/.mono/mwf_config). A box
        /// is answered through BeginInvoke: a click made inside the Tick would open the next
        /// box inside it, and Mono's timer does not tick again until the Tick returns.
        /// </summary>
        public static (Result result, string message, string path, List<string> boxes) RunAnsweringDialogs<TCommand>(Document doc, string fileName) where TCommand : IExternalCommand
        {
            var folder = Path.Combine(Path.GetTempPath(), typeof(TCommand).Name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, fileName + ".xlsx");
            var boxes = new List<string>();
            var answered = new Dictionary<Form, DateTime>();
            var listed = new HashSet<Form>();
            var previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // A box under another one is disabled until the top one closes. A box still open
                // and enabled a second after its click lost that click, and is answered again.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Enabled && !(answered.TryGetValue(f, out var at) && DateTime.Now - at < TimeSpan.FromSeconds(1))).ToList())
                {
                    var buttons = Controls(form).OfType<Button>().ToList();
                    Func<string, Button> button = text => buttons.First(b => b.Text.Replace("&", "") == text);
                    Button click;
                    if (form.Text == "Save path of the file to be exported")
                    {
                        var name = Controls(form).OfType<ComboBox>().FirstOrDefault(c => c.Text == fileName || c.Text == path);
                        click = form.AcceptButton as Button;
                        if (name == null || click == null) continue;     // not filled in yet: the next tick answers it
                        name.Text = path;
                    }
                    else if (form.Text == "Save") click = button("OK");
                    else if (form.Text == "Open") click = button("No");
                    else
                    {
                        if (listed.Add(form)) boxes.Add(form.Text + ": " + string.Join(" ", Controls(form).Select(c => c.Text)));
                        click = form.AcceptButton as Button ?? buttons.First();
                    }
                    // A button that cannot take the click yet (the box is still being shown) ignores
                    // it, so the box is answered again on the next tick.
                    answered[form] = DateTime.Now;
                    form.BeginInvoke(new Action(() => { if (click.CanSelect) click.PerformClick(); else answered.Remove(form); }));
                }
            };
            try
            {
                timer.Start();
                var result = Run<TCommand>(doc, out string message);
                return (result, message, path, boxes);
            }
            finally
            {
                timer.Stop();
                Environment.CurrentDirectory = previous;
            }
        }

        private static IEnumerable<Control> Controls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));

        public static string Text(Element element, string parameter) => element.LookupParameter(parameter).AsString();
    }
}
