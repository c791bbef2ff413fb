/*
 * Holds named sets of polylines read from one JSON file, each set a list of Point3D paths, and
 * loads them in a single call.
 */
#region Namespaces

using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Newtonsoft.Json;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands;

internal class ModelLineCoordinates
{
    /// <summary>
    /// The JsonProperty names are the JSON keys. A key that is absent from the file leaves its list
    /// empty.
    /// </summary>
    [JsonProperty("TRS")]
    public List<List<Point3D>> TRSCoordinates { get; set; } = [];

    [JsonProperty("Travel_Distance")]
    public List<List<Point3D>> TravelDistanceCoordinates { get; set; } = [];

    [JsonProperty("Deadend_Travel_Distance")]
    public List<List<Point3D>> DeadendTravelDistanceCoordinates { get; set; } = [];

    [JsonProperty("FRS")]
    public List<List<Point3D>> FRSCoordinates { get; set; } = [];

    [JsonProperty("FS_Lobby")]
    public List<List<Point3D>> FSLobbyCoordinates { get; set; } = [];

    [JsonProperty("Discharge_Separation")]
    public List<List<Point3D>> DischargeSeparationCoordinates { get; set; } = [];

    [JsonProperty("Along_Wall")]
    public List<List<Point3D>> AlongWallCoordinates { get; set; } = [];

    [JsonProperty("EVA")]
    public List<List<Point3D>> EVACoordinates { get; set; } = [];

    [JsonProperty("EVA_Overlap")]
    public List<List<Point3D>> EVAOverlapCoordinates { get; set; } = [];

    /// <summary>
    /// Returns null when the file is missing or holds only whitespace. Otherwise Newtonsoft parses
    /// the text, and malformed JSON throws from DeserializeObject.
    /// </summary>
    public static ModelLineCoordinates? ReadFromPath(string path)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        var text = File.ReadAllText(path);

        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        return JsonConvert.DeserializeObject<ModelLineCoordinates>(text);
    }
}
