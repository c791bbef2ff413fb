// Stand-in for Revit itself as the host of the add-ins: opens a model file into the RevitAPI
// stand-in, creates the command class a ribbon button names, runs it, runs any raised external
// event, prints the result and every task dialog, and saves the model.
//
//   RevitHost --model FILE --addin DLL --command FULL.CLASS.NAME [--journal KEY=VALUE]... [--save FILE]
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string model = null, addin = null, command = null, save = null;
            var journal = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--model": model = args[i + 1]; break;
                    case "--addin": addin = args[i + 1]; break;
                    case "--command": command = args[i + 1]; break;
                    case "--save": save = args[i + 1]; break;
                    case "--journal":
                        var kv = args[i + 1].Split(new[] { '=' }, 2);
                        journal[kv[0]] = kv.Length > 1 ? kv[1] : "";
                        break;
                    default: return Usage();
                }
            }
            if (model == null || addin == null || command == null) return Usage();

            var document = ModelFile.Open(model);
            var result = Run(document, Path.GetFullPath(addin), command, journal, out var message);
            Console.WriteLine($"Result: {result}");
            if (!string.IsNullOrEmpty(message)) Console.WriteLine($"Message: {message}");
            ModelFile.Save(document, save ?? model);
            Console.WriteLine($"Saved: {save ?? model}");
            return result == Result.Failed ? 1 : 0;
        }

        /// <summary>Runs one command as Revit does when its button is pressed, then the raised external events.</summary>
        public static Result Run(Document document, string addinPath, string className, IDictionary<string, string> journal, out string message)
        {
            var uiApp = new UIApplication(document.Application ?? (document.Application = new Autodesk.Revit.ApplicationServices.Application()))
            {
                ActiveUIDocument = new UIDocument(document)
            };
            var data = new ExternalCommandData(uiApp) { JournalData = journal };
            var type = Assembly.LoadFrom(addinPath).GetType(className, true);
            var instance = (IExternalCommand)Activator.CreateInstance(type);
            message = "";
            var elements = new ElementSet();
            var result = instance.Execute(data, ref message, elements);
            // A command that hands work to another thread comes back through an external event;
            // Revit keeps running after the command returns, so wait (a minute at most) while an
            // event that was created has not been raised yet.
            ExternalEvent.RunPending(uiApp);
            while (ExternalEvent.AwaitedCount > 0 && ExternalEvent.WaitForRaise(TimeSpan.FromMinutes(1)))
                ExternalEvent.RunPending(uiApp);
            return result;
        }

        private static int Usage()
        {
            Console.Error.WriteLine("usage: RevitHost --model FILE --addin DLL --command FULL.CLASS.NAME [--journal KEY=VALUE]... [--save FILE]");
            return 2;
        }
    }
}
