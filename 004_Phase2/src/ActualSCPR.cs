/// <summary>
/// Carries six doubles, all zero until set: GFA_D and GFA_ND, and the over-15m SC values for D and
/// ND, each as a percentage and as an area.
/// </summary>
public class ActualSCPR
{
    public double SC_D_Over15mInPercentage { get; set; } = 0;
    public double SC_ND_Over15mInPercentage { get; set; } = 0;
    public double GFA_D { get; set; } = 0;
    public double GFA_ND { get; set; } = 0;
    public double SC_D_Over15mInArea { get; set; } = 0;
    public double SC_ND_Over15mInArea { get; set; } = 0;
}
