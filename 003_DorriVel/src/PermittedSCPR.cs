/*
 * Looks up a set of limit values from a building height and a site class of A, B or C. The
 * constructor stores both inputs and then runs two steps in a fixed order. PermitSCPR fills twelve
 * per-class values from the height bracket, and GetClassOfSite copies the four that belong to the
 * chosen class into SC_D, PR_D, SC_ND and PR_ND. The order matters because the second step only
 * reads what the first one wrote. Changing the properties later does not recompute anything, so
 * both methods have to be called again in the same order.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;

public class PermittedSCPR
{
    /// <summary>
    /// Example: new PermittedSCPR(20, "B") falls in the bracket up to 21, giving SC_D = 62, PR_D =
    /// 4.3, SC_ND = 95 and PR_ND = 6.7.
    /// </summary>
    public PermittedSCPR(double iBldgHeight, string iClassOfSite)
    {
        BldgHeight = iBldgHeight;
        ClassofSite = iClassOfSite;
        PermitSCPR();
        GetClassOfSite();
    }
    /// <summary>
    /// These are the per-class values, named by prefix (SC or PR), class (A, B or C) and suffix (D
    /// or ND). PermitSCPR writes all twelve together for a single height bracket.
    /// </summary>
    public double SC_A_D { get; set; }
    public double SC_B_D { get; set; }
    public double SC_C_D { get; set; }

    public double SC_A_ND { get; set; }
    public double SC_B_ND { get; set; }
    public double SC_C_ND { get; set; }

    public double PR_A_D { get; set; }
    public double PR_B_D { get; set; }
    public double PR_C_D { get; set; }

    public double PR_A_ND { get; set; }
    public double PR_B_ND { get; set; }
    public double PR_C_ND { get; set; }

    /// <summary>
    /// These four selected values are copied from the matching class group by GetClassOfSite. They
    /// stay 0 until a class of A, B or C is matched.
    /// </summary>
    public double SC_D { get; set; }

    public double SC_ND { get; set; }

    public double PR_D { get; set; }

    public double PR_ND { get; set; }

    /// <summary>
    /// These are the inputs to the lookup. Setting them does not refresh any of the values derived
    /// from them.
    /// </summary>
    public double BldgHeight { get; set; }
    public string ClassofSite { get; set; }

    public void PermitSCPR()
    {


        // A height of zero or below, or NaN, skips every assignment. A new object then keeps all
        // values at 0, while a reused object keeps whatever the previous call wrote.
        if (BldgHeight > 0)
        {
            // Brackets are tested in ascending order with inclusive upper bounds, and the first
            // match wins. For example, 15.0 lands here, 15.01 falls in the next bracket, and 61.0
            // falls in the last bounded bracket.
            if (BldgHeight <= 15.0)
            {
                SC_A_D = 66.6;
                SC_B_D = 75.0;
                SC_C_D = 80.0;
                SC_A_ND = 100.0;
                SC_B_ND = 100.0;
                SC_C_ND = 100.0;

                PR_A_D = 3.3;
                PR_B_D = 3.75;
                PR_C_D = 4.0;
                PR_A_ND = 5.0;
                PR_B_ND = 5.0;
                PR_C_ND = 5.0;

            }
            else if (BldgHeight <= 18.0)
            {
                SC_A_D = 60;
                SC_B_D = 67;
                SC_C_D = 72;
                SC_A_ND = 97.5;
                SC_B_ND = 97.5;
                SC_C_ND = 97.5;

                PR_A_D = 3.6;
                PR_B_D = 4.0;
                PR_C_D = 4.3;
                PR_A_ND = 5.8;
                PR_B_ND = 5.8;
                PR_C_ND = 5.8;

            }
            else if (BldgHeight <= 21.0)
            {
                SC_A_D = 56;
                SC_B_D = 62;
                SC_C_D = 67;
                SC_A_ND = 95;
                SC_B_ND = 95;
                SC_C_ND = 95;

                PR_A_D = 3.9;
                PR_B_D = 4.3;
                PR_C_D = 4.7;
                PR_A_ND = 6.7;
                PR_B_ND = 6.7;
                PR_C_ND = 6.7;

            }
            else if (BldgHeight <= 24.0)
            {
                SC_A_D = 52;
                SC_B_D = 58;
                SC_C_D = 63;
                SC_A_ND = 92;
                SC_B_ND = 92;
                SC_C_ND = 92;

                PR_A_D = 4.2;
                PR_B_D = 4.6;
                PR_C_D = 5.0;
                PR_A_ND = 7.4;
                PR_B_ND = 7.4;
                PR_C_ND = 7.4;

            }
            else if (BldgHeight <= 27.0)
            {
                SC_A_D = 49;
                SC_B_D = 55;
                SC_C_D = 59;
                // From this bracket upward, the ND values differ between classes. In the lower
                // brackets, all three classes share a single ND value.
                SC_A_ND = 89;
                SC_B_ND = 90;
                SC_C_ND = 90;

                PR_A_D = 4.4;
                PR_B_D = 4.9;
                PR_C_D = 5.3;
                PR_A_ND = 8.0;
                PR_B_ND = 8.1;
                PR_C_ND = 8.1;

            }
            else if (BldgHeight <= 30)
            {
                SC_A_D = 46;
                SC_B_D = 52;
                SC_C_D = 55;
                SC_A_ND = 85;
                SC_B_ND = 87;
                SC_C_ND = 88;

                PR_A_D = 4.6;
                PR_B_D = 5.2;
                PR_C_D = 5.5;
                PR_A_ND = 8.5;
                PR_B_ND = 8.7;
                PR_C_ND = 8.8;

            }
            else if (BldgHeight <= 36.0)
            {
                SC_A_D = 42;
                SC_B_D = 47.5;
                SC_C_D = 50;
                SC_A_ND = 80;
                SC_B_ND = 82.5;
                SC_C_ND = 85;

                PR_A_D = 5.0;
                PR_B_D = 5.7;
                PR_C_D = 6.0;
                PR_A_ND = 9.5;
                PR_B_ND = 9.9;
                PR_C_ND = 10.2;

            }
            else if (BldgHeight <= 43.0)
            {
                SC_A_D = 39;
                SC_B_D = 44;
                SC_C_D = 47;
                SC_A_ND = 75;
                SC_B_ND = 77.5;
                SC_C_ND = 80;

                PR_A_D = 5.4;
                PR_B_D = 6.1;
                PR_C_D = 6.5;
                PR_A_ND = 10.5;
                PR_B_ND = 10.8;
                PR_C_ND = 11.2;

            }
            else if (BldgHeight <= 49.0)
            {
                SC_A_D = 37;
                SC_B_D = 41;
                SC_C_D = 44;
                SC_A_ND = 69;
                SC_B_ND = 72.5;
                SC_C_ND = 75;

                PR_A_D = 5.9;
                PR_B_D = 6.5;
                PR_C_D = 7.0;
                PR_A_ND = 11;
                PR_B_ND = 11.6;
                PR_C_ND = 12.0;

            }
            else if (BldgHeight <= 55.0)
            {
                SC_A_D = 35;
                SC_B_D = 39;
                SC_C_D = 42;
                SC_A_ND = 64;
                SC_B_ND = 67.5;
                SC_C_ND = 70;

                PR_A_D = 6.3;
                PR_B_D = 7.0;
                PR_C_D = 7.5;
                PR_A_ND = 11.5;
                PR_B_ND = 12.1;
                PR_C_ND = 12.6;

            }
            else if (BldgHeight <= 61.0)
            {
                SC_A_D = 34;
                SC_B_D = 38;
                SC_C_D = 41;
                SC_A_ND = 60;
                SC_B_ND = 62.5;
                SC_C_ND = 65;

                PR_A_D = 6.8;
                PR_B_D = 7.6;
                PR_C_D = 8.0;
                PR_A_ND = 12.2;
                PR_B_ND = 12.5;
                PR_C_ND = 13.0;

            }
            else
            {
                // Any height above 61 uses this final set, with no upper limit.
                SC_A_D = 33.33;
                SC_B_D = 37.5;
                SC_C_D = 40;
                SC_A_ND = 60;
                SC_B_ND = 62.5;
                SC_C_ND = 65;

                PR_A_D = 8.0;
                PR_B_D = 9.0;
                PR_C_D = 10.0;
                PR_A_ND = 15;
                PR_B_ND = 15;
                PR_C_ND = 15;

            }
        }
    }

    /// <summary>
    /// Relies on PermitSCPR having already run for the current height. Called on its own, it copies
    /// whatever per-class values are present, which are 0 on a new object.
    /// </summary>
    public void GetClassOfSite()
    {
        // Matching is exact and case-sensitive. A value such as "a" or " A" matches no branch and
        // leaves the four selected values unchanged.
        if (ClassofSite == "A")
        {
            SC_D = SC_A_D;
            PR_D = PR_A_D;
            SC_ND = SC_A_ND;
            PR_ND = PR_A_ND;
        }
        else if (ClassofSite == "B")
        {
            SC_D = SC_B_D;
            PR_D = PR_B_D;
            SC_ND = SC_B_ND;
            PR_ND = PR_B_ND;
        }
        else if (ClassofSite == "C")
        {
            SC_D = SC_C_D;
            PR_D = PR_C_D;
            SC_ND = SC_C_ND;
            PR_ND = PR_C_ND;
        }
    }



}
