/*
 * Converts Revit elements gathered in an Rvt_Project into the serialization entities of a
 * fire-safety export and appends them, keyed, to a FireSafetyExportDocument. AppendFromDocument is
 * the entry point: it runs each Revit collection through a per-type Map method, builds a key from
 * the mapped Id and source document title, and adds a one-entry dictionary to the matching list.
 * Every mapper starts with PopulateCommonElementFields, family instances also pass through
 * PopulateFamilyInstanceTypeFields, and the rest reads shared or built-in parameters, converts
 * feet to millimetres and derives fire-safety flags from room names. Try helpers catch Revit
 * exceptions and return null, while the mappers themselves do not catch, so an exception there
 * ends the whole append.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using LANBEREX.FireSafety.Serialization;
using Newtonsoft.Json.Linq;
using Tuna.Revit.Extensions;
using Architecture = Autodesk.Revit.DB.Architecture;
using Point3d = LANBEREX.FireSafety.Serialization.Entity.Point3d;

namespace LANBEREX.FireSafety.Export.Revit.Internal;

/// <summary>
/// Maps Revit project elements to the LANBEREX.FireSafety.Serialization entity models.
/// Contains the object-specific field extraction logic (single responsibility: Revit → Serialization mapping).
/// </summary>
internal static class RevitElementMapper
{
    #region Room/Space Keywords for Fire Safety Analysis

    /// <summary>
    /// Keywords used to identify staircase-related spaces.
    /// </summary>
    private static readonly string[] KeywordsStairs = ["STAIRCASE", "STAIR", "ST-"];

    /// <summary>
    /// Keywords used to identify Uninterruptible Power Supply rooms.
    /// </summary>
    private static readonly string[] KeywordsUps = ["UPS"];

    /// <summary>
    /// Keywords used to identify Protected Corridor rooms.
    /// </summary>
    private static readonly string[] KeywordsProtectedCorridor = ["Protected Corridor", "PC"];

    /// <summary>
    /// Keywords used to identify Protected Lobby rooms.
    /// </summary>
    private static readonly string[] KeywordsProtectedLobby = ["Protected Lobby"];

    /// <summary>
    /// Keywords used to identify Emergency Vehicular Access (EVA) rooms.
    /// </summary>
    private static readonly string[] KeywordsEva = ["EVA"];

    /// <summary>
    /// Keywords used to identify Fire Service Lobby rooms.
    /// </summary>
    private static readonly string[] KeywordsFsLobby = ["FS Lobby", "Fireman's Lift Lobby"];

    /// <summary>
    /// Keywords used to identify rooms excluded from fire safety analysis.
    /// </summary>
    private static readonly string[] KeywordsExcluded = ["toilet", "P.D.", "Fireman Lift"];

    #endregion

    // ── Entry point ──────────────────────────────────────────────────────────

    /// <summary>
    /// Appends all elements from <paramref name="project"/> to the
    /// corresponding dictionary-keyed collections in <paramref name="exportDocument"/>.
    /// </summary>
    public static void AppendFromDocument(FireSafetyExportDocument exportDocument, Rvt_Project project)
    {
        // Zones
        foreach (var zone in project.Zones.Where(z => !z.Area.AlmostEquals(0))
            .Select(MapZone))
        {
            // Zones whose Area is almost zero were filtered out just above, so they are never
            // mapped or keyed. BuildExportKey throws when the mapped Id or document title is
            // blank; that exception leaves AppendFromDocument with the collections already filled
            // in place.
            var key = BuildExportKey(zone);
            // Each element is wrapped in its own one-entry dictionary and appended to a list, so
            // two elements with the same key become separate list items instead of one replacing
            // the other.
            exportDocument.Zones.Add(new Dictionary<string, FireSafety.Serialization.Entity.Zone>
            {
                [key] = zone
            });
        }

        // Doors
        foreach (var door in project.Doors.Select(MapDoor))
        {
            // Doors and windows share PopulateFamilyInstanceTypeFields, so both carry type name,
            // Mark and insertion point in addition to their own fields.
            var key = BuildExportKey(door);
            exportDocument.Doors.Add(new Dictionary<string, FireSafety.Serialization.Entity.Door>
            {
                [key] = door
            });
        }

        // Stairs
        foreach (var stair in project.Stairs.Select(MapStair))
        {
            // Stair mapping walks the runs and landings of each stair, so its cost grows with the
            // number of sub-elements.
            var key = BuildExportKey(stair);
            exportDocument.Stairs.Add(new Dictionary<string, FireSafety.Serialization.Entity.Stair>
            {
                [key] = stair
            });
        }

        // Columns (architectural)
        foreach (var column in project.Columns
            .Select(MapColumn))
        {
            // Architectural columns and structural columns go through the same MapColumn but stay
            // in separate export lists.
            var key = BuildExportKey(column);
            exportDocument.Columns.Add(new Dictionary<string, FireSafety.Serialization.Entity.Column>
            {
                [key] = column
            });
        }

        // StructuralColumns
        foreach (var column in project.StructuralColumns
            .Select(MapColumn))
        {
            // Same mapping as the architectural columns; only the target list differs.
            var key = BuildExportKey(column);
            exportDocument.StructuralColumns.Add(new Dictionary<string, FireSafety.Serialization.Entity.Column>
            {
                [key] = column
            });
        }

        // Walls
        foreach (var wall in project.Walls
            .Select(MapWall))
        {
            // Wall keys use the same Id-plus-title format, so walls from linked documents with
            // clashing Ids still get distinct keys when the titles differ.
            var key = BuildExportKey(wall);
            exportDocument.Walls.Add(new Dictionary<string, FireSafety.Serialization.Entity.Wall>
            {
                [key] = wall
            });
        }

        // Floors
        foreach (var floor in project.Floors
            .Select(MapFloor))
        {
            // MapFloor reads the floor sketch directly, so a floor without a readable sketch
            // profile throws and stops the append.
            var key = BuildExportKey(floor);
            exportDocument.Floors.Add(new Dictionary<string, FireSafety.Serialization.Entity.Floor>
            {
                [key] = floor
            });
        }

        // Ceilings
        foreach (var ceiling in project.Ceilings
            .Select(MapCeiling))
        {
            // MapCeiling resolves the ceiling type and sketch through the document and follows the
            // same first-profile rule as floors.
            var key = BuildExportKey(ceiling);
            exportDocument.Ceilings.Add(new Dictionary<string, FireSafety.Serialization.Entity.Ceiling>
            {
                [key] = ceiling
            });
        }

        // Separators
        foreach (var separator in project.Separators
            .Select(MapSeparator))
        {
            // Separators are curve elements; only their line style name and endpoints are
            // exported.
            var key = BuildExportKey(separator);
            exportDocument.Separators.Add(new Dictionary<string, FireSafety.Serialization.Entity.Separator>
            {
                [key] = separator
            });
        }

        // Windows
        foreach (var window in project.Windows
            .Select(MapWindow))
        {
            // Windows reuse the door width lookup for NominalWidth.
            var key = BuildExportKey(window);
            exportDocument.Windows.Add(new Dictionary<string, FireSafety.Serialization.Entity.Window>
            {
                [key] = window
            });
        }

        // Levels
        foreach (Level revitLevel in project.Levels)
        {
            // MapLevel fills only parameter-derived fields; the envelope needs the project
            // document as well, so it is attached here after mapping.
            FireSafety.Serialization.Entity.Level level = MapLevel(revitLevel);

            // Try build envelope from spatial element boundaries
            (List<List<FireSafety.Serialization.Entity.CurveSegment>> Envelope,
             List<List<Point3d>> EnvelopePoints) result =
                BoundaryUtils.TryBuildLevelEnvelopeFromSpatialElements(revitLevel.Document, revitLevel, project.Document);
            // Envelope curves and envelope points come from the same BoundaryUtils call and are
            // stored exactly as returned, with no empty-to-null conversion as done for zone
            // boundaries.
            level.Envelope = result.Envelope;
            level.EnvelopePoints = result.EnvelopePoints;

            // The key is built after the envelope is set, but it only depends on Id and Document,
            // which MapLevel already filled.
            var key = BuildExportKey(level);
            exportDocument.Levels.Add(new Dictionary<string, FireSafety.Serialization.Entity.Level>
            {
                [key] = level
            });
        }

        // ProjectInfo
        foreach (var proj in project.ProjectInfos
            .Select(MapProjectInfo))
        {
            // Project information entries are added as plain entities without an export key,
            // unlike every other collection here.
            exportDocument.ProjectInfo.Add(proj);
        }

        // Temporary Refuge Spaces
        foreach (var trs in project.TemporaryRefugeSpaces
            .Select(MapTemporaryRefugeSpace))
        {
            // Temporary refuge spaces are family instances and are keyed like every other element.
            var key = BuildExportKey(trs);
            exportDocument.TemporaryRefugeSpaces.Add(new Dictionary<string, FireSafety.Serialization.Entity.TemporaryRefugeSpace>
            {
                [key] = trs
            });
        }
    }

    // ── Per-type mappers ──────────────────────────────────────────────────────

    internal static FireSafety.Serialization.Entity.Point3d PointToMillimeters(XYZ point) =>
        new()
        {
            X = point.X.FeetToMillimeters(),
            Y = point.Y.FeetToMillimeters(),
            Z = point.Z.FeetToMillimeters()
        };

    /// <summary>
    /// Direction vectors are unitless, so they are only rounded to two decimals and not converted
    /// to millimetres; for example (0.7071, 0.7071, 0) becomes (0.71, 0.71, 0).
    /// </summary>
    internal static FireSafety.Serialization.Entity.Point3d RoundVector(XYZ vector) =>
        new()
        {
            X = Math.Round(vector.X, 2),
            Y = Math.Round(vector.Y, 2),
            Z = Math.Round(vector.Z, 2)
        };

    /// <summary>
    /// 57.29577951308232 is 180/π; the sign is kept, so -π/2 gives -90 and the result stays in the
    /// range Math.Atan2 produces.
    /// </summary>
    internal static double ToDegrees(double radians) => Math.Round(radians * 57.29577951308232, 6);

    /// <summary>
    /// Used for arc endpoint angles so they are always reported in [0, 360).
    /// </summary>
    internal static double ToPositiveDegrees(double radians)
    {
        // Same factor 180/π as ToDegrees, applied before rounding so the shift below works on the
        // exact value.
        double degrees = radians * 57.29577951308232;
        // Math.Atan2 returns angles in (-180, 180]; adding one turn to negatives maps them into
        // [0, 360), e.g. -π/2 gives -90 then 270.
        if (degrees < 0)
            degrees += 360;
        // Six decimals, the same precision as ToDegrees, so both angle helpers round alike.
        return Math.Round(degrees, 6);
    }

    /// <summary>
    /// Builds a Zone from a Room, Area or other spatial element: common fields first, then shared
    /// parameters, name-based fire-safety flags, geometry, area, volume and, for rooms only, slab
    /// ids.
    /// </summary>
    private static FireSafety.Serialization.Entity.Zone MapZone(SpatialElement spatialElement)
    {
        FireSafety.Serialization.Entity.Zone entity = new();
        // Common fields must be set first because BuildExportKey later reads Id and Document from
        // them.
        PopulateCommonElementFields(spatialElement, entity);

        // Room and Area get fixed labels; any other spatial element (for example a Space) is
        // labelled with its runtime type name.
        entity.Type = spatialElement switch
        {
            Room => "Room",
            Area => "Area",
            _ => spatialElement.GetType().Name
        };
        // Text parameters go through ToJTokenOrBoolean, so a missing or blank value is exported as
        // JSON false instead of null.
        entity.AreaId = ToJTokenOrBoolean(RevitParameterReader.GetString(spatialElement, "BUD-GBP-Common-Area_ID"));
        entity.Use1 = ToJTokenOrBoolean(RevitParameterReader.GetString(spatialElement, "BUD-GBP-UFA-Use_1"));
        entity.Use2 = ToJTokenOrBoolean(RevitParameterReader.GetString(spatialElement, "BUD-GBP-UFA-Use_2"));
        // GetBool returns null when the parameter is missing or unset.
        bool? ventilated = RevitParameterReader.GetBool(spatialElement, "BUD-GBP-FS-Stair-Ventilated_Staircase");
        // Null is collapsed to false only for this flag; the other GetBool results assigned below
        // keep null.
        entity.VentilatedStaircase = ventilated is true;
        // Person count override is copied as GetInteger returns it, including null.
        entity.PersonCount = RevitParameterReader.GetInteger(spatialElement, "BUD-GBP-FS-MOE-Overriding_Person_Count");
        entity.Compartment = RevitParameterReader.GetString(spatialElement, "BUD-GBP-FS-FRC-Compartment");
        // Same shared parameter name as the door 2-way exit flag, so both zones and doors can
        // carry it.
        entity.Is2WayExit = RevitParameterReader.GetBool(spatialElement, "BUD-GBP-FS-MOE-2_Way_Exit");
        entity.ExitRouteId = ToJTokenOrBoolean(RevitParameterReader.GetString(spatialElement, "BUD-GBP-FS-MOE-Staircase_ID"));
        entity.PremiseId = RevitParameterReader.GetString(spatialElement, "BUD-GBP-Common-Premises_ID");
        entity.PremiseLocation = RevitParameterReader.GetString(spatialElement, "BUD-GBP-Common-Premises_Location");
        entity.MultiplexId = ToJTokenOrBoolean(RevitParameterReader.GetString(spatialElement, "BUD-GBP-Common-Multiplex_ID"));
        entity.ScissorsStair = RevitParameterReader.GetBool(spatialElement, "BUD-GBP-FS-Stair-Scissors_Staircase");
        entity.IsFRS = RevitParameterReader.GetBool(spatialElement, "BUD-GBP-FS-Stair-Firefighting_and_Rescue_Stairway");
        entity.SiteAreaDefinition = RevitParameterReader.GetString(spatialElement, "BUD-GBP-Site-Site_Area_Definition");

        // The exit route width is stored as text and is parsed below.
        string? exitWidthRaw = RevitParameterReader.GetString(spatialElement, "BUD-GBP-FS-MOE-Exit_Route_Width");
        // double.TryParse uses the current culture; a value that does not parse leaves ExitWidth
        // unchanged instead of failing the zone.
        if (exitWidthRaw is not null && double.TryParse(exitWidthRaw, out double exitWidthValue))
        {
            entity.ExitWidth = exitWidthValue;
        }

        // Base elevation comes from the room lower offset and is stored as GetDouble returns it,
        // without the FeetToMillimeters conversion used for Perimeter.
        entity.BaseElevation =
            RevitParameterReader.GetDouble(spatialElement, BuiltInParameter.ROOM_LOWER_OFFSET);

        // Height is read through the extension library's room height parameter for every spatial
        // element.
        entity.Height =
            RevitParameterReader.GetDouble(spatialElement, Tuna.Revit.Extensions.BuiltInParameters.Room.Height);

        // For Areas the value just read is replaced by the ROOM_HEIGHT built-in parameter.
        if (spatialElement is Area)
        {
            entity.Height = RevitParameterReader.GetDouble(spatialElement, BuiltInParameter.ROOM_HEIGHT);
        }

        // The room name drives every keyword flag below.
        entity.ZoneName = RevitParameterReader.GetString(spatialElement, Tuna.Revit.Extensions.BuiltInParameters.Room.Name);
        // A missing name becomes empty, so keyword checks never see null and simply match nothing.
        string name = entity.ZoneName ?? string.Empty;

        // UPS must equal the whole name ignoring case, so 'ups' qualifies but 'UPS Room' does not;
        // the other keyword groups below match anywhere in the name.
        entity.IsUPS =
            KeywordsUps.Any(kw => string.Equals(name, kw, StringComparison.OrdinalIgnoreCase));
        entity.IsProtectedLobby =
            KeywordsProtectedLobby.Any(kw => ContainsIgnoreCase(name, kw));
        // Substring match, so the 'PC' keyword flags any name containing those two letters in any
        // case, such as 'PC-01'.
        entity.IsProtectedCorridor =
            KeywordsProtectedCorridor.Any(kw => ContainsIgnoreCase(name, kw));
        // 'STAIR' and 'ST-' make names such as 'Stair B' or 'ST-01' count as staircases.
        entity.IsStaircase =
            KeywordsStairs.Any(kw => ContainsIgnoreCase(name, kw));
        entity.IsFSLobby =
            KeywordsFsLobby.Any(kw => ContainsIgnoreCase(name, kw));

        // A zone lies on the exit path when any name-derived lobby, corridor, staircase or FS
        // lobby flag holds or the firefighting-and-rescue-stairway parameter is true; a null IsFRS
        // counts as false here.
        entity.IsOnExitPath = entity.IsProtectedLobby is true
            || entity.IsProtectedCorridor is true
            || entity.IsStaircase is true
            || entity.IsFSLobby is true
            || entity.IsFRS is true;

        // Only staircases and firefighting-and-rescue stairways count as exits; lobbies and
        // corridors are on the path but are not exits.
        entity.IsExit = entity.IsStaircase is true || entity.IsFRS is true;
        // EVA is a substring match like the lobby and corridor keywords.
        entity.IsEVA =
            KeywordsEva.Any(kw => ContainsIgnoreCase(name, kw));

        // Only Room exposes Perimeter; Areas and other spatial elements keep the default.
        if (spatialElement is Room room)
        {
            entity.Perimeter = room.Perimeter.FeetToMillimeters();
        }

        (List<List<Serialization.Entity.CurveSegment>> Boundary,
         List<List<Point3d>> BoundaryPoints) boundaryResult =
            RevitGeometryExtractor.TryGetSpatialElementBoundaryMillimeters(spatialElement);
        // The extractor returns curve segments and their points as two parallel lists of loops.
        var boundary = boundaryResult.Boundary;
        var boundaryPoints = boundaryResult.BoundaryPoints;
        // An empty boundary is exported as null rather than an empty array, and the same applies
        // to the points.
        entity.Boundary = boundary.Count > 0 ? boundary : null;
        entity.BoundaryPoints = boundaryPoints.Count > 0 ? boundaryPoints : null;
        // The boundary type is read separately from Revit boundary segments and may be null when
        // nothing usable is found.
        entity.BoundaryType = TryGetSpatialElementBoundaryType(spatialElement);
        entity.Number = RevitParameterReader.GetString(spatialElement, Tuna.Revit.Extensions.BuiltInParameters.Room.Number);

        // Exclusion is an exact, case-insensitive name match, so 'Toilet' is excluded but 'Toilet
        // 1' is not; ?? keeps any value IsExcluded already holds.
        entity.IsExcluded = entity.IsExcluded ?? KeywordsExcluded.Any(kw => string.Equals(name, kw, StringComparison.OrdinalIgnoreCase));

        // Area and volume fall back to 0 when every source fails, so these two fields are never
        // null.
        entity.Area = TryGetElementAreaSquareMeters(spatialElement) ?? 0;
        entity.Volume = TryGetElementVolumeCubicMeters(spatialElement) ?? 0;

        // Location is copied only when the extractor returns a point; otherwise X, Y and Z keep
        // their defaults.
        Point3d? location = RevitGeometryExtractor.TryGetLocationPointMillimeters(spatialElement);
        if (location != null)
        {
            entity.X = location.X;
            entity.Y = location.Y;
            entity.Z = location.Z;
        }

        // Slab lookup applies only to rooms; other spatial elements leave BottomSlab and TopSlab
        // unset.
        if (spatialElement is Room roomElement)
        {
            (List<long>? BottomSlab, List<long>? TopSlab) slabResult =
                RoomUtils.TryGetRoomBottomAndTopSlabIds(roomElement);
            List<long>? bottomSlab = slabResult.BottomSlab;
            List<long>? topSlab = slabResult.TopSlab;
            entity.BottomSlab = bottomSlab;
            entity.TopSlab = topSlab;
        }

        // The zone now carries everything BuildExportKey needs, namely Id and Document.
        return entity;
    }

    /// <summary>
    /// Maps a wall: type name, fire parameters, thickness, offsets, top constraint, layer materials
    /// and location-curve geometry with extra arc and ellipse fields.
    /// </summary>
    private static FireSafety.Serialization.Entity.Wall MapWall(Wall wall)
    {
        FireSafety.Serialization.Entity.Wall entity = new();
        PopulateCommonElementFields(wall, entity);

        // WallType may be null, in which case the type name stays null.
        entity.FamilyTypeName = wall.WallType?.Name;
        // FRR uses the false-when-blank rule of ToJTokenOrBoolean.
        entity.FRR = ToJTokenOrBoolean(RevitParameterReader.GetString(wall, "BUD-GBP-FS-FRC_FRR"));
        entity.FireRatedPaint = RevitParameterReader.GetBool(wall, "BUD-GBP-FS-FRC-FRC-Fire_Rated_Paint");
        entity.ProvidePressurization = RevitParameterReader.GetBool(wall, "BUD-GBP-FS-FRC-Provide_Pressurization");

        // Wall Thickness
        double? thicknessFeet =
            wall.WallType?
                .get_Parameter(BuiltInParameter.WALL_ATTR_WIDTH_PARAM)?
                .AsDouble();
        // Thickness is the type's WALL_ATTR_WIDTH_PARAM; when the type or parameter is missing,
        // WallThickness is left unset.
        if (thicknessFeet is not null)
        {
            entity.WallThickness = thicknessFeet.Value.FeetToMillimeters();
        }

        // Base Offset
        entity.BaseOffset = TryGetBuiltInLengthMillimeters(wall, BuiltInParameter.WALL_BASE_OFFSET);

        // Unconnected Height
        entity.UnconnectedHeight = TryGetBuiltInLengthMillimeters(wall, BuiltInParameter.WALL_USER_HEIGHT_PARAM);

        // Top Constraint ("Up to level")
        string? topConstraintValue =
            wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE)?.AsValueString();
        // AsValueString yields display text such as 'Up to level: Level 2'.
        if (topConstraintValue is not null)
        {
            const string prefix = "Up to level: ";
            // Ordinal search, so the prefix must match case and spacing exactly.
            int prefixIndex = topConstraintValue.IndexOf(prefix, StringComparison.Ordinal);
            if (prefixIndex >= 0)
            {
                // Splitting on the prefix and taking the last piece keeps 'Level 2' from 'Up to
                // level: Level 2'; text without the prefix, such as 'Unconnected', is kept as is.
                string[] split = topConstraintValue.Split([prefix], StringSplitOptions.None);
                topConstraintValue = split.LastOrDefault();
            }
        }
        // Blank results become null so the export never carries an empty top constraint.
        entity.TopConstraint = string.IsNullOrWhiteSpace(topConstraintValue) ? null : topConstraintValue;

        // Materials
        entity.Material = GetMaterialNames(wall.WallType);

        // Location curve geometry
        Autodesk.Revit.DB.Curve? curve = (wall.Location as Autodesk.Revit.DB.LocationCurve)?.Curve;

        // Walls without a LocationCurve are treated as straight, with endpoints taken from the
        // extractor.
        if (curve is null)
        {
            // Fall back to bounding-box derived endpoints
            entity.WallType = "Line";
            (Point3d Start, Point3d End) endpoints =
                RevitGeometryExtractor.TryGetCurveEndpointsMillimeters(wall);
            Point3d start = endpoints.Start;
            Point3d end = endpoints.End;
            entity.StartPoint = start;
            entity.EndPoint = end;
        }
        else
        {
            // Endpoints are taken from the curve for every curve kind, before the kind-specific
            // fields are added.
            entity.StartPoint = PointToMillimeters(curve.GetEndPoint(0));
            entity.EndPoint = PointToMillimeters(curve.GetEndPoint(1));

            // The curve kind decides which extra geometry is exported.
            switch (curve)
            {
                case Line:
                    entity.WallType = "Line";
                    break;

                case Arc arc:
                    entity.WallType = "Arc";
                    entity.Normal = RoundVector(arc.Normal);
                    entity.Center = PointToMillimeters(arc.Center);
                    entity.Radius = arc.Radius.FeetToMillimeters();
                    // Angles are measured in plan from the arc centre to each endpoint; an
                    // endpoint straight below the centre gives Atan2(-r, 0) = -π/2, stored as 270.
                    entity.StartAngle = ToPositiveDegrees(Math.Atan2(
                        arc.GetEndPoint(0).Y - arc.Center.Y,
                        arc.GetEndPoint(0).X - arc.Center.X));
                    // Same construction for the end point, so both angles share the [0, 360)
                    // range.
                    entity.EndAngle = ToPositiveDegrees(Math.Atan2(
                        arc.GetEndPoint(1).Y - arc.Center.Y,
                        arc.GetEndPoint(1).X - arc.Center.X));
                    break;

                case Ellipse ellipse:
                    entity.WallType = "Ellipse";
                    // The normal is rounded only, like the arc normal.
                    entity.Normal = RoundVector(ellipse.Normal);
                    entity.Center = PointToMillimeters(ellipse.Center);
                    entity.RadiusX = ellipse.RadiusX.FeetToMillimeters();
                    entity.RadiusY = ellipse.RadiusY.FeetToMillimeters();
                    // Axis directions are unitless and only rounded, while radii and centre are
                    // converted to millimetres.
                    entity.MajorAxis = RoundVector(ellipse.XDirection);
                    entity.MinorAxis = RoundVector(ellipse.YDirection);
                    // Orientation is the plan angle of the major axis and keeps its sign, e.g. an
                    // axis pointing to -Y gives -90.
                    entity.Orientation = ToDegrees(Math.Atan2(
                        ellipse.XDirection.Y,
                        ellipse.XDirection.X));
                    break;

                // Any other curve kind, such as a NurbSpline, is labelled Line and exported with
                // only its endpoints.
                default:
                    entity.WallType = "Line";
                    break;
            }
        }

        return entity;
    }

    /// <summary>
    /// Maps a stair: actual riser and tread sizes, narrowest run width, run and landing centre
    /// paths, and a reference point near the first step.
    /// </summary>
    private static FireSafety.Serialization.Entity.Stair MapStair(Architecture.Stairs stair)
    {
        FireSafety.Serialization.Entity.Stair entity = new();
        PopulateCommonElementFields(stair, entity);

        // Both sizes come from built-in parameters and are null when missing or not stored as
        // doubles.
        entity.RiserHeight = TryGetBuiltInLengthMillimeters(stair, BuiltInParameter.STAIRS_ACTUAL_RISER_HEIGHT);
        entity.TreadDepth = TryGetBuiltInLengthMillimeters(stair, BuiltInParameter.STAIRS_ACTUAL_TREAD_DEPTH);
        // Width is the narrowest run, so a stair with runs of different widths reports the
        // smallest one.
        entity.Width = TryGetNominalStairWidthMillimeters(stair);
        List<FireSafety.Serialization.Entity.StairPath> runPaths = TryGetStairRunPaths(stair);
        // An empty run list, including one produced by a caught exception, is exported as null.
        entity.RunPaths = runPaths.Count > 0 ? runPaths : null;

        // LandingPaths — export as JSON array; null when no landings are tracked.
        List<FireSafety.Serialization.Entity.StairPath>? landingPaths = TryGetStairLandingPaths(stair);
        // Landing paths are serialized to a JToken; the helper already returns null for no
        // landings or on failure.
        entity.LandingPaths = landingPaths is null
            ? null
            : JToken.FromObject(landingPaths);

        // May be null when the stair has no runs or no usable solid edges.
        entity.FirstStepCenter = TryGetStairFirstStepCenter(stair);

        return entity;
    }

    /// <summary>
    /// Maps a floor: type name, layer materials, FRR, the first sketch loop as millimetre segments,
    /// and thickness.
    /// </summary>
    private static FireSafety.Serialization.Entity.Floor MapFloor(Floor floor)
    {
        FireSafety.Serialization.Entity.Floor entity = new();
        PopulateCommonElementFields(floor, entity);
        entity.FamilyTypeName = floor.FloorType?.Name;
        entity.Material = GetMaterialNames(floor.FloorType);
        entity.FRR = ToJTokenOrBoolean(RevitParameterReader.GetString(floor, "BUD-GBP-FS-FRC_FRR"));

        // Reads the floor's sketch directly; a floor without a sketch element fails here.
        Sketch sketch = floor.Document.GetElement<Sketch>(floor.SketchId);
        // Only Profile[0], the sketch's first curve loop, is read; any further loops are not
        // exported.
        CurveArray firstProfile = sketch.Profile[0];
        List<FireSafety.Serialization.Entity.CurveSegment> profile =
            [];
        foreach (Autodesk.Revit.DB.Curve profileCurve in firstProfile)
        {
            FireSafety.Serialization.Entity.CurveSegment segment =
                RevitGeometryExtractor.CreateCurveSegmentMillimeters(profileCurve);
            profile.Add(segment);
        }
        // The single loop is wrapped in an outer list so the shape matches multi-loop boundaries
        // elsewhere.
        entity.FloorProfile = [profile];
        // The null-forgiving .Value requires the thickness parameter; a null from GetDouble throws
        // here and stops the append.
        entity.Thickness = RevitParameterReader
            .GetDouble(floor, BuiltInParameter.FLOOR_ATTR_THICKNESS_PARAM)!.Value;

        return entity;
    }

    /// <summary>
    /// Maps a ceiling like a floor, but resolves its type by id and exports no thickness.
    /// </summary>
    private static FireSafety.Serialization.Entity.Ceiling MapCeiling(Ceiling ceiling)
    {
        FireSafety.Serialization.Entity.Ceiling entity = new();
        PopulateCommonElementFields(ceiling, entity);

        // Ceiling has no typed accessor used here, so the type is fetched from the document by
        // GetTypeId.
        CeilingType ceilingType = ceiling.Document
            .GetElement<CeilingType>(ceiling.GetTypeId());
        entity.FamilyTypeName = ceilingType.Name;
        entity.Material = GetMaterialNames(ceilingType);
        entity.FRR = ToJTokenOrBoolean(RevitParameterReader.GetString(ceiling, "BUD-GBP-FS-FRC_FRR"));

        Sketch sketch = ceiling.Document.GetElement<Sketch>(ceiling.SketchId);
        // Same first-loop-only rule as MapFloor.
        CurveArray firstProfile = sketch.Profile[0];
        List<FireSafety.Serialization.Entity.CurveSegment> profile =
            [];
        foreach (Autodesk.Revit.DB.Curve profileCurve in firstProfile)
        {
            FireSafety.Serialization.Entity.CurveSegment segment =
                RevitGeometryExtractor.CreateCurveSegmentMillimeters(profileCurve);
            profile.Add(segment);
        }
        // Wrapped as a one-loop list, matching FloorProfile.
        entity.CeilingProfile = [profile];

        return entity;
    }

    /// <summary>
    /// Maps a separator line: the line style name is stored in WallType, plus start and end points.
    /// </summary>
    private static FireSafety.Serialization.Entity.Separator MapSeparator(CurveElement separator)
    {
        FireSafety.Serialization.Entity.Separator entity = new();
        PopulateCommonElementFields(separator, entity);

        // A missing line style leaves WallType null.
        entity.WallType = separator.LineStyle?.Name;

        (FireSafety.Serialization.Entity.Point3d? Start, FireSafety.Serialization.Entity.Point3d? End) endpoints =
            TryGetCurveElementEndpointsMillimeters(separator);
        // Either point may be null when neither the extractor nor the geometry curve yields
        // endpoints.
        FireSafety.Serialization.Entity.Point3d? start = endpoints.Start;
        FireSafety.Serialization.Entity.Point3d? end = endpoints.End;
        entity.StartPoint = start;
        entity.EndPoint = end;

        return entity;
    }

    /// <summary>
    /// Maps a window: type fields, rooms on each side for the last phase, FRR, nominal width and
    /// host wall id.
    /// </summary>
    private static FireSafety.Serialization.Entity.Window MapWindow(FamilyInstance window)
    {
        FireSafety.Serialization.Entity.Window entity = new();
        PopulateCommonElementFields(window, entity);
        PopulateFamilyInstanceTypeFields(window, entity);

        // Room relations depend on the phase; the last phase in the document's phase list is used.
        Phase lastPhase = window.Document.Phases.Cast<Phase>().LastOrDefault()!;
        if (lastPhase is not null)
        {
            // Room ids are numeric ElementId values, null when there is no room on that side.
            entity.ToRoom = TryGetElementIdValue(window.get_ToRoom(lastPhase)?.Id);
            entity.FromRoom = TryGetElementIdValue(window.get_FromRoom(lastPhase)?.Id);
        }

        entity.FRR = ToJTokenOrBoolean(RevitParameterReader.GetString(window, "BUD-GBP-FS-FRC_FRR"));
        // The door width helper is reused, so its four-step lookup and 0 fallback also apply to
        // windows.
        entity.NominalWidth = GetNominalDoorWidthMillimeters(window);

        // Host wall
        entity.HostingWall = TryGetElementIdValue(window.Host?.Id);

        return entity;
    }

    /// <summary>
    /// Maps a door: type fields, rooms on each side for the last phase, host wall, egress and fire
    /// parameters, nominal width and mark.
    /// </summary>
    private static FireSafety.Serialization.Entity.Door MapDoor(FamilyInstance door)
    {
        FireSafety.Serialization.Entity.Door entity = new();
        PopulateCommonElementFields(door, entity);
        PopulateFamilyInstanceTypeFields(door, entity);

        // Same last-phase rule as MapWindow for the room lookup.
        Phase lastPhase = door.Document.Phases.Cast<Phase>().LastOrDefault()!;
        if (lastPhase is not null)
        {
            entity.ToRoom = TryGetElementIdValue(door.get_ToRoom(lastPhase)?.Id);
            entity.FromRoom = TryGetElementIdValue(door.get_FromRoom(lastPhase)?.Id);
        }

        // Host id is null for unhosted doors.
        entity.HostingWall = TryGetElementIdValue(door.Host?.Id);
        entity.SmokeSeal = RevitParameterReader.GetBool(door, "BUD-GBP-FS-MOE-Exit_Door_Smoke_Seal");
        entity.VisionPanel = RevitParameterReader.GetBool(door, "BUD-GBP-FS-MOE-Exit_Door_Vision_Panel");
        // Width lookup order and zero handling are described in GetNominalDoorWidthMillimeters.
        entity.NominalWidth = GetNominalDoorWidthMillimeters(door);

        // Fire exit
        entity.IsFireExit = RevitParameterReader.GetBool(door, "BUD-GBP-FS-MOE-Exit_Door");

        // Sprinkler
        entity.SprinklerBothSide = RevitParameterReader.GetBool(door, "BUD-GBP-FS-FRC-Sprinkler_Both_Side");

        // 2-way exit
        entity.Is2WayExit = RevitParameterReader.GetBool(door, "BUD-GBP-FS-MOE-2_Way_Exit");

        // Paint
        entity.FireRatedPaint = RevitParameterReader.GetBool(door, "BUD-GBP-FS-FRC-FRC-Fire_Rated_Paint");

        // FRR
        entity.FRR = ToJTokenOrBoolean(RevitParameterReader.GetString(door, "BUD-GBP-FS-FRC_FRR"));

        // Mark
        string? markValue =
            door.get_Parameter(BuiltInParameter.ALL_MODEL_MARK)?.AsValueString();
        // Mark was already set by PopulateFamilyInstanceTypeFields, as false when blank; it is
        // replaced here only when the ALL_MODEL_MARK display string is non-blank.
        if (!string.IsNullOrWhiteSpace(markValue))
        {
            entity.Mark = new JValue(markValue);
        }

        return entity;
    }

    /// <summary>
    /// Maps a level's name, premise location, parent level, elevation in millimetres and two flags;
    /// the envelope is added by the caller.
    /// </summary>
    private static FireSafety.Serialization.Entity.Level MapLevel(Level level)
    {
        FireSafety.Serialization.Entity.Level entity = new();
        PopulateCommonElementFields(level, entity);
        entity.Name = level.Name;
        entity.PremiseLocation = RevitParameterReader.GetString(level, "BUD-GBP-Common-Premises_Location");
        // A missing parent level is exported as false, per ToJTokenOrBoolean.
        entity.HostLevel = ToJTokenOrBoolean(RevitParameterReader.GetString(level, "BUD-GBP-Level-Parent_Level"));

        // Elevation is converted from Revit feet, e.g. 10 ft becomes 3048 mm.
        entity.Elevation = level.Elevation.FeetToMillimeters();
        entity.RoofOverUfs = RevitParameterReader.GetBool(level, "BUD-GBP-Level-Roof_Over_highest_UFS");
        // The helper already maps a missing parameter to false, so the level flag is never null.
        entity.IsInvalidLevel = TryGetElementIsInvalidLevel(level) ?? false;

        return entity;
    }

    /// <summary>
    /// Only common fields and the sprinkler-protected location are taken from the project
    /// information element.
    /// </summary>
    private static FireSafety.Serialization.Entity.ProjectInfo MapProjectInfo(Element projectInfo)
    {
        FireSafety.Serialization.Entity.ProjectInfo entity = new();
        PopulateCommonElementFields(projectInfo, entity);
        entity.SprinklerProtectedLocation =
            ToJTokenOrBoolean(RevitParameterReader.GetString(projectInfo, "BUD-GBP-FS-FRC-Sprinkler_Protected"));
        return entity;
    }

    /// <summary>
    /// Maps a refuge-space family instance: type fields, the room it sits in, and its width, length
    /// and name.
    /// </summary>
    private static FireSafety.Serialization.Entity.TemporaryRefugeSpace MapTemporaryRefugeSpace(
        FamilyInstance trsInstance)
    {
        FireSafety.Serialization.Entity.TemporaryRefugeSpace entity = new();
        PopulateCommonElementFields(trsInstance, entity);
        PopulateFamilyInstanceTypeFields(trsInstance, entity);

        var doc = trsInstance.Document;
        // The room lookup uses the phase the instance was created in; without that phase RoomId
        // stays null.
        var phase = doc.GetElement(trsInstance.CreatedPhaseId) as Phase;
        Architecture.Room? room = phase is not null ? trsInstance.get_Room(phase) : null;

        // Instance parameters win; the type's parameter is read only when the instance value is
        // null.
        double? width = RevitParameterReader.GetLengthMillimeters(trsInstance, "Width")
            ?? (trsInstance.Symbol is not null ? RevitParameterReader.GetLengthMillimeters(trsInstance.Symbol, "Width") : (double?)null);
        double? length = RevitParameterReader.GetLengthMillimeters(trsInstance, "Length")
            ?? (trsInstance.Symbol is not null ? RevitParameterReader.GetLengthMillimeters(trsInstance.Symbol, "Length") : (double?)null);

        // RoomId is the ElementId's string form, unlike the numeric room ids of doors and windows.
        entity.RoomId = room?.Id.ToString();
        entity.Width = width;
        entity.Length = length;
        entity.Name = trsInstance.Name;

        return entity;
    }

    /// <summary>
    /// Column mapping order: common fields, family instance fields, then column-specific size,
    /// offsets and rotation.
    /// </summary>
    private static FireSafety.Serialization.Entity.Column MapColumn(FamilyInstance column)
    {
        FireSafety.Serialization.Entity.Column entity = new();
        PopulateCommonElementFields(column, entity);
        PopulateFamilyInstanceTypeFields(column, entity);
        PopulateColumnFields(column, entity);
        return entity;
    }

    // ── Shared field population methods (single responsibility) ───────────────

    /// <summary>
    /// Populates geometry and material fields shared by all columns.
    /// </summary>
    private static void PopulateColumnFields(FamilyInstance column, FireSafety.Serialization.Entity.Column entity)
    {
        // Material is read from the type because this code reads it as a type parameter.
        FamilySymbol? symbol = column.Symbol;

        // Materials
        string? matValue =
            symbol is not null
                ? RevitParameterReader.GetString(symbol, "Material")
                : null;
        // '<By Category>' means no material is assigned on the type; the type name is then
        // recorded in MissingMaterial and Material stays null.
        if (string.Equals(matValue, "<By Category>", StringComparison.OrdinalIgnoreCase))
        {
            entity.MissingMaterial = symbol?.Name;
            entity.Material = null;
        }
        else
        {
            // A null material, including when there is no symbol, lands here and leaves both
            // fields null.
            entity.Material = matValue;
            entity.MissingMaterial = null;
        }

        // Width / Depth — read Depth, Width and Height, then drop the degenerate one.
        double? depth = RevitParameterReader.GetDouble(column, "Depth");
        double? rawWidth = RevitParameterReader.GetDouble(column, "Width");
        double? height = RevitParameterReader.GetDouble(column, "Height");

        // Counts which of Depth, Width and Height are missing to pick the two values that describe
        // the section.
        int nullCount = new[] { depth, rawWidth, height }.Count(v => v is null);
        double? width = null, computedDepth = null;
        // All three present, or Height missing: use Width and Depth as is. Width missing but
        // Height present: Depth becomes width and Height becomes depth. Depth missing with Width
        // and Height present: Width and Height. E.g. Depth=0.5, Width=null, Height=0.6 gives width
        // 0.5 and depth 0.6.
        if (nullCount == 0 || height is null)
        {
            // No ambiguity: drop the Height parameter.
            width = rawWidth;
            computedDepth = depth;
        }
        else if (rawWidth is null)
        {
            // BUD-format: two well-defined params are Depth and Height.
            width = depth;
            // If Depth is also missing, width stays null while depth takes Height, so the b/h
            // fallback below is skipped.
            computedDepth = height;
        }
        else if (depth is null)
        {
            // Inconsistent model: Width and Height are ground truth.
            width = rawWidth;
            // Reached only when Height and Width are present and Depth is missing.
            computedDepth = height;
        }

        // Fallback for b/h schedule columns.
        if (width is null && computedDepth is null)
        {
            // Runs only when both values are still null, and takes b and h only when both exist.
            double? bRaw = RevitParameterReader.GetDouble(column, "b");
            double? hRaw = RevitParameterReader.GetDouble(column, "h");
            if (bRaw is not null && hRaw is not null)
            {
                width = bRaw;
                computedDepth = hRaw;
            }
        }

        // Width and Depth are stored as GetDouble returns them, without the millimetre conversion
        // applied to the offsets read with GetLengthMillimeters.
        entity.Width = width;
        entity.Depth = computedDepth;

        // Base Offset
        entity.BaseOffset = RevitParameterReader.GetLengthMillimeters(column, "Base Offset");

        // Top Offset / Level
        entity.TopOffset = RevitParameterReader.GetLengthMillimeters(column, "Top Offset");
        // The top level is exported as its display text.
        entity.TopLevel = RevitParameterReader.GetString(column, "Top Level");

        // Rotation
        entity.Rotation = TryGetRotationDegrees(column);
    }

    /// <summary>
    /// Populates FamilyTypeName, Mark, and X, Y, Z from a FamilyInstance.
    /// </summary>
    private static void PopulateFamilyInstanceTypeFields(FamilyInstance instance, FireSafety.Serialization.Entity.FamilyInstance entity)
    {
        // Shared by doors, windows, columns and refuge spaces.
        var symbol = instance.Symbol;

        // ??= keeps a type name the entity may already have and fills it from the symbol only when
        // empty.
        entity.FamilyTypeName ??= symbol?.Name;
        // A blank mark becomes JSON false; MapDoor may later replace it with the display string.
        entity.Mark = ToJTokenOrBoolean(
            RevitParameterReader.GetString(instance, BuiltInParameter.ALL_MODEL_MARK));

        // Only point-located instances get X, Y and Z; others keep the defaults.
        Point3d? location = RevitGeometryExtractor.TryGetLocationPointMillimeters(instance);
        if (location is not null)
        {
            entity.X = location.X;
            entity.Y = location.Y;
            entity.Z = location.Z;
        }
    }

    /// <summary>
    /// Fills the fields every entity carries; BuildExportKey depends on Id and Document set here.
    /// </summary>
    private static void PopulateCommonElementFields(
        Element revitElement,
        FireSafety.Serialization.Entity.Element target)
    {
        (FireSafety.Serialization.Entity.Point3d BoundingBoxMax,
         FireSafety.Serialization.Entity.Point3d BoundingBoxMin) boundingBox =
            RevitGeometryExtractor.TryGetBoundingBoxMillimeters(revitElement);
        FireSafety.Serialization.Entity.Point3d boundingBoxMax = boundingBox.BoundingBoxMax;
        FireSafety.Serialization.Entity.Point3d boundingBoxMin = boundingBox.BoundingBoxMin;
        target.BoundingBoxMax = boundingBoxMax;
        target.BoundingBoxMin = boundingBoxMin;
        // The document title, not its path, identifies the source file in the export key.
        target.Document = revitElement.Document?.Title;
        // Id is the ElementId's string form and must be non-blank for key building.
        target.Id = revitElement.Id.ToString();
        target.UniqueId = revitElement.UniqueId;
        // The IFC GUID is taken from the parameter's display string and is null when the parameter
        // is absent.
        target.IfcGuid = revitElement.get_Parameter(BuiltInParameter.IFC_GUID)?.AsValueString();
        // Level name resolution order is described in TryGetLevelName.
        target.Level = TryGetLevelName(revitElement);
    }

    /// <summary>
    /// Builds '&lt;Id&gt;_&lt;title in Base64&gt;' so elements from different documents with the
    /// same Id get distinct keys.
    /// </summary>
    private static string BuildExportKey(FireSafety.Serialization.Entity.Element element)
    {
        // Throws rather than building a partial key; the exception propagates out of
        // AppendFromDocument.
        if (string.IsNullOrWhiteSpace(element.Id))
        {
            throw new InvalidOperationException("element_Id is required to build export key.");
        }

        if (string.IsNullOrWhiteSpace(element.Document))
        {
            throw new InvalidOperationException("document is required to build export key.");
        }

        // The title is UTF-8 encoded before Base64, e.g. Id '12345' and title 'A' give 'QQ==' and
        // the key '12345_QQ=='.
        string base64Dt = Convert.ToBase64String(Encoding.UTF8.GetBytes(element.Document));

        // Replaces '+' and '/' with '-' and '_' so the encoded part is URL and file-name friendly;
        // '=' padding is kept.
        string base64DtSp = base64Dt.Replace('+', '-').Replace('/', '_');

        return $"{element.Id}_{base64DtSp}";
    }

    /// <summary>
    /// Returns the boundary as loops of [curve kind, bounding element id] pairs, or null when
    /// nothing usable is found or Revit throws.
    /// </summary>
    private static JToken? TryGetSpatialElementBoundaryType(SpatialElement spatialElement)
    {
        try
        {
            var options = new SpatialElementBoundaryOptions();
            // Default boundary options are used.
            IList<IList<BoundarySegment>>? loops = spatialElement.GetBoundarySegments(options);
            if (loops is null)
            {
                return null;
            }

            var outer = new JArray();
            foreach (IList<BoundarySegment>? loop in loops)
            {
                var inner = new JArray();
                foreach (BoundarySegment seg in loop)
                {
                    // Segments not created by an element carry InvalidElementId and are skipped.
                    if (seg.ElementId == ElementId.InvalidElementId)
                        continue;
                    var element = seg.GetCurve();
                    if (element is null)
                        continue;

                    // Known curve kinds get fixed names; other kinds use their runtime type name.
                    string kind = element switch
                    {
                        Line => "Line",
                        Arc => "Arc",
                        Ellipse => "Ellipse",
                        _ => element.GetType().Name
                    };
                    // Each pair looks like ["Line", 123456], where the number is the bounding
                    // element's id.
                    inner.Add(new JArray(kind, GetElementIdValue(seg.ElementId)));
                }
                // Loops that lost every segment are dropped instead of exported empty.
                if (inner.Count > 0)
                    outer.Add(inner);
            }
            // An element with no usable loops yields null rather than an empty array.
            return outer.Count > 0 ? outer : null;
        }
        catch
        {
            // Any Revit failure while reading boundaries is reported as no boundary type.
            return null;
        }
    }

    /// <summary>
    /// Returns a built-in length in millimetres, or null when it is missing, not stored as a
    /// double, or throws.
    /// </summary>
    private static double? TryGetBuiltInLengthMillimeters(Element element, BuiltInParameter parameter)
    {
        try
        {
            Parameter? p = element.get_Parameter(parameter);
            if (p is null || p.StorageType != StorageType.Double)
                return null;
            return p.AsDouble().FeetToMillimeters();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Reads the numeric id through reflection so it works whether ElementId exposes an int
    /// IntegerValue or a long Value property.
    /// </summary>
    private static int GetElementIdValue(ElementId elementId)
    {
        PropertyInfo? integerValueProp =
            typeof(ElementId).GetProperty("IntegerValue");
        if (integerValueProp is not null)
        {
            object? v = integerValueProp.GetValue(elementId);
            // The int IntegerValue property is tried first.
            if (v is int i)
                return i;
        }
        PropertyInfo? valueProp =
            typeof(ElementId).GetProperty("Value");
        if (valueProp is not null)
        {
            object? v = valueProp.GetValue(elementId);
            if (v is int i)
                return i;
            // A long Value is narrowed to int by the cast.
            if (v is long l)
                return (int)l;
        }
        // When neither property yields a number, the hash code stands in as the id.
        return elementId.GetHashCode();
    }

    /// <summary>
    /// Area counterpart of the built-in length helper, converting square feet to square metres.
    /// </summary>
    private static double? TryGetBuiltInAreaSquareMeters(Element element, BuiltInParameter parameter)
    {
        try
        {
            Parameter? p = element.get_Parameter(parameter);
            if (p is null || p.StorageType != StorageType.Double)
                return null;
            return p.AsDouble().SquareFeetToSquareMeters();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Volume counterpart, converting cubic feet to cubic metres.
    /// </summary>
    private static double? TryGetBuiltInVolumeCubicMeters(Element element, BuiltInParameter parameter)
    {
        try
        {
            Parameter? p = element.get_Parameter(parameter);
            if (p is null || p.StorageType != StorageType.Double)
                return null;
            return p.AsDouble().CubicFeetToCubicMeters();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Room and Area expose Area directly; other elements try HOST_AREA_COMPUTED, then a parameter
    /// named 'Area'.
    /// </summary>
    private static double? TryGetElementAreaSquareMeters(Element element)
    {
        try
        {
            if (element is Architecture.Room room)
                return room.Area.SquareFeetToSquareMeters();
            if (element is Area area)
                return area.Area.SquareFeetToSquareMeters();
            double? built = TryGetBuiltInAreaSquareMeters(element, BuiltInParameter.HOST_AREA_COMPUTED);
            if (built is not null)
                return built;
            return TryGetAreaFromNamedParameterSquareMeters(element, "Area");
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Only Room exposes Volume here; Areas and other elements try HOST_VOLUME_COMPUTED, then a
    /// parameter named 'Volume'.
    /// </summary>
    private static double? TryGetElementVolumeCubicMeters(Element element)
    {
        try
        {
            if (element is Architecture.Room room)
                return room.Volume.CubicFeetToCubicMeters();
            double? built = TryGetBuiltInVolumeCubicMeters(element, BuiltInParameter.HOST_VOLUME_COMPUTED);
            if (built is not null)
                return built;
            return TryGetVolumeFromNamedParameterCubicMeters(element, "Volume");
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Looks the parameter up by name, so it finds shared or project parameters with that exact
    /// name.
    /// </summary>
    private static double? TryGetAreaFromNamedParameterSquareMeters(Element element, string parameterName)
    {
        try
        {
            Parameter? p = element.LookupParameter(parameterName);
            if (p is null || p.StorageType != StorageType.Double)
                return null;
            return p.AsDouble().SquareFeetToSquareMeters();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Same name lookup as the area helper, converting cubic feet to cubic metres.
    /// </summary>
    private static double? TryGetVolumeFromNamedParameterCubicMeters(Element element, string parameterName)
    {
        try
        {
            Parameter? p = element.LookupParameter(parameterName);
            if (p is null || p.StorageType != StorageType.Double)
                return null;
            return p.AsDouble().CubicFeetToCubicMeters();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Returns false, never null, when the invalid-level parameter is missing, so callers always
    /// get a definite value.
    /// </summary>
    private static bool? TryGetElementIsInvalidLevel(Level element)
    {
        bool? result = RevitParameterReader.GetBool(element, "BUD-GBP-Level-Invalid_Level");
        if (result == null)
        {
            return false;
        }
        return result;
    }

    /// <summary>
    /// Tries, in order: a room's level, the element's LevelId, the stair base level for stairs,
    /// then a parameter named 'Level'; null when all are blank.
    /// </summary>
    private static string? TryGetLevelName(Element element)
    {
        if (element is Architecture.Room room && room.Level is not null)
        {
            return room.Level.Name;
        }

        // Elements without a level have InvalidElementId here and fall through to the parameter
        // lookups.
        if (element.LevelId != ElementId.InvalidElementId)
        {
            if (element.Document.GetElement(element.LevelId) is Level level)
            {
                return level.Name;
            }
        }

        string? levelValue = "";

        if (element is Architecture.Stairs)
        {
            // Stairs keep their base level in STAIRS_BASE_LEVEL_PARAM; its display string is the
            // level name.
            levelValue =
                element.get_Parameter(BuiltInParameter.STAIRS_BASE_LEVEL_PARAM).AsValueString();
        }
        else
        {
            levelValue =
                element.LookupParameter("Level")?.AsValueString();
        }

        // Blank text becomes null so an empty level name is never exported.
        return string.IsNullOrWhiteSpace(levelValue) ? null : levelValue;
    }

    /// <summary>
    /// Returns the first non-zero width from four sources, converted from feet; 0 when all are zero
    /// or missing, null when Revit throws.
    /// </summary>
    private static double? GetNominalDoorWidthMillimeters(FamilyInstance door)
    {
        try
        {
            // Treated as feet → mm
            Parameter? p1 = door.LookupParameter("BUD-GBP-FS-MOE-Exit_Route_Width");
            // The exit route width parameter is used only when stored as a double, unlike zones
            // where the same name is read as text.
            if (p1 != null && p1.StorageType == StorageType.Double)
            {
                double v = p1.AsDouble();
                // Values within 1e-9 of zero count as unset, so a zero-valued parameter does not
                // hide the later sources.
                if (Math.Abs(v) > 1e-9)
                    return v.FeetToMillimeters();
            }

            // Next, the type's DOOR_WIDTH.
            Parameter? p2 = door.Symbol?.get_Parameter(BuiltInParameter.DOOR_WIDTH);
            if (p2 != null && p2.StorageType == StorageType.Double)
            {
                double v = p2.AsDouble();
                if (Math.Abs(v) > 1e-9)
                    return v.FeetToMillimeters();
            }

            // Then the instance FAMILY_WIDTH_PARAM.
            Parameter? p3 = door.get_Parameter(BuiltInParameter.FAMILY_WIDTH_PARAM);
            if (p3 != null && p3.StorageType == StorageType.Double)
            {
                double v = p3.AsDouble();
                if (Math.Abs(v) > 1e-9)
                    return v.FeetToMillimeters();
            }

            // Finally any instance parameter named 'Width'.
            Parameter? p4 = door.LookupParameter("Width");
            if (p4 != null && p4.StorageType == StorageType.Double)
            {
                double v = p4.AsDouble();
                if (Math.Abs(v) > 1e-9)
                    return v.FeetToMillimeters();
            }

            // 0 separates 'no width found' from the null returned on a Revit exception.
            return 0;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Collects material names of every compound-structure layer that has a material.
    /// </summary>
    private static string[] GetMaterialNames(HostObjAttributes element)
    {
        var doc = element.Document;
        CompoundStructure compoundStructure = element.GetCompoundStructure();
        // Types without a compound structure return an empty array, not null.
        if (compoundStructure is null)
        {
            return [];
        }
        IList<CompoundStructureLayer> layers = compoundStructure.GetLayers();
        var names = new List<string>();
        foreach (CompoundStructureLayer structureLayer in layers)
        {
            // Layers with no material carry InvalidElementId and are skipped.
            if (structureLayer.MaterialId == ElementId.InvalidElementId)
            {
                continue;
            }

            // The material is resolved from the type's document by id.
            Element material = doc.GetElement<Material>(structureLayer.MaterialId);
            string? name = material.Name;
            // Blank names are skipped, so the array holds only named materials and may repeat a
            // name used by several layers.
            if (!string.IsNullOrWhiteSpace(name))
            {
                names.Add(name);
            }
        }

        return names.ToArray();
    }

    /// <summary>
    /// Blank or null text becomes JSON false; any other text is kept as a JSON string, e.g. '  '
    /// gives false and '2h' gives "2h".
    /// </summary>
    private static JToken? ToJTokenOrBoolean(string? value)
    {
        return string.IsNullOrWhiteSpace(value)
            ? new JValue(false)
            : new JValue(value);
    }

    /// <summary>
    /// Null-safe wrapper over GetElementIdValue, so a missing room or host maps to null.
    /// </summary>
    private static long? TryGetElementIdValue(ElementId? elementId)
    {
        if (elementId is null)
            return null;
        return GetElementIdValue(elementId);
    }

    /// <summary>
    /// Returns a curve element's endpoints in millimetres: first from the extractor, then from its
    /// GeometryCurve; (null, null) when both fail or Revit throws.
    /// </summary>
    private static (FireSafety.Serialization.Entity.Point3d? Start,
        FireSafety.Serialization.Entity.Point3d? End) TryGetCurveElementEndpointsMillimeters(CurveElement curveElement)
    {
        try
        {
            (FireSafety.Serialization.Entity.Point3d? StartPoint, FireSafety.Serialization.Entity.Point3d? EndPoint)
                endpoints = RevitGeometryExtractor.TryGetCurveEndpointsMillimeters(curveElement);
            FireSafety.Serialization.Entity.Point3d? start = endpoints.StartPoint;
            FireSafety.Serialization.Entity.Point3d? end = endpoints.EndPoint;
            // One non-null point is enough to accept the extractor's result, so a pair may come
            // back half null.
            if (start is not null || end is not null)
            {
                return (start, end);
            }

            // The candidate array holds only the geometry curve; a null curve falls through to
            // (null, null).
            var curveCandidates = new[] { curveElement.GeometryCurve };
            foreach (var curve in curveCandidates)
            {
                if (curve is null)
                {
                    continue;
                }

                // Endpoint 0 becomes Start and endpoint 1 becomes End, each converted from feet.
                return (new FireSafety.Serialization.Entity.Point3d
                {
                    X = curve.GetEndPoint(0).X.FeetToMillimeters(),
                    Y = curve.GetEndPoint(0).Y.FeetToMillimeters(),
                    Z = curve.GetEndPoint(0).Z.FeetToMillimeters()
                }, new FireSafety.Serialization.Entity.Point3d
                {
                    X = curve.GetEndPoint(1).X.FeetToMillimeters(),
                    Y = curve.GetEndPoint(1).Y.FeetToMillimeters(),
                    Z = curve.GetEndPoint(1).Z.FeetToMillimeters()
                });
            }

            return (null, null);
        }
        catch
        {
            return (null, null);
        }
    }

    /// <summary>
    /// Returns the narrowest ActualRunWidth of the stair's runs in millimetres.
    /// </summary>
    private static double? TryGetNominalStairWidthMillimeters(Architecture.Stairs stair)
    {
        try
        {
            // Positive infinity marks 'no run seen yet'; e.g. runs of 1.2 m and 1.1 m give 1100
            // mm.
            double minWidth = double.PositiveInfinity;
            foreach (ElementId runId in stair.GetStairsRuns())
            {
                if (stair.Document.GetElement(runId) is not Architecture.StairsRun run)
                    continue;
                if (run.ActualRunWidth < minWidth)
                    minWidth = run.ActualRunWidth;
            }
            // A stair with no resolvable runs still holds infinity and returns null.
            if (double.IsInfinity(minWidth))
                return null;
            return minWidth.FeetToMillimeters();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Builds one path per stairs-path curve of each run, with plan coordinates from the curve and
    /// Z derived from elevations plus one riser.
    /// </summary>
    private static List<FireSafety.Serialization.Entity.StairPath> TryGetStairRunPaths(Architecture.Stairs stair)
    {
        var result = new List<FireSafety.Serialization.Entity.StairPath>();
        try
        {
            double baseElevationMm = stair.BaseElevation.FeetToMillimeters();

            foreach (ElementId runId in stair.GetStairsRuns())
            {
                if (stair.Document.GetElement(runId) is not Architecture.StairsRun run)
                    continue;

                // The riser height comes from the named parameter, then the built-in one, then 0.
                double riserMm = RevitParameterReader.GetLengthMillimeters(run, "Actual Riser Height")
                    ?? TryGetBuiltInLengthMillimeters(run, BuiltInParameter.STAIRS_ACTUAL_RISER_HEIGHT) ?? 0;

                // Run base and top elevations are added to the stair's own base elevation.
                double runBaseMm = run.BaseElevation.FeetToMillimeters();
                double runTopMm = run.TopElevation.FeetToMillimeters();

                foreach (Autodesk.Revit.DB.Curve c in run.GetStairsPath())
                {
                    if (c == null) continue;
                    var s = c.GetEndPoint(0);
                    var e = c.GetEndPoint(1);
                    // Z ignores the curve's own Z: with stair base 0, run base 0, run top 3000 mm
                    // and riser 150 mm the path goes from Z 150 to Z 3150.
                    result.Add(new FireSafety.Serialization.Entity.StairPath
                    {
                        StartX = s.X.FeetToMillimeters(),
                        StartY = s.Y.FeetToMillimeters(),
                        StartZ = baseElevationMm + runBaseMm + riserMm,
                        EndX = e.X.FeetToMillimeters(),
                        EndY = e.Y.FeetToMillimeters(),
                        EndZ = baseElevationMm + runTopMm + riserMm,
                    });
                }
            }
        }
        catch
        {
            // Any failure drops every path collected so far and returns an empty list, which
            // MapStair exports as null.
            return new List<FireSafety.Serialization.Entity.StairPath>();
        }
        return result;
    }

    /// <summary>
    /// Builds flat paths from each landing's stairs path; returns null when there are no paths or
    /// Revit throws.
    /// </summary>
    private static List<FireSafety.Serialization.Entity.StairPath>? TryGetStairLandingPaths(Architecture.Stairs stair)
    {
        var result = new List<FireSafety.Serialization.Entity.StairPath>();
        try
        {
            double baseElevationMm = stair.BaseElevation.FeetToMillimeters();

            foreach (ElementId landingId in stair.GetStairsLandings())
            {
                if (stair.Document.GetElement(landingId) is not Architecture.StairsLanding landing)
                    continue;

                // The built-in landing base elevation is read first, then a parameter named 'Base
                // Elevation', then 0.
                double lelevMm = TryGetBuiltInLengthMillimeters(landing, BuiltInParameter.STAIRS_LANDING_BASE_ELEVATION)
                    ?? RevitParameterReader.GetLengthMillimeters(landing, "Base Elevation") ?? 0;

                foreach (Autodesk.Revit.DB.Curve c in landing.GetStairsPath())
                {
                    if (c == null) continue;
                    var s = c.GetEndPoint(0);
                    var e = c.GetEndPoint(1);
                    // Landings are flat, so start and end share the same Z, stair base plus
                    // landing elevation.
                    result.Add(new FireSafety.Serialization.Entity.StairPath
                    {
                        StartX = s.X.FeetToMillimeters(),
                        StartY = s.Y.FeetToMillimeters(),
                        StartZ = baseElevationMm + lelevMm,
                        EndX = e.X.FeetToMillimeters(),
                        EndY = e.Y.FeetToMillimeters(),
                        EndZ = baseElevationMm + lelevMm,
                    });
                }
            }
        }
        catch
        {
            return null;
        }
        // An empty result becomes null so MapStair stores no LandingPaths.
        return result.Count > 0 ? result : null;
    }

    /// <summary>
    /// Returns a point 150 mm above the midpoint of the lowest edge
    /// of the first step of the lowest run.
    /// </summary>
    private static FireSafety.Serialization.Entity.Point3d? TryGetStairFirstStepCenter(Architecture.Stairs stair)
    {
        // The lowest run is the one with the smallest BaseElevation; ties keep the first run
        // found.
        Architecture.StairsRun? lowestRun = null;
        double lowestElevation = double.PositiveInfinity;

        foreach (ElementId runId in stair.GetStairsRuns())
        {
            if (stair.Document.GetElement(runId) is not Architecture.StairsRun run)
                continue;
            if (run.BaseElevation < lowestElevation)
            {
                lowestElevation = run.BaseElevation;
                lowestRun = run;
            }
        }

        if (lowestRun is null)
            return null;

        // Includes non-visible objects; the geometry is fetched only to return null when the run
        // has none.
        var geomOptions = new Options { ComputeReferences = true, IncludeNonVisibleObjects = true };
        GeometryElement? geometryElement = lowestRun.get_Geometry(geomOptions);
        if (geometryElement is null)
            return null;

        // Collect all solids from the lowest run, including non-visible objects.
        var solids = lowestRun.ResolveSolids(options =>
        {
            // The same options are used when resolving the run's solids.
            options.ComputeReferences = true;
            options.IncludeNonVisibleObjects = true;
        });

        // First step = lowest edge that is at least as long as the best one so far.
        Edge? bestEdge = null;
        // An edge replaces the current best only when it is both no higher and no shorter; e.g.
        // after (z 0, length 4) an edge (z -1, length 2) is not taken.
        double bestZ = double.MaxValue;
        double bestLength = 0;

        foreach (Solid solid in solids)
        {
            foreach (Edge edge in solid.Edges)
            {
                Autodesk.Revit.DB.Curve? curve = edge.AsCurve();
                if (curve is null)
                    continue;

                // The start point's Z is used as the edge height for the comparison.
                double midZ = curve.GetEndPoint(0).Z;
                double len = curve.Length;

                // Edges are visited solid by solid, so with ties the last qualifying edge wins.
                if (midZ <= bestZ && len >= bestLength)
                {
                    bestZ = midZ;
                    bestLength = len;
                    bestEdge = edge;
                }
            }
        }

        if (bestEdge is null)
            return null;

        // Midpoint of the lowest first-step edge; lift 150 mm above it.
        XYZ p = bestEdge.AsCurve().Evaluate(0.5, true);
        double xMm = p.X.FeetToMillimeters();
        double yMm = p.Y.FeetToMillimeters();
        // The midpoint of the chosen edge is raised by 150 mm; X and Y stay the midpoint's plan
        // position.
        double zMm = p.Z.FeetToMillimeters() + 150.0;
        return new FireSafety.Serialization.Entity.Point3d { X = xMm, Y = yMm, Z = zMm };
    }

    /// <summary>
    /// Returns a point-located instance's rotation in degrees rounded to two decimals; null for
    /// other locations or on failure.
    /// </summary>
    private static double? TryGetRotationDegrees(FamilyInstance instance)
    {
        try
        {
            if (instance.Location is not LocationPoint locationPoint)
                return null;
            // Radians to degrees, e.g. π/2 gives 90.00; negative rotations keep their sign.
            return Math.Round(locationPoint.Rotation * 180.0 / Math.PI, 2);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Ordinal case-insensitive substring test, so 'Protected Lobby 2F' contains 'protected lobby'.
    /// </summary>
    private static bool ContainsIgnoreCase(string value, string substring)
    {
        return value.IndexOf(substring, StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
