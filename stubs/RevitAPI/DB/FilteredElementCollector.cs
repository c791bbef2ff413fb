// Stand-in for Revit's API (not Revit itself): element filters and the collector that applies them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter : IDisposable
    {
        public abstract bool PassesFilter(Element element);
        public void Dispose() { }
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly long _category;
        private readonly bool _inverted;
        public ElementCategoryFilter(BuiltInCategory category, bool inverted = false) { _category = (long)category; _inverted = inverted; }
        public ElementCategoryFilter(ElementId categoryId, bool inverted = false) { _category = categoryId.Value; _inverted = inverted; }
        public override bool PassesFilter(Element element) => ((long)element.BuiltInCategory == _category) != _inverted;
    }

    public class ElementClassFilter : ElementFilter
    {
        private readonly Type _type;
        private readonly bool _inverted;
        public ElementClassFilter(Type type, bool inverted = false) { _type = type; _inverted = inverted; }
        public override bool PassesFilter(Element element) => _type.IsInstanceOfType(element) != _inverted;
    }

    public class ElementIsElementTypeFilter : ElementFilter
    {
        private readonly bool _inverted;
        public ElementIsElementTypeFilter(bool inverted = false) { _inverted = inverted; }
        public override bool PassesFilter(Element element) => (element is ElementType) != _inverted;
    }

    public class LogicalOrFilter : ElementFilter
    {
        private readonly IList<ElementFilter> _filters;
        public LogicalOrFilter(IList<ElementFilter> filters) { _filters = filters; }
        public override bool PassesFilter(Element element) => _filters.Any(f => f.PassesFilter(element));
    }

    public class LogicalAndFilter : ElementFilter
    {
        private readonly IList<ElementFilter> _filters;
        public LogicalAndFilter(IList<ElementFilter> filters) { _filters = filters; }
        public override bool PassesFilter(Element element) => _filters.All(f => f.PassesFilter(element));
    }

    public class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        private IEnumerable<Element> _elements;

        public FilteredElementCollector(Document document)
        {
            if (document == null) throw new Exceptions.ArgumentNullException("document");
            _elements = document.Elements;
        }
        /// <summary>
        /// An empty id set passes here and yields no elements; Revit throws an ArgumentException
        /// for an empty set.
        /// </summary>
        public FilteredElementCollector(Document document, ICollection<ElementId> ids) : this(document)
        {
            _elements = _elements.Where(e => ids.Contains(e.Id));
        }

        public FilteredElementCollector WherePasses(ElementFilter filter) { var s = _elements; _elements = s.Where(filter.PassesFilter); return this; }
        public FilteredElementCollector OfCategory(BuiltInCategory category) => WherePasses(new ElementCategoryFilter(category));
        public FilteredElementCollector OfCategoryId(ElementId categoryId) => WherePasses(new ElementCategoryFilter(categoryId));
        public FilteredElementCollector OfClass(Type type) => WherePasses(new ElementClassFilter(type));
        public FilteredElementCollector WhereElementIsNotElementType() => WherePasses(new ElementIsElementTypeFilter(true));
        public FilteredElementCollector WhereElementIsElementType() => WherePasses(new ElementIsElementTypeFilter());

        /// <summary>
        /// A collector with no filter applied still lists every element here; Revit throws an
        /// InvalidOperationException when such a collector is read.
        /// </summary>
        public IList<Element> ToElements() => _elements.ToList();
        public ICollection<ElementId> ToElementIds() => _elements.Select(e => e.Id).ToList();
        public int GetElementCount() => _elements.Count();

        public IEnumerator<Element> GetEnumerator() => _elements.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }
}
