/*
 * Gathers Revit building elements of fixed kinds from the active document and from every loaded
 * linked document into shared public lists. The constructor puts the link documents first and the
 * active document last, then runs CollectElements on each one in that order. Within each list,
 * link elements therefore come before host elements. Nothing removes duplicates.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Ceiling = Autodesk.Revit.DB.Ceiling;
using CurveElement = Autodesk.Revit.DB.CurveElement;
using Level = Autodesk.Revit.DB.Level;
using Tuna.Revit.Extensions;

namespace LANBEREX.FireSafety.Export.Revit
{
    public class Rvt_Project
    {
        /// <summary>
        /// Holds both rooms and areas, so callers cannot assume every entry is a room.
        /// </summary>
        public List<SpatialElement> Zones { get; } = [];

        public List<FamilyInstance> Doors { get; } = [];

        public List<FamilyInstance> Columns { get; } = [];
        public List<FamilyInstance> StructuralColumns { get; } = [];

        public List<Wall> Walls { get; } = [];

        public List<Stairs> Stairs { get; } = [];

        public List<Floor> Floors { get; } = [];

        public List<Ceiling> Ceilings { get; } = [];

        public List<CurveElement> Separators { get; } = [];

        public List<FamilyInstance> Windows { get; } = [];

        public List<Level> Levels { get; } = [];

        /// <summary>
        /// Gets entries from every collected document, so when links are loaded it can hold more
        /// than one.
        /// </summary>
        public List<ProjectInfo> ProjectInfos { get; } = [];
        public List<FamilyInstance> TemporaryRefugeSpaces { get; } = new();

        /// <summary>
        /// All collection happens here, once. The lists hold nothing until construction finishes
        /// and are never refilled.
        /// </summary>
        public Rvt_Project(Document activedDocument)
        {
            Document = activedDocument;

            List<Document> documents = new();

            documents.AddRange
            (
                activedDocument
                   .GetElements<RevitLinkInstance>()
                   .Select
                    (
                        instance =>
                        {
                            var typeId = instance.GetTypeId();

                            // A link whose type is unloaded has no document to read, so it yields
                            // null instead of throwing.
                            if (RevitLinkType.IsLoaded(activedDocument, typeId))
                            {
                                return instance.GetLinkDocument();
                            }
                            else return null;
                        }
                    )
            );

            // The active document is added after the links, so its elements follow link elements
            // in each list.
            documents.Add(activedDocument);

            documents.ForEach(CollectElements);
        }

        private void CollectElements(Document document)
        {
            // Skips the null entries that stand for unloaded links.
            if (document == null) return;

            // For each document, rooms are added before areas.
            Zones.AddRange(
            [
                .. document.GetElements(new ElementId(BuiltInCategory.OST_Rooms)).Cast<SpatialElement>(),
                .. document.GetElements(BuiltInCategories.Areas).Cast<SpatialElement>(),
            ]);

            Doors.AddRange(document.GetElements<FamilyInstance>
                (new ElementCategoryFilter(BuiltInCategories.Doors)).Cast<FamilyInstance>());

            Windows.AddRange(document.GetElements<FamilyInstance>
                (new ElementCategoryFilter(BuiltInCategories.Windows)).Cast<FamilyInstance>());

            Columns.AddRange(document.GetElements<FamilyInstance>
                (new ElementCategoryFilter(BuiltInCategories.Columns)).Cast<FamilyInstance>());
            StructuralColumns.AddRange(document.GetElements<FamilyInstance>
                (new ElementCategoryFilter(BuiltInCategories.StructuralColumns)).Cast<FamilyInstance>());

            Walls.AddRange(document.GetElements<Wall>());

            Stairs.AddRange(document.GetElements<Stairs>());

            Floors.AddRange(document.GetElements<Floor>());

            Ceilings.AddRange(document.GetElements<Ceiling>());

            // Keeps only room-separation lines from the curve elements.
            Separators.AddRange(document.GetElements<CurveElement>(CurveElementType.RoomSeparation));

            Levels.AddRange(document.GetElements<Level>());

            ProjectInfos.AddRange(document.GetElements<ProjectInfo>());

            // The name must match exactly, with case-sensitive string equality.
            TemporaryRefugeSpaces.AddRange(document.GetElements<FamilyInstance>(e => e.Name == "PRK-___-BUD-TempRefugeSpace-01"));
        }

        /// <summary>
        /// Refers only to the active document passed in, never to a linked one.
        /// </summary>
        public Document Document { get; }
    }
}
