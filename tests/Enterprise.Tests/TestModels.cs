using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.StandIn;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;

// The commands keep their document in static fields, so tests must not run in parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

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

        public static string Text(Element element, string parameter) => element.LookupParameter(parameter).AsString();
    }
}
