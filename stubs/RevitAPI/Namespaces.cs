// Stand-in for Revit's API (not Revit itself): namespaces of Revit's API that the add-ins import
// without using anything from them; one small type each keeps the directives valid.
namespace Autodesk.Revit.UI.Selection { public enum ObjectType { Nothing, Element, PointOnElement, Edge, Face, LinkedElement } }
namespace Autodesk.Revit.DB.Electrical { public enum ElectricalSystemType { UndefinedSystemType, Data, PowerCircuit } }
namespace Autodesk.Revit.DB.Mechanical { public enum DuctSystemType { UndefinedSystemType, SupplyAir, ReturnAir, ExhaustAir } }
namespace Autodesk.Revit.DB.Plumbing { public enum PipeSystemType { UndefinedSystemType, SupplyHydronic, ReturnHydronic } }
namespace Autodesk.Revit.DB.Structure { public enum StructuralType { NonStructural, Beam, Brace, Column, Footing } }
namespace Autodesk.Revit.DB.Analysis { public enum AnalysisMode { BuildingElements, ConceptualMasses } }
namespace Autodesk.Revit.DB.ExtensibleStorage { public enum AccessLevel { Public, Vendor, Application } }
namespace Autodesk.Revit.DB.Events { public enum UndoOperation { TransactionCommitted, TransactionUndone, TransactionRedone } }
namespace Autodesk.Revit.UI.Events { public enum DialogResultKind { None, Ok, Cancel } }
