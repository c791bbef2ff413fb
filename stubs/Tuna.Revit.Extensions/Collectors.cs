// Stand-in for Tuna.Revit.Extensions (not that library): element collection on a document, the
// members the fire-safety add-ins call, on top of the Revit API stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Tuna.Revit.Extensions
{
    public static class DocumentCollectorExtensions
    {
        /// <summary>The elements of class T (element types included when T is one), optionally filtered by a predicate.</summary>
        public static IEnumerable<T> GetElements<T>(this Document document, Func<T, bool> predicate = null) where T : Element
        {
            var elements = new FilteredElementCollector(document).OfClass(typeof(T)).Cast<T>();
            return predicate == null ? elements.ToList() : elements.Where(predicate).ToList();
        }

        /// <summary>The elements of class T that pass the filter.</summary>
        public static IEnumerable<T> GetElements<T>(this Document document, ElementFilter filter) where T : Element =>
            new FilteredElementCollector(document).OfClass(typeof(T)).WherePasses(filter).Cast<T>().ToList();

        /// <summary>The curve elements of class T of one curve kind (e.g. room separation lines).</summary>
        public static IEnumerable<T> GetElements<T>(this Document document, CurveElementType curveElementType) where T : CurveElement =>
            document.GetElements<T>(e => e.CurveElementType == curveElementType);

        /// <summary>The elements (not element types) of a category.</summary>
        public static FilteredElementCollector GetElements(this Document document, ElementId categoryId) =>
            new FilteredElementCollector(document).OfCategoryId(categoryId).WhereElementIsNotElementType();

        /// <summary>The elements (not element types) that pass the filter.</summary>
        public static FilteredElementCollector GetElements(this Document document, ElementFilter filter) =>
            new FilteredElementCollector(document).WhereElementIsNotElementType().WherePasses(filter);

        /// <summary>Those of the given elements that pass the filter.</summary>
        public static FilteredElementCollector GetElementsInCollector(this Document document, ICollection<ElementId> elementIds, ElementFilter filter) =>
            new FilteredElementCollector(document, elementIds).WherePasses(filter);

        /// <summary>The element with the id as a T; throws when there is none or it is not a T.</summary>
        public static T GetElement<T>(this Document document, ElementId elementId) where T : Element
        {
            var element = document.GetElement(elementId);
            if (element is T t) return t;
            throw new InvalidCastException($"Element {elementId} is {(element == null ? "missing" : "a " + element.GetType().Name)}, not a {typeof(T).Name}.");
        }
    }

    /// <summary>Category ids of the built-in categories the add-ins collect.</summary>
    public static class BuiltInCategories
    {
        public static ElementId Areas => new ElementId(BuiltInCategory.OST_Areas);
        public static ElementId Doors => new ElementId(BuiltInCategory.OST_Doors);
        public static ElementId Windows => new ElementId(BuiltInCategory.OST_Windows);
        public static ElementId Columns => new ElementId(BuiltInCategory.OST_Columns);
        public static ElementId StructuralColumns => new ElementId(BuiltInCategory.OST_StructuralColumns);
    }

    /// <summary>Parameter ids of built-in parameters, grouped by the elements that carry them.</summary>
    public static class BuiltInParameters
    {
        public static class Room
        {
            public static ElementId Name => new ElementId(BuiltInParameter.ROOM_NAME);
            public static ElementId Number => new ElementId(BuiltInParameter.ROOM_NUMBER);
            /// <summary>The room's unbounded height.</summary>
            public static ElementId Height => new ElementId(BuiltInParameter.ROOM_HEIGHT);
        }
    }

    public static class ElementFilterFactory
    {
        public static ElementFilter Class(Type type) => new ElementClassFilter(type);
        public static ElementFilter LogicalOr(params ElementFilter[] filters) => new LogicalOrFilter(filters.ToList());
        public static ElementFilter LogicalAnd(params ElementFilter[] filters) => new LogicalAndFilter(filters.ToList());
    }
}
