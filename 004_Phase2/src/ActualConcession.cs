/// <summary>
/// Holds one double per concession category, such as plant room, pipe duct, chimney, lift shaft,
/// balcony, utility platform and caretaker quarters. Every value starts at zero and keeps it until
/// a caller assigns a measured area. The class has no logic of its own.
/// </summary>
public class ActualConcession
{
    public double NonMandatoryPlantRoom { get; set; } = 0;
    public double NonMandatoryPipeDuct { get; set; } = 0;
    public double Chimney { get; set; } = 0;
    public double LiftShaft { get; set; } = 0;
    public double CoveredWalkwayTrellisHorizontalScreen { get; set; } = 0;
    public double WiderCorridor { get; set; } = 0;
    public double Balcony { get; set; } = 0;
    public double UtilityPlatform { get; set; } = 0;
    public double NonStructuralWall { get; set; } = 0;
    public double VoidoverEntrance { get; set; } = 0;
    public double ProjectionOver750mm { get; set; } = 0;
    public double CaretakerWatchmanOffice { get; set; } = 0;
    public double OwnerCorporationOffice { get; set; } = 0;
    public double CareTakerQuarter { get; set; } = 0;
    public double PrivateCarParkLUL { get; set; } = 0;
    public double VoidforDuplex { get; set; } = 0;
}
