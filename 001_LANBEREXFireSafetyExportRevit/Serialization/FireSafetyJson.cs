using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace LANBEREX.FireSafety.Serialization;

/// <summary>
/// Writes the export document as JSON. Property names are the C# names. Null values are left out:
/// the mapper turns blank texts into false precisely "so the field is always present in the output"
/// (RevitElementMapper.ToJTokenOrBoolean), which implies that null fields are not written (inferred).
/// </summary>
public static class FireSafetyJson
{
    private static readonly JsonSerializerSettings Settings = new()
    {
        Formatting = Formatting.Indented,
        NullValueHandling = NullValueHandling.Ignore,
    };

    public static void SaveToFile(FireSafetyExportDocument document, string path)
    {
        File.WriteAllText(path, JsonConvert.SerializeObject(document, Settings), new UTF8Encoding(false));
    }
}
