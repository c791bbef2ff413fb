/*
 * Holds one area's attribute values, mostly as strings, plus boolean flags that mark which values
 * failed a check. The checking window compares GFA_Definition, GFA_Concession_Definition,
 * GFA_Concession_2_Definition, Name, Function_of_Area, PremiseID and
 * Air_Handling_Unit_Serving_Zone against rules read from an Excel sheet. It then sets the matching
 * IsRed flags and sorts the objects by RedDetail before display. The [Required] attributes only
 * matter to code that runs DataAnnotations validation; they do not stop null from being assigned.
 */
using System.ComponentModel.DataAnnotations;

namespace DorriVel.Model.Report
{
    public partial class AreaObject
    {
        #region Props
        public int OrderGFA { get; set; }
        public int OrderGFAColor { get; set; }
        public int OrderConcessionType { get; set; }
        public int OrderConcessionCap { get; set; }
        public int Count { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// Sort key for the displayed list; the checking window reads it but does not assign it, so
        /// its value comes from whoever builds the objects.
        /// </summary>
        public string RedDetail { get; set; }

        [Required]
        public string Name { get; set; }
        public string ActiveBIMFloorLevel { get; set; }
        public string Color { get; set; }
        public string AreaValue { get; set; }
        /// <summary>
        /// Nullable, so a missing number stays distinct from zero, unlike EstimatedGFA, which
        /// defaults to 0.
        /// </summary>
        public double? AreaValueDouble { get; set; }
        public string EstimatedGFAValue { get; set; }
        public double EstimatedGFA { get; set; }
        public string GFA_Definition { get; set; }
        public string GFA_Concession_Definition { get; set; }
        public string GFA_Concession_2_Definition { get; set; }
        public string Area_Type { get; set; }
        public string Sanitary_and_Fitments { get; set; }
        public string Function_of_Area { get; set; }
        public string Apartment_Status { get; set; }
        public string Bedrooms { get; set; }
        public string Club_Only_Area { get; set; }
        public string Club_Only_Function { get; set; }
        public string Mezzanine_Type { get; set; }
        public string Unit_Gross_Area { get; set; }
        public string Unit_Saleable_Area { get; set; }
        public string Car_Park_Type { get; set; }
        public string Access_Control { get; set; }
        public string Common_Area_Type { get; set; }
        public string Common_Area_Status { get; set; }
        public string Security_Area { get; set; }
        public string KitchenGFA { get; set; }
        public string FamilyType { get; set; }
        public string ACComply { get; set; }
        public string IncludeInCalc { get; set; }
        public string Storey { get; set; }
        public string Room_Name { get; set; }
        public string Building_Nameset { get; set; }

        public string FireSafetyArea { get; set; }

        public string FireSafetyFilterType { get; set; }

        public string FireSafetyServingZone { get; set; }

        public string FireSafetySystemType { get; set; }

        public string Potable_and_Non_Potable_Tool { get; set; }

        /// <summary>
        /// Special conditions
        /// </summary>
        public bool IsRedGFADefinition { get; set; }
        /// <summary>
        /// Raised either by a failed Sanitary Fitments rule or by an empty Function_of_Area under
        /// HotelBOHConcessionValue; the checking code only ever sets these flags to true and never
        /// clears them.
        /// </summary>
        public bool IsRedFunctionOfArea { get; set; }
        public bool IsRedGFAConcession2Definition { get; set; }
        public bool IsRedAHU_Serving_Zone { get; set; }
        public bool IsRedPremises_ID { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// An empty value raises IsRedPremises_ID when GFA_Concession_Definition equals
        /// BalConcessionValue and that concession appears in the essential-information rules.
        /// </summary>
        [Required]
        public string PremiseID { get; set; }

        [Required]
        public string AHUWaterFG { get; set; }

        [Required]
        public string WaterSystemType { get; set; }

        /// <summary>
        /// Checked with IsNullOrEmpty in the same way under AHUConcessionValue, raising
        /// IsRedAHU_Serving_Zone.
        /// </summary>
        [Required]
        public string Air_Handling_Unit_Serving_Zone { get; set; }

        #region Electrical Rooms
        [Required]
        public string ERServesWetArea { get; set; }
        [Required]
        public string ERUShape { get; set; }
        [Required]
        public string ERWetAreaServed { get; set; }
        [Required]
        public string ERAreaServed { get; set; }
        [Required]
        public string ERWetAreaServedGreaterThan50m2 { get; set; }
        #endregion


        /// <summary>
        /// Leaves strings null, numbers 0 and every IsRed flag false, so each new object starts
        /// unflagged.
        /// </summary>
        public AreaObject()
        {

        }
        #endregion
    }
}
