// Stand-in for Revit's API (not Revit itself): what the Phase2 add-in reads beyond the core
// elements: Revit link instances with their linked documents, and the extensible-storage Schema
// name that Phase2's worksheets import, and a global parameter's label.
//
// A link instance in the model file:
//   { "id": 300, "class": "RevitLinkInstance", "name": "Tower A.rvt", "link": "towerA.json" }
// "link" is a model file (path relative to the host model's file), or the linked model itself as
// an object ({ "title": ..., "elements": [...] }). Without "link" the link counts as not loaded:
// GetLinkDocument() returns null, as Revit does for an unloaded link.
using System.IO;
using Autodesk.Revit.StandIn;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public partial class GlobalParameter
    {
        /// <summary>The name the user interface shows for the global parameter (its name).</summary>
        public string GetLabelName() => Name;
    }

    public class RevitLinkInstance : Element
    {
        private Document _linkDocument;

        public RevitLinkInstance() { BuiltInCategory = BuiltInCategory.OST_RvtLinks; }

        public Document GetLinkDocument()
        {
            if (_linkDocument != null) return _linkDocument;
            var link = Data["link"];
            if (link == null || link.Type == JTokenType.Null) return null;
            if (link is JObject model)
            {
                _linkDocument = ModelFile.Read(model, Name);
            }
            else
            {
                var path = link.Value<string>();
                var folder = Path.GetDirectoryName(Document?.PathName ?? "");
                if (!Path.IsPathRooted(path) && !string.IsNullOrEmpty(folder)) path = Path.Combine(folder, path);
                if (!File.Exists(path)) return null;
                _linkDocument = ModelFile.Open(path);
            }
            return _linkDocument;
        }
    }
}

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    /// <summary>Named only (a using alias in Phase2); no member is called.</summary>
    public class Schema { }
}
