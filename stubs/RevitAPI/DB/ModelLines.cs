// Stand-in for Revit's API (not Revit itself): line styles (subcategories of Lines with colour and
// weight, and their graphics styles), model curves drawn on sketch planes, and model groups with
// their group types, as the fire-safety commands draw and group their lines.
//
// The stand-in keeps a subcategory as its projection graphics style element (class GraphicsStyle,
// the subcategory's name), so the two share one id. In the model file:
//   { "id": 500, "class": "GraphicsStyle", "name": "TRS", "parentCategory": "OST_Lines",
//     "graphicsStyleType": "Projection", "lineColor": [0, 0, 255], "lineWeight": 5 }
//   { "id": 510, "class": "GroupType", "name": "MOE5 TRS" }
//   { "id": 511, "class": "Group", "type": 510, "members": [501, 503] }
// A model curve is a ModelCurve (see CurveElements.cs) whose "lineStyle" is the style's id.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public enum GraphicsStyleType { Projection }

    public class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }

    public partial class Category
    {
        private readonly GraphicsStyle _style;

        /// <summary>A subcategory, kept as its projection graphics style.</summary>
        private Category(GraphicsStyle style)
        {
            _style = style;
            Id = style.Id;
            Name = style.Name;
            BuiltInCategory = BuiltInCategory.INVALID;
        }

        internal static Category OfStyle(GraphicsStyle style) => new Category(style);

        /// <summary>The category a subcategory belongs to (null for a top-level category).</summary>
        public Category Parent =>
            _style == null ? null : Of((BuiltInCategory)System.Enum.Parse(typeof(BuiltInCategory), _style.Data.Value<string>("parentCategory")));

        /// <summary>The line colour; the stand-in keeps graphics settings for subcategories only.</summary>
        public Color LineColor
        {
            get
            {
                var rgb = Style.Data["lineColor"] as JArray;
                return rgb == null ? new Color(0, 0, 0) : new Color(rgb[0].Value<byte>(), rgb[1].Value<byte>(), rgb[2].Value<byte>());
            }
            set => Style.SetData("lineColor", new JArray(value.Red, value.Green, value.Blue));
        }

        public void SetLineWeight(int lineWeight, GraphicsStyleType graphicsStyleType)
        {
            if (lineWeight < 1 || lineWeight > 16) throw new Exceptions.ArgumentOutOfRangeException("lineWeight");
            Style.SetData(graphicsStyleType == GraphicsStyleType.Projection ? "lineWeight" : "cutLineWeight", lineWeight);
        }

        /// <summary>The subcategory's projection style; the stand-in creates no cut style (null).</summary>
        public GraphicsStyle GetGraphicsStyle(GraphicsStyleType graphicsStyleType) =>
            graphicsStyleType == GraphicsStyleType.Projection ? Style : null;

        private GraphicsStyle Style => _style ?? throw new Exceptions.InvalidOperationException(
            $"The stand-in keeps line colour and weight for subcategories only, not for {Name}.");
    }

    /// <summary>The way a subcategory is drawn; a model curve's line style is one.</summary>
    public class GraphicsStyle : Element
    {
        public Category GraphicsStyleCategory => Category.OfStyle(this);

        internal void SetData(string key, JToken value)
        {
            var old = Data[key]?.DeepClone();
            Document?.RecordChange(() => { if (old == null) Data.Remove(key); else Data[key] = old; });
            Data[key] = value;
        }
    }

    /// <summary>The categories of a document, with the subcategories it adds.</summary>
    public class Categories
    {
        private readonly Document _document;
        internal Categories(Document document) { _document = document; }

        public Category this[BuiltInCategory category] => Category.Of(category);

        /// <summary>Adds a subcategory (inside a transaction); its name must be new under the parent.</summary>
        public Category NewSubcategory(Category parentCategory, string name)
        {
            if (parentCategory == null) throw new Exceptions.ArgumentNullException("parentCategory");
            if (string.IsNullOrWhiteSpace(name)) throw new Exceptions.ArgumentException("The name of a subcategory cannot be empty.");
            if (parentCategory.Parent != null) throw new Exceptions.ArgumentException("A subcategory cannot have subcategories.");
            var parent = parentCategory.BuiltInCategory.ToString();
            if (_document.Elements.OfType<GraphicsStyle>().Any(s => s.Name == name && s.Data.Value<string>("parentCategory") == parent))
                throw new Exceptions.ArgumentException($"The name '{name}' is already in use under {parentCategory.Name}.");
            var style = new GraphicsStyle { Name = name };
            style.Data["parentCategory"] = parent;
            style.Data["graphicsStyleType"] = GraphicsStyleType.Projection.ToString();
            return _document.AddElement(style).GraphicsStyleCategory;
        }
    }

    public class Settings
    {
        internal Settings(Document document) { Categories = new Categories(document); }
        public Categories Categories { get; }
    }

    public partial class Document
    {
        private Settings _settings;
        public Settings Settings => _settings ?? (_settings = new Settings(this));
    }

    public class GroupType : ElementType
    {
        public GroupType() { BuiltInCategory = BuiltInCategory.OST_IOSModelGroups; }

        /// <summary>A group type's name is unique in its document; a name in use is refused.</summary>
        public override string Name
        {
            get => base.Name;
            set
            {
                if (Document != null && Document.Elements.OfType<GroupType>().Any(t => t != this && t.Name == value))
                    throw new Exceptions.ArgumentException($"The name '{value}' is already in use.");
                base.Name = value;
            }
        }
    }

    public class Group : Element
    {
        public Group() { BuiltInCategory = BuiltInCategory.OST_IOSModelGroups; }

        public GroupType GroupType => Document?.GetElement(TypeId) as GroupType;
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        /// <summary>A model curve on the sketch plane (inside a transaction); the curve must lie in the plane.</summary>
        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            if (geometryCurve == null) throw new Exceptions.ArgumentNullException("geometryCurve");
            if (sketchPlane == null) throw new Exceptions.ArgumentNullException("sketchPlane");
            var plane = sketchPlane.GetPlane();
            if (geometryCurve.Tessellate().Any(p => System.Math.Abs(plane.SignedDistance(p)) > 1e-6))
                throw new Exceptions.ArgumentException("Curve must be in the plane.");
            return CurveElement.Create<ModelCurve>(Owner, geometryCurve, sketchPlane, CurveElementType.ModelCurve, BuiltInCategory.OST_Lines);
        }

        /// <summary>A model group of the elements under a new group type "Group N" (inside a transaction).</summary>
        public Group NewGroup(ICollection<ElementId> elementIds)
        {
            if (elementIds == null || elementIds.Count == 0) throw new Exceptions.ArgumentException("No elements to group.");
            if (elementIds.Any(id => Owner.GetElement(id) == null)) throw new Exceptions.ArgumentException("An element to group is not in the document.");
            var names = new HashSet<string>(Owner.Elements.OfType<GroupType>().Select(t => t.Name));
            var number = 1;
            while (names.Contains("Group " + number)) number++;
            var type = Owner.AddElement(new GroupType { Name = "Group " + number });
            var group = new Group { TypeId = type.Id };
            group.Data["members"] = new JArray(elementIds.Select(id => id.Value));
            return Owner.AddElement(group);
        }
    }
}
