using Autodesk.Revit.DB;
using LANBEREX.FireSafety.Export.Revit.Internal;
using LANBEREX.FireSafety.Serialization;

namespace LANBEREX.FireSafety.Export.Revit;

/// <summary>
/// 提供 Revit 导出能力的顶层入口，将项目数据输出为防火分析所需的 JSON 结构。
/// </summary>
public sealed class FireSafetyRevitExporter
{
    /// <summary>
    /// Builds a new export document from the whole project on every call.
    /// </summary>
    private FireSafetyExportDocument Export(Document document)
    {
        var output = new FireSafetyExportDocument();
        var project = new Rvt_Project(document);
        RevitElementMapper.AppendFromDocument(output, project);
        return output;
    }

    /// <summary>
    /// 从内存中的 Revit Document 提取数据并写入 JSON 文件。
    /// </summary>
    /// <param name="document">已加载的 Revit 项目文档。</param>
    /// <param name="jsonPath">目标 JSON 文件路径。</param>
    public void ExportToFile(Document document, string jsonPath)
    {
        // The whole export is built in memory before anything is written to jsonPath.
        var output = Export(document);
        FireSafetyJson.SaveToFile(output, jsonPath);
    }
}
