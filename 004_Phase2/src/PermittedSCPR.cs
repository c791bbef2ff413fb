/*
 * Looks up the permitted SC and PR values for a building from its height and its site class. The
 * constructor stores both inputs and calls PermitSCPR, which picks a height band and fills a
 * twelve-value table covering classes A/B/C for both D and ND. It then calls GetClassOfSite, which
 * copies the chosen class's four values into SC_D, SC_ND, PR_D and PR_ND. The call order matters,
 * because GetClassOfSite only reads what PermitSCPR has written. A non-positive height or an
 * unknown class leaves the results at zero.
 */
using Autodesk.Revit.DB;

public class PermittedSCPR
{
    /// <summary>
    /// These are the results callers read. They stay 0 unless a positive height is given and the
    /// class is exactly "A", "B" or "C".
    /// </summary>
    public double SC_D { get; set; } = 0;
    public double SC_ND { get; set; } = 0;
    public double PR_D { get; set; } = 0;
    public double PR_ND { get; set; } = 0;

    /// <summary>
    /// All lookups run here, in the constructor. A new instance already holds its final values, and
    /// no further call is needed.
    /// </summary>
    public PermittedSCPR(double iBldgHeight, string iClassOfSite)
    {

        BldgHeight = iBldgHeight;
        ClassofSite = iClassOfSite;

        // This call must come before GetClassOfSite. Reversed, the class step would copy the
        // still-zero table values into the results.
        PermitSCPR();
        GetClassOfSite();
    }

    /// <summary>
    /// Table values follow the pattern SC_{class}_{D|ND}, and the PR group below uses the same
    /// pattern. They start at 0 and are overwritten by every PermitSCPR call that sees a positive
    /// height.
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
    /// Changing either input after construction does not update the results. The caller must call
    /// PermitSCPR and then GetClassOfSite again.
    /// </summary>
    public double BldgHeight { get; set; }
    public string ClassofSite { get; set; }

    /// <summary>
    /// Each band's upper bound is inclusive, and the first matching branch wins. A height of
    /// exactly 15 uses the first band, while 15.1 falls into the "&lt;= 18" band.
    /// </summary>
    public void PermitSCPR()
    {
        // A zero, negative or NaN height fails this test. In that case nothing is written, and the
        // table keeps its previous values, which are zero on a fresh instance.
        if (BldgHeight > 0)
        {
            // Worked trace for a height of 20: it is over 15 and over 18 but within 21. That band
            // sets SC_A_D to 56, SC_B_D to 62 and PR_C_ND to 6.7.
            if (BldgHeight <= 15)
            {
                SC_A_D = 66.6;
                SC_B_D = 75;
                SC_C_D = 80;
                SC_A_ND = 100;
                SC_B_ND = 100;
                SC_C_ND = 100;

                PR_A_D = 3.3;
                PR_B_D = 3.75;
                PR_C_D = 4;
                PR_A_ND = 5;
                PR_B_ND = 5;
                PR_C_ND = 5;
            }
            else if (BldgHeight <= 18)
            {
                SC_A_D = 60;
                SC_B_D = 67;
                SC_C_D = 72;
                SC_A_ND = 97.5;
                SC_B_ND = 97.5;
                SC_C_ND = 97.5;

                PR_A_D = 3.6;
                PR_B_D = 4;
                PR_C_D = 4.3;
                PR_A_ND = 5.8;
                PR_B_ND = 5.8;
                PR_C_ND = 5.8;
            }
            else if (BldgHeight <= 21)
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
            else if (BldgHeight <= 24)
            {
                SC_A_D = 52;
                SC_B_D = 58;
                SC_C_D = 63;
                SC_A_ND = 92;
                SC_B_ND = 92;
                SC_C_ND = 92;

                PR_A_D = 4.2;
                PR_B_D = 4.6;
                PR_C_D = 5;
                PR_A_ND = 7.4;
                PR_B_ND = 7.4;
                PR_C_ND = 7.4;
            }
            else if (BldgHeight <= 27)
            {
                SC_A_D = 49;
                SC_B_D = 55;
                SC_C_D = 59;
                // Up to the 24 band, the ND values are identical for all three classes. From this
                // band upward they differ by class.
                SC_A_ND = 89;
                SC_B_ND = 90;
                SC_C_ND = 90;

                PR_A_D = 4.4;
                PR_B_D = 4.9;
                PR_C_D = 5.3;
                PR_A_ND = 8;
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
            else if (BldgHeight <= 36)
            {
                SC_A_D = 42;
                SC_B_D = 47.5;
                SC_C_D = 50;
                SC_A_ND = 80;
                SC_B_ND = 82.5;
                SC_C_ND = 85;

                PR_A_D = 5;
                PR_B_D = 5.7;
                PR_C_D = 6;
                PR_A_ND = 9.5;
                PR_B_ND = 9.9;
                PR_C_ND = 10.2;
            }
            else if (BldgHeight <= 43)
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
            else if (BldgHeight <= 49)
            {
                SC_A_D = 37;
                SC_B_D = 41;
                SC_C_D = 44;
                SC_A_ND = 69;
                SC_B_ND = 72.5;
                SC_C_ND = 75;

                PR_A_D = 5.9;
                PR_B_D = 6.5;
                PR_C_D = 7;
                PR_A_ND = 11;
                PR_B_ND = 11.6;
                PR_C_ND = 12;
            }
            else if (BldgHeight <= 55)
            {
                SC_A_D = 35;
                SC_B_D = 39;
                SC_C_D = 42;
                SC_A_ND = 64;
                SC_B_ND = 67.5;
                SC_C_ND = 70;

                PR_A_D = 6.3;
                PR_B_D = 7;
                PR_C_D = 7.5;
                PR_A_ND = 11.5;
                PR_B_ND = 12.1;
                PR_C_ND = 12.6;
            }
            else if (BldgHeight <= 61)
            {
                SC_A_D = 34;
                SC_B_D = 38;
                SC_C_D = 41;
                SC_A_ND = 60;
                SC_B_ND = 62.5;
                SC_C_ND = 65;

                PR_A_D = 6.8;
                PR_B_D = 7.6;
                PR_C_D = 8;
                PR_A_ND = 12.2;
                PR_B_ND = 12.5;
                PR_C_ND = 13;
            }
            else
            {
                SC_A_D = 33.33;
                SC_B_D = 37.5;
                SC_C_D = 40;
                SC_A_ND = 60;
                SC_B_ND = 62.5;
                SC_C_ND = 65;


                PR_A_D = 8;
                PR_B_D = 9;
                PR_C_D = 10;
                PR_A_ND = 15;
                PR_B_ND = 15;
                PR_C_ND = 15;
            }

        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive. A class of "a", " A" or null matches no branch, so the
    /// results are left untouched: zero on a fresh instance, or their earlier values on a repeat
    /// call. Example: class "B" at height 20 gives SC_D 62, PR_D 4.3, SC_ND 95 and PR_ND 6.7.
    /// </summary>
    public void GetClassOfSite()
    {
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
