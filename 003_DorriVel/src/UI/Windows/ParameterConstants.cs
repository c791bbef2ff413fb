/*
 * Holds parameter name strings as constants, grouped by element category in nested static classes
 * so callers write Category.Name. Several names repeat across categories, so each category can
 * expose the same parameter under its own class.
 */
using Microsoft.Office.Interop.Excel;
using DorriVel.Model.Wizard;

namespace DorriVel.UI.Windows
{
    /// <summary>
    /// Parameter Constants: Adding New Door or else
    /// </summary>
    public static class ParameterConstants
    {
        public static class Door
        {
            /// <summary>
            /// Const values are copied into calling code when it is compiled, so any assembly that
            /// uses them must be rebuilt after a value changes here.
            /// </summary>
            public const string ExitDoor = "BUD-GBP-FS-MOE-Exit_Door";
            public const string ExitDoorSmokeSeal = "BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal";
            public const string ExitDoorVisionPanel = "BUD-GBP-FS-MOE-Exit_Door_Vision_Panel";
            public const string ExitRouteWidth = "BUD-GBP-FS-MOE-Exit_Route_Width";
            /// <summary>
            /// This is the same string as Floor.FRC and Wall.FRC, so all three must be changed
            /// together to keep the categories reading one parameter.
            /// </summary>
            public const string FRC = "BUD-GBP-FS-FRC_FRR";
            public const string PremisesLocation = "BUD-GBP-Common-Premises_Location";
        }

        public static class Floor
        {
            public const string FRC = "BUD-GBP-FS-FRC_FRR";
        }

        public static class Level
        {
            /// <summary>
            /// This is the same string as Door.PremisesLocation.
            /// </summary>
            public const string PremisesLocation = "BUD-GBP-Common-Premises_Location";
            public const string BuildingHeightRestriction = "BUD-GBP-Level-Building_Height_Restriction_under_OZP_Lease";
            public const string Subfloor = "BUD-GBP-Level-Subfloor";
            public const string RoofOverHighestUFS = "BUD-GBP-Level-Roof_Over_highest_UFS";
            public const string ParentLevel = "BUD-GBP-Level-Parent_Level";
        }

        public static class Wall
        {
            public const string FRC = "BUD-GBP-FS-FRC_FRR";
        }
    }
}
