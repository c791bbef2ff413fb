// Stand-in for Revit's API (not Revit itself): parameters, their definitions and data types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId(string typeId) { TypeId = typeId ?? ""; }
        public string TypeId { get; }
        public bool Equals(ForgeTypeId other) => !(other is null) && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId.GetHashCode();
        public override string ToString() => TypeId;
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
    }

    public static class SpecTypeId
    {
        public static ForgeTypeId Number { get; } = new ForgeTypeId("autodesk.spec:spec.number");
        public static ForgeTypeId Length { get; } = new ForgeTypeId("autodesk.spec.aec:length");
        public static ForgeTypeId Area { get; } = new ForgeTypeId("autodesk.spec.aec:area");
        public static class Boolean { public static ForgeTypeId YesNo { get; } = new ForgeTypeId("autodesk.spec:spec.bool"); }
        public static class String { public static ForgeTypeId Text { get; } = new ForgeTypeId("autodesk.spec:spec.string"); }
        public static class Int { public static ForgeTypeId Integer { get; } = new ForgeTypeId("autodesk.spec:spec.int64"); }
    }

    public abstract class Definition
    {
        public string Name { get; protected set; }
        public abstract ForgeTypeId GetDataType();
    }

    public class InternalDefinition : Definition
    {
        private readonly ForgeTypeId _dataType;
        public InternalDefinition(string name, ForgeTypeId dataType, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            Name = name; _dataType = dataType; BuiltInParameter = builtIn;
        }
        public BuiltInParameter BuiltInParameter { get; }
        public override ForgeTypeId GetDataType() => _dataType;
    }

    public class Parameter
    {
        private object _value;

        public Parameter(Element element, InternalDefinition definition, StorageType storageType, object value)
        {
            Element = element; Definition = definition; StorageType = storageType; _value = value;
        }

        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        /// <summary>
        /// IsReadOnly can be set here; in Revit it is a get-only property.
        /// </summary>
        public bool IsReadOnly { get; set; }
        public bool HasValue => _value != null;
        /// <summary>
        /// The id here is always the definition's built-in parameter value (INVALID for others),
        /// while Revit gives a non-built-in parameter the id of its parameter element.
        /// </summary>
        public ElementId Id => new ElementId((long)((InternalDefinition)Definition).BuiltInParameter);

        /// <summary>The stored value as the model file holds it (string, double, int or ElementId).</summary>
        public object RawValue => _value;

        public string AsString() => StorageType == StorageType.String ? (string)_value : null;
        public double AsDouble() => StorageType == StorageType.Double && _value != null ? (double)_value : 0.0;
        public int AsInteger() => StorageType == StorageType.Integer && _value != null ? (int)_value : 0;
        public ElementId AsElementId() => StorageType == StorageType.ElementId ? (ElementId)_value ?? ElementId.InvalidElementId : ElementId.InvalidElementId;

        /// <summary>The value as the user interface shows it: Yes/No parameters give "Yes"/"No".</summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.String: return (string)_value;
                case StorageType.Integer:
                    if (Definition.GetDataType() == SpecTypeId.Boolean.YesNo) return AsInteger() != 0 ? "Yes" : "No";
                    return AsInteger().ToString(CultureInfo.InvariantCulture);
                // Doubles print as the raw stored number with up to three decimals here, where
                // Revit formats them in the document's display units.
                case StorageType.Double: return _value == null ? null : AsDouble().ToString("0.###", CultureInfo.InvariantCulture);
                case StorageType.ElementId:
                    var id = AsElementId();
                    return Element?.Document?.GetElement(id)?.Name ?? id.ToString();
                default: return null;
            }
        }

        /// <summary>
        /// Only the string overload exists here, unlike Revit's Parameter.Set, which also takes a
        /// double, an int or an ElementId.
        /// </summary>
        public bool Set(string value) => Store(StorageType.String, value);

        private bool Store(StorageType type, object value)
        {
            if (type != StorageType) throw new Autodesk.Revit.Exceptions.InvalidOperationException($"Parameter '{Definition.Name}' does not store a {type}.");
            if (IsReadOnly) throw new Autodesk.Revit.Exceptions.InvalidOperationException($"Parameter '{Definition.Name}' is read-only.");
            var old = _value;
            Element?.Document?.RecordChange(() => _value = old);
            _value = value;
            return true;
        }
    }

    public class ParameterSet : IEnumerable
    {
        private readonly List<Parameter> _items;
        public ParameterSet(IEnumerable<Parameter> items) { _items = new List<Parameter>(items); }
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException { public ApplicationException(string message) : base(message) { } }
    public class InvalidOperationException : ApplicationException { public InvalidOperationException(string message) : base(message) { } }
    public class ArgumentException : ApplicationException { public ArgumentException(string message) : base(message) { } }
    public class ArgumentNullException : ArgumentException { public ArgumentNullException(string message) : base(message) { } }
    public class ModificationOutsideTransactionException : InvalidOperationException { public ModificationOutsideTransactionException() : base("Attempt to modify the model outside of transaction.") { } }
}
