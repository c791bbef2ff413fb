// Stand-in for Revit's API (not Revit itself): the enumerations the add-ins use.
namespace Autodesk.Revit.DB
{
    public enum StorageType { Integer, Double, String, ElementId }

    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Lines = -2000051,
        OST_Rooms = -2000160,
        OST_Doors = -2000023,
        OST_Windows = -2000014,
        OST_Walls = -2000011,
        OST_Floors = -2000032,
        OST_Ceilings = -2000038,
        OST_Stairs = -2000120,
        OST_Columns = -2000100,
        OST_StructuralColumns = -2001330,
        OST_RoomSeparationLines = -2000066,
        OST_GenericModel = -2000151,
        OST_PlumbingFixtures = -2001160,
        OST_Levels = -2000240,
        OST_Views = -2000279,
        OST_ProjectInformation = -2003101,
        OST_Areas = -2003200,
        OST_RvtLinks = -2001352,
        OST_Parking = -2001180,
        OST_FilledRegion = -2000190,
        OST_IOSModelGroups = -2000095,
    }

    public enum BuiltInParameter
    {
        INVALID = -1,
        ROOM_AREA = -1006902,
        ROOM_NAME = -1006901,
        ROOM_NUMBER = -1006900,
        ROOM_HEIGHT = -1006910,
        ROOM_LOWER_OFFSET = -1006912,
        ROOM_PERIMETER = -1006904,
        ROOM_VOLUME = -1006903,
        HOST_AREA_COMPUTED = -1012805,
        HOST_VOLUME_COMPUTED = -1012806,
        ALL_MODEL_MARK = -1001203,
        IFC_GUID = -1019000,
        DOOR_WIDTH = -1001305,
        FAMILY_WIDTH_PARAM = -1001306,
        FLOOR_ATTR_THICKNESS_PARAM = -1007100,
        WALL_ATTR_WIDTH_PARAM = -1004005,
        WALL_BASE_OFFSET = -1001105,
        WALL_TOP_OFFSET = -1001108,
        WALL_USER_HEIGHT_PARAM = -1001300,
        WALL_HEIGHT_TYPE = -1001107,
        STAIRS_ACTUAL_RISER_HEIGHT = -1007207,
        STAIRS_ACTUAL_TREAD_DEPTH = -1007208,
        STAIRS_BASE_LEVEL_PARAM = -1007210,
        STAIRS_LANDING_BASE_ELEVATION = -1007229,
    }

    public enum ViewType { Undefined, FloorPlan, CeilingPlan, Elevation, ThreeD, Schedule, DrawingSheet, ProjectBrowser, Report, DraftingView, Legend, EngineeringPlan, AreaPlan, Section, Detail, CostReport, LoadsReport, PresureLossReport, ColumnSchedule, PanelSchedule, Walkthrough, Rendering, SystemBrowser, Internal }
}
