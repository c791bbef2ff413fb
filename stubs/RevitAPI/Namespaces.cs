// Stand-in for Revit's API (not Revit itself): namespaces of Revit's API that the add-ins import
// without using anything from them; one small type each keeps the directives valid.
namespace Autodesk.Revit.UI.Selection { public enum ObjectType { } }
namespace Autodesk.Revit.DB.Electrical { public enum ElectricalSystemType { } }
namespace Autodesk.Revit.DB.Mechanical { public enum DuctSystemType { } }
namespace Autodesk.Revit.DB.Structure { public enum StructuralType { } }
namespace Autodesk.Revit.DB.Analysis { public enum AnalysisMode { } }
namespace Autodesk.Revit.DB.Events { public enum UndoOperation { } }
namespace Autodesk.Revit.UI.Events { public enum DialogResultKind { } }
