// Stand-in for Revit's API (not Revit itself): global parameters of a document.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class ParameterValue { }
    public class DoubleParameterValue : ParameterValue { public DoubleParameterValue(double value) { Value = value; } public double Value { get; set; } }
    public class IntegerParameterValue : ParameterValue { public IntegerParameterValue(int value) { Value = value; } public int Value { get; set; } }
    public class StringParameterValue : ParameterValue { public StringParameterValue(string value) { Value = value; } public string Value { get; set; } }
    public class ElementIdParameterValue : ParameterValue { public ElementIdParameterValue(ElementId value) { Value = value; } public ElementId Value { get; set; } }

    /// <summary>A global parameter; its value is the model file's "value" with the storage type of "storage".</summary>
    public partial class GlobalParameter : Element
    {
        public StorageType StorageType => System.Enum.TryParse(Data.Value<string>("storage"), out StorageType t) ? t
            : Data["value"]?.Type == Newtonsoft.Json.Linq.JTokenType.String ? StorageType.String : StorageType.Double;

        /// <summary>
        /// Any storage other than String gets SpecTypeId.Number here, even integers, where Revit
        /// reports the global parameter's own data type, such as length or Yes/No.
        /// </summary>
        public InternalDefinition GetDefinition() => new InternalDefinition(Name, StorageType == StorageType.String ? SpecTypeId.String.Text : SpecTypeId.Number);

        public ParameterValue GetValue()
        {
            var value = Data["value"];
            switch (StorageType)
            {
                case StorageType.String: return new StringParameterValue(value?.ToObject<string>());
                case StorageType.Integer: return new IntegerParameterValue(value?.ToObject<int>() ?? 0);
                case StorageType.ElementId: return new ElementIdParameterValue(new ElementId(value?.ToObject<long>() ?? -1));
                default: return new DoubleParameterValue(value?.ToObject<double>() ?? 0.0);
            }
        }
    }

    public static class GlobalParametersManager
    {
        public static ISet<ElementId> GetAllGlobalParameters(Document document) =>
            new SortedSet<ElementId>(document.Elements.OfType<GlobalParameter>().Select(g => g.Id));
        public static ElementId FindByName(Document document, string name) =>
            document.Elements.OfType<GlobalParameter>().FirstOrDefault(g => g.Name == name)?.Id ?? ElementId.InvalidElementId;
    }
}
