// Stand-in for Revit's API (not Revit itself): curve elements (model lines, room separation lines).
// Model file: "curve" (see Locations.cs), "curveElementType" (a CurveElementType name, default
// ModelCurve), "lineStyle" (id of the line style element), "sketchPlane" (id).
using System;

namespace Autodesk.Revit.DB
{
    public enum CurveElementType { ModelCurve, RoomSeparation }

    public partial class CurveElement : Element
    {
        public CurveElement() { BuiltInCategory = BuiltInCategory.OST_Lines; }

        public Curve GeometryCurve => ReadCurve(Data["curve"]);

        public CurveElementType CurveElementType =>
            Enum.TryParse(Data.Value<string>("curveElementType"), out CurveElementType t) ? t : CurveElementType.ModelCurve;

        /// <summary>The line style (a graphics style element); setting it is a recorded change.</summary>
        public Element LineStyle
        {
            get => Document?.GetElement(new ElementId(Data.Value<long?>("lineStyle") ?? -1));
            set
            {
                var old = Data["lineStyle"]?.DeepClone();
                Document?.RecordChange(() => { if (old == null) Data.Remove("lineStyle"); else Data["lineStyle"] = old; });
                Data["lineStyle"] = value?.Id.Value ?? -1;
            }
        }

        /// <summary>Creates a curve element of the given kind in a document (inside a transaction).</summary>
        internal static T Create<T>(Document document, Curve curve, SketchPlane sketchPlane, CurveElementType type, BuiltInCategory category, ElementId levelId = null) where T : CurveElement, new()
        {
            var element = new T { BuiltInCategory = category, LevelId = levelId ?? ElementId.InvalidElementId };
            element.Data["curve"] = WriteCurve(curve);
            element.Data["curveElementType"] = type.ToString();
            if (sketchPlane != null) element.Data["sketchPlane"] = sketchPlane.Id.Value;
            return document.AddElement(element);
        }
    }

    public partial class ModelCurve : CurveElement { }

    public partial class ModelCurveArray : System.Collections.IEnumerable
    {
        private readonly System.Collections.Generic.List<ModelCurve> _items = new System.Collections.Generic.List<ModelCurve>();
        public void Append(ModelCurve curve) => _items.Add(curve);
        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public partial class Document
    {
        private Creation.Document _create;
        /// <summary>The element-creation methods of this document.</summary>
        public Creation.Document Create => _create ?? (_create = new Creation.Document(this));
    }
}

namespace Autodesk.Revit.Creation
{
    /// <summary>Element creation in a document; each method needs an open transaction.</summary>
    public partial class Document
    {
        internal Document(Autodesk.Revit.DB.Document document) { Owner = document; }
        internal Autodesk.Revit.DB.Document Owner { get; }
    }
}
