// Stand-in for Revit's API (not Revit itself): elements of the in-memory model and their common kinds.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        internal readonly List<Parameter> ParameterList = new List<Parameter>();
        private string _name;

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId => Document == null ? Guid.Empty.ToString() : $"{Document.Guid}-{Id.Value:x8}";
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public BuiltInCategory BuiltInCategory { get; set; } = BuiltInCategory.INVALID;
        public Category Category => BuiltInCategory == BuiltInCategory.INVALID ? null : Category.Of(BuiltInCategory);
        public virtual string Name { get => _name ?? ""; set { var old = _name; Document?.RecordChange(() => _name = old); _name = value; } }
        public ParameterSet Parameters => new ParameterSet(ParameterList);

        /// <summary>Fields of the model file that this element's kind reads (geometry, links, ...).</summary>
        public JObject Data { get; set; } = new JObject();

        public ElementId GetTypeId() => TypeId;
        public Parameter LookupParameter(string name) => ParameterList.FirstOrDefault(p => p.Definition.Name == name);
        public Parameter get_Parameter(BuiltInParameter parameter) =>
            ParameterList.FirstOrDefault(p => ((InternalDefinition)p.Definition).BuiltInParameter == parameter);

        /// <summary>Adds a parameter (model loading and tests); returns it.</summary>
        public Parameter AddParameter(string name, StorageType storageType, object value, ForgeTypeId dataType = null, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            dataType = dataType ?? (storageType == StorageType.String ? SpecTypeId.String.Text : storageType == StorageType.Integer ? SpecTypeId.Int.Integer : SpecTypeId.Number);
            var parameter = new Parameter(this, new InternalDefinition(name, dataType, builtIn), storageType, value);
            ParameterList.Add(parameter);
            return parameter;
        }

        /// <summary>Called after the whole model file is read, so that an element can resolve references.</summary>
        protected internal virtual void OnLoaded() { }
    }

    public class ElementType : Element
    {
        public string FamilyName => Data.Value<string>("familyName") ?? "";
    }

    public partial class Category
    {
        private static readonly Dictionary<BuiltInCategory, Category> Known = new Dictionary<BuiltInCategory, Category>();
        /// <summary>
        /// The category's name is its enum name without "OST_" (OST_Walls gives "Walls"), unlike
        /// Revit's display names.
        /// </summary>
        private Category(BuiltInCategory builtIn) { BuiltInCategory = builtIn; Id = new ElementId(builtIn); Name = builtIn.ToString().Replace("OST_", ""); }
        public ElementId Id { get; }
        public string Name { get; }
        public BuiltInCategory BuiltInCategory { get; }
        public static Category Of(BuiltInCategory builtIn)
        {
            lock (Known)
            {
                if (!Known.TryGetValue(builtIn, out var category)) Known[builtIn] = category = new Category(builtIn);
                return category;
            }
        }
    }

    public class Level : Element
    {
        public Level() { BuiltInCategory = BuiltInCategory.OST_Levels; }
        /// <summary>
        /// Setting the elevation here only writes the model-file field and records no undo step, so
        /// it works outside a transaction and a rollback keeps it, unlike Revit, which throws when
        /// the model is changed outside a transaction.
        /// </summary>
        public double Elevation { get => Data.Value<double?>("elevation") ?? 0.0; set => Data["elevation"] = value; }
    }

    public class ProjectInfo : Element
    {
        public ProjectInfo() { BuiltInCategory = BuiltInCategory.OST_ProjectInformation; }
        /// <summary>
        /// The name setter likewise writes the field without recording a change, so no open
        /// transaction is needed, unlike Revit.
        /// </summary>
        public override string Name { get => Data.Value<string>("name") ?? ""; set => Data["name"] = value; }
    }

    /// <summary>A room or area: name, number and area come from its built-in parameters.</summary>
    public abstract partial class SpatialElement : Element
    {
        public string Number => get_Parameter(BuiltInParameter.ROOM_NUMBER)?.AsString() ?? "";
        public override string Name
        {
            get
            {
                var name = get_Parameter(BuiltInParameter.ROOM_NAME)?.AsString() ?? "";
                return Number.Length > 0 ? $"{name} {Number}" : name;
            }
            set { (get_Parameter(BuiltInParameter.ROOM_NAME) ?? AddParameter("Name", StorageType.String, null, null, BuiltInParameter.ROOM_NAME)).Set(value); }
        }
        public double Area => get_Parameter(BuiltInParameter.ROOM_AREA)?.AsDouble() ?? 0.0;
        public double Perimeter => get_Parameter(BuiltInParameter.ROOM_PERIMETER)?.AsDouble() ?? 0.0;
        public Level Level => Document?.GetElement(LevelId) as Level;
    }

    public class Area : SpatialElement
    {
        public Area() { BuiltInCategory = BuiltInCategory.OST_Areas; }
    }

    public class Family : Element
    {
        public bool IsEditable => Data.Value<bool?>("isEditable") ?? true;
    }

    public class FamilySymbol : ElementType
    {
        public Family Family => Document?.GetElement(new ElementId(Data.Value<long?>("family") ?? -1)) as Family;
        public new string FamilyName => Family?.Name ?? base.FamilyName;
    }

    public partial class FamilyInstance : Element
    {
        public FamilySymbol Symbol => Document?.GetElement(TypeId) as FamilySymbol;
        public Element Host => Document?.GetElement(new ElementId(Data.Value<long?>("host") ?? -1));
        /// <summary>The room the instance stands in (the model file's "room" id).</summary>
        public Architecture.Room Room => Document?.GetElement(new ElementId(Data.Value<long?>("room") ?? -1)) as Architecture.Room;
    }

    public class FilledRegion : Element
    {
        public FilledRegion() { BuiltInCategory = BuiltInCategory.OST_FilledRegion; }
        public ElementId OwnerViewId => new ElementId(Data.Value<long?>("ownerView") ?? -1);
    }

    public class View : Element
    {
        public View() { BuiltInCategory = BuiltInCategory.OST_Views; }
        public ViewType ViewType => this is ViewSchedule ? ViewType.Schedule : Enum.TryParse(Data.Value<string>("viewType"), out ViewType t) ? t : ViewType.Undefined;
        public bool IsTemplate => Data.Value<bool?>("isTemplate") ?? false;
        public Level GenLevel => Document?.GetElement(LevelId) as Level;
    }

    public class ViewPlan : View { }

    public class SharedParameterElement : Element { }
}

namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room : SpatialElement
    {
        public Room() { BuiltInCategory = BuiltInCategory.OST_Rooms; }
    }
}
