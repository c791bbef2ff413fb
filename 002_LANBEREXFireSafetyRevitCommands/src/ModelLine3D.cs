/*
 * Turns polylines of Point3D coordinates into Revit model curves, one curve per segment whose ends
 * differ, each on a sketch plane that contains it. Create returns curves keyed by polyline index.
 * CreateAdvanced returns one flat list and can skip segments already drawn, using a caller-shared
 * set of keys built from rounded endpoints that ignore direction. Group wraps already created
 * curves in a Revit group and renames its type. All of these add elements to the document, so they
 * must run inside an open transaction.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

#endregion

namespace LANBEREX.FireSafety.Revit.Commands;

internal class ModelLine3D
{
    /// <summary>
    /// Keys follow each polyline's position in lineSet, so key 2 is always the third polyline.
    /// Polylines with fewer than two points get no entry, and a polyline whose segments all
    /// collapse gets an empty list.
    /// </summary>
    public static Dictionary<int, List<ModelCurve>> Create(Document doc, List<List<Point3D>> lineSet, GraphicsStyle graphicsStyle)
    {
        var id = 0;
        var result = new Dictionary<int, List<ModelCurve>>();

        foreach (var lines in lineSet)
        {
            if (lines.Count < 2)
            {
                id++;
                continue;
            }

            var lst = new List<ModelCurve>();

            for (var i = 0; i < lines.Count - 1; i++)
            {
                var p1 = (XYZ)lines[i];
                var p2 = (XYZ)lines[i + 1];

                // Coincident endpoints cannot form a bound line, which Line.CreateBound rejects,
                // so such segments are skipped.
                if (p1.IsAlmostEqualTo(p2))
                {
                    continue;
                }

                var line = Line.CreateBound(p1, p2);
                // Direction × Z is horizontal and perpendicular to the segment, so the plane with
                // that normal is vertical and holds the segment. For example, (0,0,0)→(1,0,0)
                // gives the normal (0,-1,0), which is the XZ plane.
                var direction = (p2 - p1).Normalize();
                var normal = direction.CrossProduct(XYZ.BasisZ);
                // A vertical segment is parallel to Z and gives a zero cross product. X ×
                // direction is used instead, giving (0,-1,0) for a segment pointing straight up,
                // which is still perpendicular to the segment.
                if (normal.IsZeroLength())
                {
                    normal = XYZ.BasisX.CrossProduct(direction);
                }

                normal = normal.Normalize();

                var plane = Plane.CreateByNormalAndOrigin(normal, p1);
                // A new SketchPlane element is created for every segment, and none is reused.
                var sketchPlane = SketchPlane.Create(doc, plane);

                // 4️⃣ 创建线
                var model = doc.Create.NewModelCurve(line, sketchPlane);

                model.LineStyle = graphicsStyle;
                lst.Add(model);
            }

            result[id] = lst;
            id++;
        }

        return result;
    }

    /// <summary>
    /// Does nothing for an empty list. Otherwise it groups the curves by id and sets the new
    /// group's type name to name.
    /// </summary>
    public static void Group(Document document, List<ModelCurve> lines, string name)
    {
        if (lines.Count > 0)
        {
            var c = document.Create;
            var groupIds = new List<ElementId>();
            groupIds.AddRange(lines.Select(mc => mc.Id));

            var group = c.NewGroup(groupIds);
            group.GroupType.Name = name;
        }
    }

    /// <summary>
    /// Advanced version that supports style selection and duplicate segment filtering
    /// </summary>
    /// <param name="doc">Revit document</param>
    /// <param name="lineSet">3D coordinate points</param>
    /// <param name="graphicsStyle">Line style</param>
    /// <param name="existingSegmentKeys">Existing segment key set, used for deduplication</param>
    /// <returns>Group of created ModelCurve instances</returns>
    public static List<ModelCurve> CreateAdvanced(Document doc, List<List<Point3D>> lineSet, GraphicsStyle graphicsStyle,
        HashSet<string> existingSegmentKeys)
    {
        var resultGroup = new List<ModelCurve>();
        var groupIndex = 0;

        foreach (var lines in lineSet)
        {
            if (lines.Count < 2)
            {
                groupIndex++;
                continue;
            }

            var currentGroupIds = new List<ElementId>();

            for (var i = 0; i < lines.Count - 1; i++)
            {
                var p1 = (XYZ)lines[i];
                var p2 = (XYZ)lines[i + 1];

                if (p1.IsAlmostEqualTo(p2))
                {
                    continue;
                }

                // Build "direction-insensitive" segment key, used for deduplication
                if (existingSegmentKeys != null)
                {
                    // Keys are added as segments are drawn. A segment repeated within this call,
                    // or drawn by an earlier call that shared the same set, is skipped in either
                    // direction. Passing null turns the check off.
                    var segKey = GetSegmentKey(p1, p2);
                    if (existingSegmentKeys.Contains(segKey))
                    {
                        // Skip duplicate segment
                        continue;
                    }

                    existingSegmentKeys.Add(segKey);
                }

                var line = Line.CreateBound(p1, p2);

                // The horizontal plane sits at p1's elevation, so it only fits a segment whose ends
                // share the same Z. Any other segment gets a vertical plane through it.
                SketchPlane sketchPlane;
                // Compares p2 with itself dropped to p1's elevation, which is true when both ends
                // share Z within Revit's tolerance. For example, (0,0,3)→(5,2,3) uses a horizontal
                // plane at Z=3, and any sloped or vertical segment takes the vertical-plane
                // branch.
                if (p2.IsAlmostEqualTo(new XYZ(p2.X, p2.Y, p1.Z)))
                {
                    sketchPlane = CreateHorizontalSketchPlane(doc, p1.Z);
                }
                else
                {
                    var direction = (p2 - p1).Normalize();
                    var normal = direction.CrossProduct(XYZ.BasisZ);
                    if (normal.IsZeroLength())
                    {
                        normal = XYZ.BasisX.CrossProduct(direction);
                    }

                    sketchPlane = SketchPlane.Create(doc, Plane.CreateByNormalAndOrigin(normal.Normalize(), p1));
                }

                var model = doc.Create.NewModelCurve(line, sketchPlane);

                model.LineStyle = graphicsStyle;
                currentGroupIds.Add(model.Id);
                resultGroup.Add(model);
            }

            groupIndex++;
        }

        return resultGroup;
    }

    /// <summary>
    /// The elevation is in feet, the unit the XYZ values carry after Point3D conversion.
    /// </summary>
    private static SketchPlane CreateHorizontalSketchPlane(Document doc, double elevationFeet)
    {
        var plane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, new XYZ(0, 0, elevationFeet));
        return SketchPlane.Create(doc, plane);
    }

    private static string GetSegmentKey(XYZ a, XYZ b)
    {
        var ka = GetPointKey(a);
        var kb = GetPointKey(b);

        // Ordering the two point keys ordinally makes A→B and B→A produce the same string, for
        // example "0,0,0|1,0,0" either way.
        return string.CompareOrdinal(ka, kb) <= 0 ? $"{ka}|{kb}" : $"{kb}|{ka}";
    }

    private static string GetPointKey(XYZ p)
    {
        // Rounding to six decimals lets endpoints that differ only below that precision share a
        // key.
        var x = Math.Round(p.X, 6);
        var y = Math.Round(p.Y, 6);
        var z = Math.Round(p.Z, 6);
        return $"{x},{y},{z}";
    }
}
