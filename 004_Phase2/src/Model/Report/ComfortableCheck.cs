/*
 * Holds the text results of a report check as string properties, one per item, most with a Display
 * name giving the label the item appears under. Many Dom and NonDom pairs carry the same Display
 * name, so anything that picks properties by that name finds two of them.
 */
using Autodesk.Revit.DB.Electrical;
using Phase2.Core.Commands;
using Phase2.Model.Parameters;
using Phase2.LinQ;
using System.ComponentModel.DataAnnotations;
using System.Windows;

namespace Phase2.Model.Report
{
    public class ComfortableCheck
    {
        /// <summary>
        /// Parameterless constructor; every property stays null until assigned.
        /// </summary>
        public ComfortableCheck()
        {
        }
        /// <summary>
        /// Message and SheetName carry no Display attribute, so lookups by display name never reach
        /// them.
        /// </summary>
        public string Message { get; set; }
        public string SheetName { get; set; }
        [Display(Name = "Concession Summary")]
        public string ConcessionSummary_Dom { get; set; }
        [Display(Name = "Concession Summary")]
        public string ConcessionSummaryNon_Dom { get; set; }
        [Display(Name = "RSMRC")]
        public string ItemRSMCDom { get; set; }
        [Display(Name = "TBE")]
        public string ItemTBEDom { get; set; }
        [Display(Name = "item 2.3 data")]
        public string Item23Domresult { get; set; }
        [Display(Name = "item 2.3 data")]
        public string Item23NonDomresult { get; set; }
        [Display(Name = "Item 4")]
        public string Item4Dom { get; set; }
        [Display(Name = "Item 4")]
        public string Item4NonDom { get; set; }
        [Display(Name = "Item 7")]
        public string Item7Dom { get; set; }
        [Display(Name = "Item 7")]
        public string Item7NonDom { get; set; }
        /// <summary>
        /// Item81 and Item82 both show as Item 8; only the property name tells them apart.
        /// </summary>
        [Display(Name = "Item 8")]
        public string Item81 { get; set; }
        [Display(Name = "Item 8")]
        public string Item82 { get; set; }
        [Display(Name = "Item 14")]
        public string Item14Dom { get; set; }
        [Display(Name = "Item 16")]
        public string Item16Dom { get; set; }
        /// <summary>
        /// Item17CommonDom and Item17NonCommonDom share the label Item 17(Common), while
        /// Item17PrivateDom has its own label.
        /// </summary>
        [Display(Name = "Item 17(Common)")]
        public string Item17CommonDom { get; set; }
        [Display(Name = "Item 17(Common)")]
        public string Item17NonCommonDom { get; set; }
        [Display(Name = "Item 17(Private)")]
        public string Item17PrivateDom { get; set; }
        [Display(Name = "item 24 data")]
        public string Item24Dom { get; set; }
        [Display(Name = "item 26 data")]
        public string Item26Dom { get; set; }
        [Display(Name = "item 26 data")]
        public string Item26NonDom { get; set; }
        /// <summary>
        /// The Overall Calculation entries come in three forms: PR, SC not exceeding 15m and SC
        /// over 15m. The not-exceeding SC form has only a Dom property.
        /// </summary>
        [Display(Name = "Overall Calculation - PR")]
        public string ItemDomPRNCMessage { get; set; }
        [Display(Name = "Overall Calculation - PR")]
        public string ItemNonDomPRNCMessage { get; set; }
        [Display(Name = "Overall Calculation - SC (not exceeding 15m)")]
        public string ItemDomSCNotExceed15mNCMessage { get; set; }
        [Display(Name = "Overall Calculation - SC (over 15m)")]
        public string ItemDomSCExceed15mNCMessage { get; set; }
        [Display(Name = "Overall Calculation - SC (over 15m)")]
        public string ItemNonDomSCExceed15mNCMessage { get; set; }
        [Display(Name = "Flexible SC and Setback")]
        public string ItemSetBackDom { get; set; }
        [Display(Name = "Flexible SC and Setback")]
        public string ItemSetBackNonDom { get; set; }
        /// <summary>
        /// ItemGreenery is a single property with no Dom or NonDom split.
        /// </summary>
        [Display(Name = "SC of Greenery")]
        public string ItemGreenery { get; set; }
    }
}
