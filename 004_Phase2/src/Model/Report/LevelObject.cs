/*
 * Holds per-level report data: premises ID and location, height figures, storey count and a flat
 * count. Two static helpers go with it: one lists the shared parameter names that match the
 * Display attributes here, and one writes a value into an AreaObject through reflection by
 * matching attribute names.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Windows.Documents;

namespace Phase2.Model.Report
{
    public class LevelObject
    {
        private string _premisesID;
        private string _permiseLocation;
        private double _flatCount;
        /// <summary>
        /// Defaults to 1, so FlatCount equals NoofStory until a per-storey flat count is set.
        /// </summary>
        public double NoofFlat { get; set; } = 1;

        public LevelObject()
        {
        }

        [Display(Name = "BUD-GBP-UFA-Premises_Location")]
        public string PremiseLocation
        {
            get { return _permiseLocation; }
            // Null or empty input is ignored and the previous location is kept: setting "A" and
            // then "" leaves "A".
            set
            {
                if (value != null && value != string.Empty) _permiseLocation = value;
            }
        }
        [Display(Name = "BUD-GBP-UFA-Premises_ID")]
        public string PremisesID
        {
            get { return _premisesID; }
            set
            {
                _premisesID = value;
            }
        }
        public double BldgHeightRestriction { get; set; }
        public double LevelOverHighestUFS { get; set; }

        public double NoofStory { get; set; }

        public string Level { get; set; }

        public double FlatCount
        {
            // Computed on each read: NoofFlat 4 and NoofStory 12 give 48.
            get { return NoofFlat * NoofStory; }
            set { _flatCount = NoofFlat * NoofStory; }
        }

        public static List<string> ParameterNames()
        {
            List<string> parameterNames = new List<string>()
            {
                "BUD-GBP-UFA-Premises_ID",
                "BUD-GBP-UFA-Premises_Location",
            };
            return parameterNames;
        }
        public static AreaObject SetTheValueBasedOnAttributeName(AreaObject aobj, object val, string attrName)
        {
            var attrValue = String.Empty;
            PropertyInfo[] pri = aobj.GetType().GetProperties();
            foreach (PropertyInfo pr in pri)
            {
                // Compares the first named argument of each custom attribute, such as the Name of
                // a Display attribute, with attrName. Every matching property receives val, so
                // several properties sharing one name all get it.
                IEnumerable<CustomAttributeData> soes = pr.CustomAttributes.Where(s => s.NamedArguments.FirstOrDefault().TypedValue.Value.ToString() == attrName);
                if (soes.Any())
                {
                    pr.SetValue(aobj, val, null);
                }
            }
            return aobj;
        }
    }
}
