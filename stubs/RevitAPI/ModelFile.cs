// Stand-in for Revit's API (not Revit itself): reads and writes the stand-in's JSON model file.
// Revit's .rvt format cannot be read here; a model is a JSON document instead:
//
// {
//   "title": "Tower",                          document title (default: the file name)
//   "elements": [                               every element, with a unique positive "id"
//     { "id": 1, "class": "Level", "name": "1/F", "elevation": 0.0 },
//     { "id": 10, "class": "Area", "level": 1,
//       "parameters": {
//         "ROOM_NAME": "Flat A", "ROOM_AREA": 807.3,          built-in parameters by their enum name
//         "BUD-GBP-GFA-GFA_Definition": "Domestic GFA",       a JSON string: a text parameter
//         "Some length": 3.5,                                 a JSON number: a Double parameter (feet)
//         "Flag": true,                                       true/false: a Yes/No (Integer) parameter
//         "Count": { "storage": "Integer", "value": 3 }       any other kind spelled out
//       } },
//     { "id": 90, "class": "GlobalParameter", "name": "Site Area", "value": 1200.0, "storage": "Double" },
//     { "id": 91, "class": "ProjectInfo", "name": "Tower", "parameters": { } }
//   ]
// }
//
// "class" names a class of this assembly (Level, Area, Room, FamilyInstance, FamilySymbol, Family,
// FilledRegion, View, ViewPlan, ProjectInfo, GlobalParameter, ...); "category" a BuiltInCategory
// (default: the class's own); "level" and "type" are element ids. Every other field of an element
// is kept in Element.Data, read by that element's class (elevation, room, host, geometry, ...), and
// written back unchanged, as are the parameters with their current values.
//
// Geometry and building fields (feet; a point is [x, y] or [x, y, z], z defaulting to the level's elevation):
//   "location": [x, y, z], "rotation": radians    a point-placed element (LocationPoint)
//   "curve": [[x, y, z], [x, y, z]]               a curve-placed element (LocationCurve; a third point
//                                                 makes an arc through it); walls, room separation lines
//   "bbox": { "min": [x, y, z], "max": [...] }    its bounding box; walls, floors, ceilings, rooms and
//                                                 stair runs compute one from their geometry when absent
//   "boundary": [[[x, y], ...], ...]              Room/Area: closed loops, outer first (area and perimeter
//                                                 are computed from it unless given as parameters)
//   Wall: "curve", "height" (unconnected, default 10); type a WallType with WALL_ATTR_WIDTH_PARAM
//   WallType/FloorType/CeilingType: "layers": [{ "material": id, "width": feet }] (the compound structure)
//   Floor/Ceiling: "sketch" (id of a Sketch with "profile": loops like "boundary"), "heightOffset"
//     (floor top / ceiling bottom above the level); floor thickness FLOOR_ATTR_THICKNESS_PARAM,
//     ceiling thickness its type's layers (or "thickness")
//   FamilyInstance: "host" (wall id), "facing": [x, y] (default +Y; the To room side of a door/window),
//     "createdPhase" (id of a Phase; default the last Phase)
//   CurveElement: "curveElementType": "RoomSeparation", "lineStyle" (id), "sketchPlane" (id)
//   Stairs: "baseElevation"; StairsRun: "stairs" (id), "path": points, "runWidth", "baseElevation",
//     "topElevation" (relative to the stairs); StairsLanding: "stairs", "path"
//   RevitLinkInstance: "link" (linked model file, relative to this file), type a RevitLinkType
//     ("loaded": false for an unloaded link)
//   SketchPlane: "origin", "normal"
//   ViewSchedule: "header": [["text", ...], ...]  the header section's cell texts, row by row
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.StandIn
{
    public static class ModelFile
    {
        private static readonly string[] CoreFields = { "id", "class", "category", "name", "level", "type", "parameters" };

        public static Document Open(string path)
        {
            var document = Read(JObject.Parse(File.ReadAllText(path)), Path.GetFileNameWithoutExtension(path));
            document.PathName = Path.GetFullPath(path);
            return document;
        }

        public static Document Read(JObject model, string title = "Untitled")
        {
            var document = new Document(model.Value<string>("title") ?? title) { Loading = true };
            foreach (JObject item in model["elements"] ?? new JArray())
            {
                var type = FindClass(item.Value<string>("class") ?? "Element");
                var element = (Element)Activator.CreateInstance(type);
                element.Id = new ElementId(item.Value<long>("id"));
                element.Data = new JObject(item.Properties().Where(p => !CoreFields.Contains(p.Name)));
                if (item["category"] != null) element.BuiltInCategory = (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), item.Value<string>("category"));
                if (item["level"] != null) element.LevelId = new ElementId(item.Value<long>("level"));
                if (item["type"] != null) element.TypeId = new ElementId(item.Value<long>("type"));
                foreach (var p in (item["parameters"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                    ReadParameter(element, p.Name, p.Value);
                if (item["name"] != null) element.Name = item.Value<string>("name");
                document.AddElement(element);
            }
            foreach (var element in document.Elements) element.OnLoaded();
            document.Loading = false;
            return document;
        }

        public static void Save(Document document, string path) => File.WriteAllText(path, Write(document).ToString(Formatting.Indented));

        public static JObject Write(Document document)
        {
            var elements = new JArray();
            foreach (var element in document.Elements)
            {
                var item = new JObject { ["id"] = element.Id.Value, ["class"] = element.GetType().Name };
                if (element.BuiltInCategory != BuiltInCategory.INVALID) item["category"] = element.BuiltInCategory.ToString();
                if (!(element is SpatialElement) && element.Name.Length > 0) item["name"] = element.Name;
                if (element.LevelId != ElementId.InvalidElementId) item["level"] = element.LevelId.Value;
                if (element.TypeId != ElementId.InvalidElementId) item["type"] = element.TypeId.Value;
                if (element.ParameterList.Count > 0)
                    item["parameters"] = new JObject(element.ParameterList.Select(p => new JProperty(ParameterKey(p), WriteParameter(p))));
                foreach (var p in element.Data.Properties()) if (item[p.Name] == null) item[p.Name] = p.Value.DeepClone();
                elements.Add(item);
            }
            return new JObject { ["title"] = document.Title, ["elements"] = elements };
        }

        private static readonly string[] ElementNamespaces = { "", "Autodesk.Revit.DB.", "Autodesk.Revit.DB.Architecture." };

        private static Type FindClass(string name) =>
            ElementNamespaces.Select(ns => typeof(Element).Assembly.GetType(ns + name)).FirstOrDefault(t => t != null && typeof(Element).IsAssignableFrom(t))
            ?? throw new InvalidDataException($"Unknown element class '{name}'.");

        private static void ReadParameter(Element element, string key, JToken value)
        {
            var builtIn = Enum.TryParse(key, out BuiltInParameter b) && key.Any(char.IsLower) == false ? b : BuiltInParameter.INVALID;
            var name = builtIn == BuiltInParameter.INVALID ? key : BuiltInName(builtIn);
            switch (value.Type)
            {
                case JTokenType.String: element.AddParameter(name, StorageType.String, value.ToObject<string>(), null, builtIn); break;
                case JTokenType.Null: element.AddParameter(name, StorageType.String, null, null, builtIn); break;
                case JTokenType.Boolean: element.AddParameter(name, StorageType.Integer, value.ToObject<bool>() ? 1 : 0, SpecTypeId.Boolean.YesNo, builtIn); break;
                case JTokenType.Integer:
                case JTokenType.Float: element.AddParameter(name, StorageType.Double, value.ToObject<double>(), null, builtIn); break;
                default:
                    var storage = (StorageType)Enum.Parse(typeof(StorageType), value.Value<string>("storage") ?? "String");
                    var v = value["value"];
                    object stored = v == null || v.Type == JTokenType.Null ? null
                        : storage == StorageType.Integer ? v.ToObject<int>()
                        : storage == StorageType.Double ? v.ToObject<double>()
                        : storage == StorageType.ElementId ? new ElementId(v.ToObject<long>())
                        : (object)v.ToObject<string>();
                    var parameter = element.AddParameter(name, storage, stored, value.Value<bool?>("yesNo") == true ? SpecTypeId.Boolean.YesNo : null, builtIn);
                    parameter.IsReadOnly = value.Value<bool?>("readOnly") ?? false;
                    break;
            }
        }

        private static string ParameterKey(Parameter p)
        {
            var builtIn = ((InternalDefinition)p.Definition).BuiltInParameter;
            return builtIn == BuiltInParameter.INVALID ? p.Definition.Name : builtIn.ToString();
        }

        private static JToken WriteParameter(Parameter p)
        {
            var yesNo = p.Definition.GetDataType() == SpecTypeId.Boolean.YesNo;
            if (p.StorageType == StorageType.String && !p.IsReadOnly) return p.AsString();
            if (p.StorageType == StorageType.Double && !p.IsReadOnly && p.HasValue) return p.AsDouble();
            if (yesNo && !p.IsReadOnly) return p.AsInteger() != 0;
            var o = new JObject { ["storage"] = p.StorageType.ToString() };
            o["value"] = !p.HasValue ? JValue.CreateNull() : p.StorageType == StorageType.ElementId ? p.AsElementId().Value : JToken.FromObject(p.RawValue);
            if (yesNo) o["yesNo"] = true;
            if (p.IsReadOnly) o["readOnly"] = true;
            return o;
        }

        /// <summary>The user-visible name of a built-in parameter (the enum name where none is listed).</summary>
        public static string BuiltInName(BuiltInParameter p)
        {
            switch (p)
            {
                case BuiltInParameter.ROOM_AREA: case BuiltInParameter.HOST_AREA_COMPUTED: return "Area";
                case BuiltInParameter.ROOM_NAME: return "Name";
                case BuiltInParameter.ROOM_NUMBER: return "Number";
                case BuiltInParameter.ROOM_PERIMETER: return "Perimeter";
                case BuiltInParameter.ROOM_VOLUME: case BuiltInParameter.HOST_VOLUME_COMPUTED: return "Volume";
                case BuiltInParameter.ALL_MODEL_MARK: return "Mark";
                default: return p.ToString();
            }
        }
    }
}
