/*
 * A two-string row used by every table in Rules; each table gives the strings their meaning.
 */
namespace DorriVel.Model.Rules
{
    public class RulesClass
    {
        public string GfaType { get; set; }
        public string ConcessionType { get; set; }

        public RulesClass(string gfaType, string concessionType)
        {
            GfaType = gfaType;
            ConcessionType = concessionType;
        }
    }
}
