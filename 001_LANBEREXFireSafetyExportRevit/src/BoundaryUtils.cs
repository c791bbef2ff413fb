using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using LANBEREX.FireSafety.Export.Revit.Internal;
using LANBEREX.FireSafety.Serialization.Entity;
using Tuna.Revit.Extensions;
using Level = Autodesk.Revit.DB.Level;

namespace LANBEREX.FireSafety.Export.Revit;

public class BoundaryUtils
{
    public static (List<List<CurveSegment>>? envelope, List<List<Point3d>>? envelopePoints) TryBuildLevelEnvelopeFromSpatialElements(Document document, Level level, Document activedDocument)
    {
        List<List<CurveSegment>>? envelope = null;
        List<List<Point3d>>? envelopePoints = null;
        // The extent comes from the walls of `document`, but the plan view, the level and every
        // created element belong to `activedDocument`, matched only by level name.
        var extent = TryGetLevelExtentFeet(document, level);
        if (extent == null)
            return (null, null);
        var planView = TryGetLevelPlanView(activedDocument, level);
        if (planView == null)
            return (null, null);
        var sourceLevel = activedDocument.GetElements<Level>(l => l.Name == level.Name).FirstOrDefault();
        if (sourceLevel == null)
            return (null, null);
        // From here on `level` is the active document's level, so its elevation and id are the
        // ones the new room and the placement search use.
        level = sourceLevel;
        var zElevation = level.Elevation;
        // Padding by 2 feet keeps the rectangle clear of the walls. It also leaves a strip that
        // the placement candidates, padded by only 1 foot, fall inside; for example, extent max
        // (10, 20) gives rectangle corner (12, 22) and candidate (11, 21).
        var bottomLeft = new XYZ(extent.MinimumPoint.X - 2, extent.MinimumPoint.Y - 2, zElevation);
        var bottomRight = new XYZ(extent.MaximumPoint.X + 2, extent.MinimumPoint.Y - 2, zElevation);
        var topRight = new XYZ(extent.MaximumPoint.X + 2, extent.MaximumPoint.Y + 2, zElevation);
        var topLeft = new XYZ(extent.MinimumPoint.X - 2, extent.MaximumPoint.Y + 2, zElevation);
        activedDocument.NewTransactionGroup(() =>
        {
            Room? createdRoom = null;
            activedDocument.NewTransaction(options =>
            {
                var plane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, new XYZ(0, 0, zElevation));
                var sketchPlane = SketchPlane.Create(activedDocument, plane);
                var curveArray = new CurveArray();
                curveArray.Append(Line.CreateBound(bottomLeft, bottomRight));
                curveArray.Append(Line.CreateBound(bottomRight, topRight));
                curveArray.Append(Line.CreateBound(topRight, topLeft));
                curveArray.Append(Line.CreateBound(topLeft, bottomLeft));
                activedDocument.Create.NewRoomBoundaryLines(sketchPlane, curveArray, planView);
                var placementPoint = TryPickRoomPlacementPoint(document, level,
                                         extent.MinimumPoint.X, extent.MinimumPoint.Y,
                                         extent.MaximumPoint.X, extent.MaximumPoint.Y)
                                     ?? new XYZ((extent.MinimumPoint.X + extent.MaximumPoint.X) / 2,
                                         (extent.MinimumPoint.Y + extent.MaximumPoint.Y) / 2,
                                         level.Elevation + 1.0);
                // If no candidate is free, the room goes at the extent centre, which lies inside
                // the building rather than in the strip.
                createdRoom = activedDocument.Create.NewRoom(level, new UV(placementPoint.X, placementPoint.Y));
            });

            if (createdRoom == null)
                throw new TransactionRollbackException();
            // The first loop is treated as the outer rectangle. A room with no further loops found
            // no walls to wrap, so nothing is returned.
            var (loops, loopPoints) = createdRoom.TryGetSpatialElementBoundaryMillimeters();
            if (loops.Count <= 1 || loopPoints.Count <= 1)
                throw new TransactionRollbackException();
            // The results are copied to the outer locals before the final throw, so they outlive
            // the rolled-back room.
            envelope = loops.Skip(1).ToList();
            envelopePoints = loopPoints.Skip(1).ToList();

            //回滚事务
            throw new TransactionRollbackException();
        });
        // Empty lists are turned into null, so callers only need to test for null.
        return (envelope?.Count > 0 ? envelope : null, envelopePoints?.Count > 0 ? envelopePoints : null);
    }

    /// <summary>
    /// Returns the union of the bounding boxes of walls on the level, or null when the level has no
    /// walls, no rooms, or only degenerate boxes.
    /// </summary>
    private static Outline? TryGetLevelExtentFeet(Document document, Level level)
    {
        Outline? extent = null;
        var walls = document.GetElements<Autodesk.Revit.DB.Wall>()
            .Where(w => w.LevelId == level.Id)
            .ToList();
        if (walls.Count == 0)
            return null;
        var rooms = document.GetElements<Room>()
            .Where(r => r.LevelId == level.Id)
            .ToList();
        if (rooms.Count == 0)
            return null;
        foreach (var wall in walls)
        {
            var bb = wall.get_BoundingBox(null);
            if (bb == null)
                continue;

            // The first usable box seeds the outline; later boxes grow it through both corners.
            if (extent == null)
            {
                extent = new Outline(bb.Min, bb.Max);
                continue;
            }

            extent.AddPoint(bb.Max);
            extent.AddPoint(bb.Min);
        }

        // A near-zero diagonal means the walls collapse to a point, which could not enclose a
        // room.
        return extent?.GetDiagonalLength().AlmostEquals(0) == true ? null : extent;
    }

    /// <summary>
    /// Tries, in order, the points 1 foot beyond the top-right, bottom-right, top-left and
    /// bottom-left corners of the extent, each 1 foot above the level. It returns the first point
    /// not inside any existing room on the level, or null if every one is.
    /// </summary>
    private static XYZ? TryPickRoomPlacementPoint(Document document, Level level, double minX, double minY, double maxX, double maxY)
    {
        var rooms = document.GetElements<Room>(r => r.LevelId == level.Id);

        var candidates = new[]
        {
            new XYZ(maxX + 1, maxY + 1, level.Elevation + 1),
            new XYZ(maxX + 1, minY - 1, level.Elevation + 1),
            new XYZ(minX - 1, maxY + 1, level.Elevation + 1),
            new XYZ(minX - 1, minY - 1, level.Elevation + 1)
        };
        foreach (var candidate in candidates)
        {
            var inExistingRoom = false;
            foreach (var room in rooms)
            {
                if (!room.IsPointInRoom(candidate))
                    continue;

                inExistingRoom = true;
                break;
            }

            if (!inExistingRoom)
                return candidate;
        }

        return null;
    }

    /// <summary>
    /// Returns the first non-template floor plan whose name equals the level name, or null if there
    /// is none.
    /// </summary>
    private static ViewPlan? TryGetLevelPlanView(Document document, Level level)
    {
        var plans = document.GetElements<ViewPlan>()
            .Where(v => v.IsTemplate == false)
            .Where(v => v.ViewType == ViewType.FloorPlan);
        var planView = plans.FirstOrDefault(v => v.Name == level.Name);
        return planView;
    }
}
