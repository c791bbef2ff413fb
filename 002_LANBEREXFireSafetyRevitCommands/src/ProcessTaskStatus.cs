/*
 * States a process task moves through; Pending and Running count as unfinished.
 */
#region Namespaces

using LANBEREX.FireSafety.Revit.Commands.ExternalApplications;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands;

public enum ProcessTaskStatus
{
    Pending,
    Running,
    Completed,
    Cancelled,
    Failed
}
