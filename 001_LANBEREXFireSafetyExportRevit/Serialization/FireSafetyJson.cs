using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace LANBEREX.FireSafety.Serialization;

/// <summary>
/// Writes the export document as indented JSON. Property names are the C# names. Null values are
/// left out; the mapper turns blank texts into false (RevitElementMapper.ToJTokenOrBoolean) so that
/// those fields are always present in the output.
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
