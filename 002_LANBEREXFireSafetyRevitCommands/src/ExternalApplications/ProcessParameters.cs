#region Namespaces

using System.Linq;
using System.Text;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands.ExternalApplications;

public class ProcessParameters
{
    /// <summary>
    /// Source file path (input file path)
    /// </summary>
    public string? SourceFilePath { get; set; } = null;

    /// <summary>
    /// Target file directory path (not file path)
    /// </summary>
    public string? TargetFolderPath { get; set; } = null;

    /// <summary>
    /// Get Arguments to external applications
    /// </summary>
    /// <returns></returns>
    public string GetArguments(string code)
    {
        // Order is fixed as target folder, then source file, then code.
        var args = new[]
        {
            TargetFolderPath,
            SourceFilePath,
            code
        };

        return string.Join(" ", args.Select(arg => Quote(arg)));
    }

    /// <summary>
    /// Quotes a single command-line argument, escaping embedded quotes and trailing backslashes
    /// </summary>
    private static string Quote(string? arg)
    {
        // Null or empty becomes "" so that the argument positions never shift.
        if (string.IsNullOrEmpty(arg))
        {
            return "\"\"";
        }

        var sb = new StringBuilder("\"");
        var backslashes = 0;
        foreach (var ch in arg)
        {
            // Backslashes are counted and only doubled when a quote follows. For example, a\"b
            // becomes "a\\\"b".
            if (ch == '\\')
            {
                backslashes++;
                continue;
            }

            if (ch == '"')
            {
                sb.Append('\\', backslashes * 2 + 1);
            }
            else
            {
                sb.Append('\\', backslashes);
            }

            sb.Append(ch);
            backslashes = 0;
        }

        // Trailing backslashes are doubled so the closing quote is not escaped. For example,
        // C:\dir\ becomes "C:\dir\\".
        sb.Append('\\', backslashes * 2);
        sb.Append('"');
        return sb.ToString();
    }
}
