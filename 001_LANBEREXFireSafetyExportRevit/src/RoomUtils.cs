/*
 * Finds the floors and ceilings directly below and above a room, using probe solids built from its
 * boundary. The boundary loops are extruded downward to make a lower probe. A copy of that probe
 * is lifted to the next level up, or by the room's height when no such level exists, to make an
 * upper probe. A bounding-box filter over both probes narrows the Floor and Ceiling candidates
 * before the costlier solid-intersection filters run on them. RoomSolids bundles the same three
 * solids with their combined outline.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Tuna.Revit.Extensions;
using View = Autodesk.Revit.DB.View;

namespace LANBEREX.FireSafety.Export.Revit;

public class RoomUtils
{
    /// <summary>
    /// 基于房间边界构建上下探测实体，查找与之相交的楼板和天花板，并返回构件ID结果。
    /// </summary>
    /// <param name="room">目标房间（room）。</param>
    /// <returns>返回房间底部构件与顶部构件ID列表。</returns>
    public static (List<long>? floorIds, List<long>? ceilingIds) TryGetRoomBottomAndTopSlabIds(Room room)
    {
        var doc = room.Document;
        // 获取房间上限高度
        var roomLimitedHeight = room.UnboundedHeight;
        // A zero unbounded height leaves nothing to extrude upward and no level offset to find.
        if (roomLimitedHeight.AlmostEquals(0))
            return (null, null);

        // 创建完整易失性实体
        var volatileSolid = TryCreateRoomSolid(room, roomLimitedHeight);
        if (volatileSolid == null)
            return (null, null);
        // The outline spans both probes and everything between them, so this box is only a coarse
        // prefilter; the solid filters below decide membership.
        var outline = CreateOutlineFromSolidBounds(volatileSolid.Value.LowerSolid, volatileSolid.Value.UpperSolid);

        //构造楼板和天花板过滤器
        var floorAndCeilingFilter = ElementFilterFactory.LogicalOr(
            ElementFilterFactory.Class(typeof(Floor)), ElementFilterFactory.Class(typeof(Ceiling)));
        var boundingBoxIntersectsFilter = new BoundingBoxIntersectsFilter(outline);
        var elementCollector =
            doc.GetElements(ElementFilterFactory.LogicalAnd(floorAndCeilingFilter, boundingBoxIntersectsFilter));

        // An empty candidate set returns (null, null) rather than two empty lists.
        if (elementCollector.GetElementCount() == 0) return (null, null);
        //求顶部构件
        var intersectLowerCollector = doc.GetElementsInCollector(elementCollector.ToElementIds(),
            new ElementIntersectsSolidFilter(volatileSolid.Value.UpperSolid));
        //求底部构件
        var intersectUpperCollector = doc.GetElementsInCollector(elementCollector.ToElementIds(),
            new ElementIntersectsSolidFilter(volatileSolid.Value.LowerSolid));
        // Floor ids come from the lower probe and ceiling ids from the upper probe, whatever the
        // collector variable names say.
        var floorIds = intersectUpperCollector.ToElementIds().Select(id => id.ToLong()).ToList();
        var ceilingIds = intersectLowerCollector.ToElementIds().Select(id => id.ToLong()).ToList();
        return (floorIds, ceilingIds);
    }

    /// <summary>
    /// 基于房间边界与上限高度构建房间实体及上下两个探测实体，供 ElementIntersectsSolidFilter 复用。
    /// </summary>
    /// <param name="room">目标房间（room）。</param>
    /// <param name="solidHeight">房间上限高度（英尺）。</param>
    /// <returns>返回实体组；若构建失败则返回 null。</returns>
    private static (Solid Solid, Solid LowerSolid, Solid UpperSolid)? TryCreateRoomSolid(Room room, double solidHeight)
    {
        //获取边界
        var boundaryLoops = CreateRoomBoundaryCurveLoops(room);
        if (boundaryLoops.Count == 0)
            return null;
        //创建边界上方底部
        var volatileSolid = GeometryCreationUtilities.CreateExtrusionGeometry(boundaryLoops, XYZ.BasisZ, solidHeight);
        //创建边界下方底部
        // 向下拉伸 300 毫米，确保覆盖楼板厚度
        var belowDirection = GeometryCreationUtilities.CreateExtrusionGeometry(boundaryLoops, -XYZ.BasisZ,
            (300).MillimetersToFeet());
        // The target elevation is the room level plus the room's height; the next level is the
        // lowest one at or above it, within tolerance.
        var spatialLevel = room.Level;
        var spatialElevation = spatialLevel.Elevation + solidHeight;

        var roomLevel = room.Document.GetElements<Level>(l =>
                l.Elevation > spatialElevation || l.Elevation.AlmostEquals(spatialElevation))
            .OrderBy(l => l.Elevation)
            .FirstOrDefault();
        //获取抬升的高度
        var raiseHeight = XYZ.BasisZ.Multiply(roomLevel == null
            ? solidHeight
            : roomLevel.Elevation - spatialLevel.Elevation + (100).MillimetersToFeet());
        //创建高度变化后的体
        var transformBelowDirection =
            SolidUtils.CreateTransformed(belowDirection, Transform.CreateTranslation(raiseHeight));
        // The upward room solid is returned but only the two probes feed the filters and the
        // outline.
        return (volatileSolid, belowDirection, transformBelowDirection);
    }

    /// <summary>
    /// 从下方实体与上方实体的包围盒中收集相邻边界点并创建边界框。
    /// </summary>
    /// <param name="lowerSolid">下方实体。</param>
    /// <param name="upperSolid">上方实体。</param>
    /// <returns>返回合并后的边界框。</returns>
    internal static Outline CreateOutlineFromSolidBounds(Solid lowerSolid, Solid upperSolid)
    {
        // Solid bounding boxes store Min and Max in their own coordinate frame, so corners are
        // mapped through the box transform before being merged.
        var lowBoundingBox = lowerSolid.GetBoundingBox();
        var upBoundingBox = upperSolid.GetBoundingBox();
        var lowCorners = GetModelBoundingBoxCorners(lowBoundingBox).ToList();
        var upCorners = GetModelBoundingBoxCorners(upBoundingBox).ToList();
        var allCorners = lowCorners.Concat(upCorners).ToList();
        // Both boxes together always give 16 corners, so indexing the first is safe. The outline
        // starts at that point and grows to cover the rest.
        var first = allCorners[0];
        var outline = new Outline(first, first);
        foreach (var corner in allCorners.Skip(1)) outline.AddPoint(corner);
        return outline;
    }

    /// <summary>
    /// Yields all eight corners of the box in model coordinates.
    /// </summary>
    private static IEnumerable<XYZ> GetModelBoundingBoxCorners(BoundingBoxXYZ boundingBox)
    {
        var min = boundingBox.Min;
        var max = boundingBox.Max;

        var transform = boundingBox.Transform;
        yield return transform.OfPoint(new XYZ(min.X, min.Y, min.Z));
        yield return transform.OfPoint(new XYZ(min.X, min.Y, max.Z));
        yield return transform.OfPoint(new XYZ(min.X, max.Y, min.Z));
        yield return transform.OfPoint(new XYZ(min.X, max.Y, max.Z));
        yield return transform.OfPoint(new XYZ(max.X, min.Y, min.Z));
        yield return transform.OfPoint(new XYZ(max.X, min.Y, max.Z));
        yield return transform.OfPoint(new XYZ(max.X, max.Y, min.Z));
        yield return transform.OfPoint(new XYZ(max.X, max.Y, max.Z));
    }

    /// <summary>
    /// 直接获取房间理论边界墙线，返回 Revit 底层 CurveLoop 形式数据。
    /// </summary>
    /// <param name="room">目标房间（room）。</param>
    /// <returns>返回 CurveLoop 集合。</returns>
    private static List<CurveLoop> CreateRoomBoundaryCurveLoops(Room room)
    {
        var curveLoops = new List<CurveLoop>();
        //获取原始边界
        var options = new SpatialElementBoundaryOptions();
        // Default boundary options are used; a null result gives an empty list, which makes
        // TryCreateRoomSolid return null.
        var boundarySegments = room.GetBoundarySegments(options);
        if (boundarySegments == null)
            return curveLoops;
        foreach (var loop in boundarySegments)
        {
            var curveLoop = new CurveLoop();
            var segmentCount = 0;
            foreach (var segment in loop)
            {
                var curve = segment.GetCurve();
                // Segments without a curve are skipped, and loops left with no curves are not
                // added.
                if (curve == null)
                    continue;

                curveLoop.Append(curve);
                segmentCount++;
            }

            if (segmentCount > 0)
                curveLoops.Add(curveLoop);
        }

        return curveLoops;
    }
}

/// <summary>
/// Holds a room solid with its lower and upper probes, plus the outline that covers both probes.
/// </summary>
public class RoomSolids
{
    public RoomSolids(Solid solid, Solid lowerSolid, Solid upperSolid)
    {
        Solid = solid;
        LowerSolid = lowerSolid;
        UpperSolid = upperSolid;
        // The outline is computed once here, so assigning LowerSolid or UpperSolid later leaves it
        // unchanged.
        Outline = RoomUtils.CreateOutlineFromSolidBounds(lowerSolid, upperSolid);
    }

    public Solid Solid { get; set; }
    public Solid LowerSolid { get; set; }
    public Solid UpperSolid { get; set; }
    public Outline Outline { get; set; }
}
