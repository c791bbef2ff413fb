/*
 * Builds the rows of a lease checking report by setting lease-required areas against areas
 * provided in the model. Required areas are read as numeric global parameters from the static
 * BDExportCommand.doc. Provided areas are summed from AreaObject collections or taken from
 * ActualSCPR and ActualConcession totals. Each static builder returns a list of
 * CheckingReportRowData rows split into domestic and non-domestic columns. Rows carry no label, so
 * a row's position in its list is the only thing that says which item it stands for. Each builder
 * creates its own Parameters instance, and BDExportCommand.doc must refer to the checked model
 * before any builder runs.
 */
using Autodesk.Revit.DB;
using Phase2.Core.Commands;
using Phase2.Model.Parameters;
using Phase2.Model.Report;
using Phase2.Service;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Phase2.Model.Calculation

{
    /// <summary>
    /// One report row holding a required area and a provided area, each split into domestic and
    /// non-domestic; the builders below set only these four values, through the parameterized
    /// constructor.
    /// </summary>
    public class CheckingReportRowData
    {
        // Default parameterless constructor
        public CheckingReportRowData()
        {
        }

        // Parameterized constructor
        public CheckingReportRowData(double iDomesticRequiredArea, double iNonDomesticRequiredArea, double iDomesticProvidedArea, double iNonDomesticProvidedArea)
        {
            // Argument order is required domestic, required non-domestic, provided domestic,
            // provided non-domestic; every builder passes values in that order and uses 0 where a
            // column does not apply.
            DomesticRequiredArea = iDomesticRequiredArea;
            NonDomesticRequiredArea = iNonDomesticRequiredArea;
            DomesticProvidedArea = iDomesticProvidedArea;
            NonDomesticProvidedArea = iNonDomesticProvidedArea;
        }

        /// <summary>
        /// In the builders here, required values come from lease global parameters and provided
        /// values are measured from the model.
        /// </summary>
        public double DomesticRequiredArea { get; set; }
        public double NonDomesticRequiredArea { get; set; }
        public double DomesticProvidedArea { get; set; }
        public double NonDomesticProvidedArea { get; set; }
        public double DomMaxValForSc { get; set; }
        public double DomMinValForSc { get; set; }
        public double NonDomMaxValForSc { get; set; }
        public double NonDomMinValForSc { get; set; }
        public double DomMaxValForGFA { get; set; }
        public double DomMinValForGFA { get; set; }
        public double NonDomMaxValForGFA { get; set; }
        public double NonDomMinValForGFA { get; set; }
        /// <summary>
        /// Returns two rows in fixed order: the SC over-15m areas first, then the lease ad hoc SC
        /// requirement set against the misc deduction areas found in the model.
        /// </summary>
        public static List<CheckingReportRowData> LandsDSCData(ActualSCPR actualSCPR,
                                                                 IEnumerable<AreaObject> BDDomesticGFAandExemptAreas,
                                                                 IEnumerable<AreaObject> BDNonDomesticGFAandExemptAreas,
                                                                 List<AreaObject> SelteVelDomesticExemptAreas,
                                                                 List<AreaObject> SelteVelNonDomesticExemptAreas,
                                                                 List<AreaObject> AllAreaObjects)
        {
            // The Parameters instance supplies the global parameter names and the Yes/No flag
            // values that the area filters compare against.
            var Para = new Parameters.Parameters();
            // Union of every GFA and exempt-area definition value; AllAreaObjects items whose
            // GFA_Definition appears here are left out of the second part of each deduction sum.
            var GFADefinitions = Para.DomGFAvalues.Concat(Para.NonDomGFAvalues).Concat(Para.DomExemptAreavalues).Concat(Para.NonDomExemptAreavalues);

            List<CheckingReportRowData> LandsDSCDataCollection = new List<CheckingReportRowData>();

            // Row 0 has no required area; its provided columns are the domestic and non-domestic
            // over-15m SC areas already held in actualSCPR.
            LandsDSCDataCollection.Add(new CheckingReportRowData(
                                0,
                                0,
                                actualSCPR.SC_D_Over15mInArea,
                                actualSCPR.SC_ND_Over15mInArea
                            ));

            // Both required values are read from BDExportCommand.doc through Service.Collector, so
            // that static document must be the model being checked.
            var domesticDSCA = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_SC_Ad_Hoc_Items_Area);
            var nonDomesticDSCA = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Non_Domestic_SC_Ad_Hoc_Items_Area);
            // Adds two parts. First, the BD and SelteVel domestic lists are joined and passed
            // through Distinct, so an AreaObject in both (under its equality) counts once, and
            // each flagged item adds RoomArea times NoofStory. Second, flagged AllAreaObjects
            // items whose GFA_Definition is in none of the definition lists add RoomArea times
            // SelteVelQuantity. Example: a 20 m² room over 3 storeys gives 60, plus a 10 m² area
            // with quantity 2 gives 20, for 80.
            var otherDeductionDomesticArea =
                BDDomesticGFAandExemptAreas.Concat(SelteVelDomesticExemptAreas).Distinct().Where(w => w.Dom_SC_Misc_Deduction == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory) +
            AllAreaObjects.Where(w => w.Dom_SC_Misc_Deduction == Para.RevitBoolParaYesValue && !GFADefinitions.Contains(w.GFA_Definition)).Sum(s => s.RoomArea * s.SelteVelQuantity);

            // Mirrors the domestic sum, but tests NonDom_SC_Misc_Deduction and starts from the
            // non-domestic lists.
            var otherDeductionNonDomesticArea =
                BDNonDomesticGFAandExemptAreas.Concat(SelteVelNonDomesticExemptAreas).Distinct().Where(w => w.NonDom_SC_Misc_Deduction == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory) +
                AllAreaObjects.Where(w => w.NonDom_SC_Misc_Deduction == Para.RevitBoolParaYesValue && !GFADefinitions.Contains(w.GFA_Definition)).Sum(s => s.RoomArea * s.SelteVelQuantity);

            LandsDSCDataCollection.Add(new CheckingReportRowData(
                domesticDSCA,
                nonDomesticDSCA,
                otherDeductionDomesticArea,
                otherDeductionNonDomesticArea
                ));

            return LandsDSCDataCollection;

        }
        /// <summary>
        /// Returns 21 rows in fixed order: actual GFA, two definition-based sums, eight concession
        /// items taken from ActualConcession totals, three caretaker and owners rows, then parking,
        /// covered walkways, elderly homes, government accommodation, public transport terminus,
        /// public vehicle park and ad hoc items. Adding, removing or reordering any Add shifts
        /// every row after it.
        /// </summary>
        public static List<CheckingReportRowData> LandsDGFAData(ActualSCPR actualSCPR,
                                                                 ActualConcession actualDomConcession,
                                                                 ActualConcession actualNonDomConcession,
                                                                 IEnumerable<AreaObject> BDDomesticGFAandExemptAreas,
                                                                 IEnumerable<AreaObject> BDNonDomesticGFAandExemptAreas,
                                                                 List<AreaObject> SelteVelDomesticExemptAreas,
                                                                 List<AreaObject> SelteVelNonDomesticExemptAreas,
                                                                 List<AreaObject> AllAreaObjects)
        {
            var Para = new Parameters.Parameters();
            var GFADefinitions = Para.DomGFAvalues.Concat(Para.NonDomGFAvalues).Concat(Para.DomExemptAreavalues).Concat(Para.NonDomExemptAreavalues);

            List<CheckingReportRowData> LandsDGFADataCollection = new List<CheckingReportRowData>();

            // Row 0 shows the actual domestic and non-domestic GFA from actualSCPR, with both
            // required columns at 0.
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                                0,
                                0,
                                actualSCPR.GFA_D,
                                actualSCPR.GFA_ND
                            ));

            // Only areas whose GFA_Definition equals the SelteVel exempt value count; items with
            // no definition are skipped. Each adds AccountableGFA times NoofStory, so 40 m²
            // accountable over 5 storeys adds 200.
            var DomesticFarArea =
                    AllAreaObjects.Where(w => w.GFA_Definition != null && Para.SelteVelDomExemptAreavalue == w.GFA_Definition).Sum(s => s.AccountableGFA * s.NoofStory);
            var NonDomesticFarArea =
                    AllAreaObjects.Where(w => w.GFA_Definition != null && Para.SelteVelNonDomExemptAreavalue == w.GFA_Definition).Sum(s => s.AccountableGFA * s.NoofStory);

            // The concession sums match the BD exempt definition value and weight ExemptedGFAarea,
            // not AccountableGFA, by NoofStory.
            var DomesticConcessionArea =
                    AllAreaObjects.Where(w => w.GFA_Definition != null && Para.BDDomExemptAreavalue == w.GFA_Definition).Sum(s => s.ExemptedGFAarea * s.NoofStory);
            var NonDomesticConcessionArea =
                    AllAreaObjects.Where(w => w.GFA_Definition != null && Para.BDNonDomExemptAreavalue == w.GFA_Definition).Sum(s => s.ExemptedGFAarea * s.NoofStory);

            // Row 1 carries the two sums above as provided values, with no required area.
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                0,
                0,
                DomesticFarArea,
                NonDomesticFarArea
            ));

            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            0,
                            0,
                            DomesticConcessionArea,
                            NonDomesticConcessionArea
                        ));


            // From here the provided columns come from the ActualConcession totals; where items
            // share a row their values are added, so plant room 12 plus pipe duct 3 shows 15.
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            0,
                            0,
                            actualDomConcession.NonMandatoryPlantRoom + actualDomConcession.NonMandatoryPipeDuct,
                            actualNonDomConcession.NonMandatoryPlantRoom + actualNonDomConcession.NonMandatoryPipeDuct
                        ));


            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            0,
                            0,
                            actualDomConcession.Chimney,
                            actualNonDomConcession.Chimney
                        ));

            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            0,
                            0,
                            actualDomConcession.LiftShaft,
                            actualNonDomConcession.LiftShaft
                        ));

            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            0,
                            0,
                            actualDomConcession.CoveredWalkwayTrellisHorizontalScreen,
                            actualNonDomConcession.CoveredWalkwayTrellisHorizontalScreen
                        ));


            // Wider corridor, balcony and utility platform share one row, so the report shows only
            // their sum for each side.
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            0,
                            0,
                            actualDomConcession.WiderCorridor + actualDomConcession.Balcony + actualDomConcession.UtilityPlatform,
                            actualNonDomConcession.WiderCorridor + actualNonDomConcession.Balcony + actualNonDomConcession.UtilityPlatform
                        ));
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            0,
                            0,
                            actualDomConcession.NonStructuralWall,
                            actualNonDomConcession.NonStructuralWall
                        ));

            // Only the domestic side has a void-for-duplex value; the non-domestic provided column
            // is fixed at 0.
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            0,
                            0,
                            actualDomConcession.VoidforDuplex,
                            0
                        ));

            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            0,
                            0,
                            actualDomConcession.VoidoverEntrance,
                            actualNonDomConcession.VoidoverEntrance
                        ));

            // These locals are reused across rows. Each value is copied into its row when the
            // constructor runs, so reassigning them later does not change rows already added.
            var requriedDomArea = 0.0;
            var requiredNonDomArea = 0.0;
            var DomesticArea = 0.0;
            var NonDomesticArea = 0.0;

            // Read input
            requriedDomArea = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Caretakers_Watchmens_Office_Area);
            // caretakers office
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            requriedDomArea,
                            0,
                            actualDomConcession.CaretakerWatchmanOffice,
                            actualNonDomConcession.CaretakerWatchmanOffice
                        ));
            // Read input
            requriedDomArea = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Owners_Corporation_Owners_Committee_Office_Area);
            // Owners Corporation Office
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            requriedDomArea,
                            0,
                            actualDomConcession.OwnerCorporationOffice,
                            actualNonDomConcession.OwnerCorporationOffice
                        ));

            //caretake quarter dom
            // Read input
            requriedDomArea = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Caretakers_Watchmens_Quarters_Area);
            // The caretaker office, owners corporation office and caretaker quarter rows set only
            // a domestic required area; non-domestic required stays 0 while both provided columns
            // are filled.
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                            requriedDomArea,
                            0,
                            actualDomConcession.CareTakerQuarter,
                            actualNonDomConcession.CareTakerQuarter
                        ));


            // Parking spaces
            DomesticConcessionArea =
                BDDomesticGFAandExemptAreas.Concat(SelteVelDomesticExemptAreas).Distinct().Where(w => (Para.CarParkValues.Contains(w.GFA_Concession_Definition) && w.PublicCarpark == Para.RevitBoolParaNoValue)).Sum(s => s.RoomArea * s.NoofStory);
            // Parking counts areas whose concession definition is a car park value and whose
            // PublicCarpark flag is No. Areas flagged Yes go to the public vehicle park row
            // further down, and an area with any other flag value falls in neither. Sums use the
            // deduplicated BD and SelteVel lists, as RoomArea times NoofStory.
            NonDomesticConcessionArea =
                BDNonDomesticGFAandExemptAreas.Concat(SelteVelNonDomesticExemptAreas).Distinct().Where(w => (Para.CarParkValues.Contains(w.GFA_Concession_Definition) && w.PublicCarpark == Para.RevitBoolParaNoValue)).Sum(s => s.RoomArea * s.NoofStory);

            // DomesticConcessionArea and its non-domestic pair are reassigned for each item from
            // here on; they no longer hold the definition-based concession sums passed into the
            // third row.
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                0,
                0,
                DomesticConcessionArea,
                NonDomesticConcessionArea
            ));

            // Covered Walkways and Trellis
            // Not applicable
            DomesticConcessionArea =
                BDDomesticGFAandExemptAreas.Concat(SelteVelDomesticExemptAreas).Distinct().Where(w => w.SelteVelCoveredWalkway == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);
            // The covered walkways row tests the SelteVelCoveredWalkway flag on the deduplicated
            // lists, which is separate from the ActualConcession covered walkway row added
            // earlier.
            NonDomesticConcessionArea =
                BDNonDomesticGFAandExemptAreas.Concat(SelteVelNonDomesticExemptAreas).Distinct().Where(w => w.SelteVelCoveredWalkway == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);

            // Read input
            var iWalkway = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Covered_Walkways_Required_Under_Lease_Area);
            // From this row on, both domestic and non-domestic required values are read from the
            // document.
            var iWalkway_Not = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Non_Domestic_Covered_Walkways_Required_Under_Lease_Area);

            LandsDGFADataCollection.Add(new CheckingReportRowData(
                iWalkway,
                iWalkway_Not,
                DomesticConcessionArea,
                NonDomesticConcessionArea
            ));

            // Residential Care Homes For The Elderly
            // Not applicable
            // Includes Home For The Aged
            DomesticConcessionArea =
                BDDomesticGFAandExemptAreas.Concat(SelteVelDomesticExemptAreas).Distinct().Where(w => w.HomeElderly == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);
            // This and the following items repeat one pattern: a single Yes flag, tested the same
            // way on both sides, selects areas from the deduplicated lists, summed as RoomArea
            // times NoofStory.
            NonDomesticConcessionArea =
                BDNonDomesticGFAandExemptAreas.Concat(SelteVelNonDomesticExemptAreas).Distinct().Where(w => w.HomeElderly == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);

            // Read input
            var iElderly = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Residential_Care_Homes_For_The_Elderly_Area);
            var iElderly_Not = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Non_Domestic_Residential_Care_Homes_For_The_Elderly_Area);

            //  homes for elderly item
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                iElderly,
                iElderly_Not,
                DomesticConcessionArea,
                NonDomesticConcessionArea
            ));


            // Government Accommodation
            // Not applicable
            // Includes Mixed Development & Market Development*
            DomesticConcessionArea =
                BDDomesticGFAandExemptAreas.Concat(SelteVelDomesticExemptAreas).Distinct().Where(w => w.GovernmentAccommodation == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);
            NonDomesticConcessionArea =
                BDNonDomesticGFAandExemptAreas.Concat(SelteVelNonDomesticExemptAreas).Distinct().Where(w => w.GovernmentAccommodation == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);

            // Read input
            var iGovern = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Government_Accommodation_Area);
            var iGovern_Not = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Non_Domestic_Government_Accommodation_Area);

            // Row for government accommodation, set against its two lease requirements.
            LandsDGFADataCollection.Add(new CheckingReportRowData(
                iGovern,
                iGovern_Not,
                DomesticConcessionArea,
                NonDomesticConcessionArea
            ));



            // Public Transport Terminus
            // Not applicable
            DomesticConcessionArea =
                BDDomesticGFAandExemptAreas.Concat(SelteVelDomesticExemptAreas).Distinct().Where(w => w.PublicTransportTerminus == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);
            NonDomesticConcessionArea =
                BDNonDomesticGFAandExemptAreas.Concat(SelteVelNonDomesticExemptAreas).Distinct().Where(w => w.PublicTransportTerminus == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);

            // Read input
            var iPubterminu = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Public_Transport_Terminus_Area);
            var iPubterminu_Not = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Non_Domestic_Public_Transport_Terminus_Area);

            LandsDGFADataCollection.Add(new CheckingReportRowData(
                iPubterminu,
                iPubterminu_Not,
                DomesticConcessionArea,
                NonDomesticConcessionArea
            ));


            // Public Vehicle Park
            // Not applicable
            DomesticConcessionArea =
                BDDomesticGFAandExemptAreas.Concat(SelteVelDomesticExemptAreas).Distinct().Where(w => w.PublicCarpark == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);
            // The public vehicle park row matches on the PublicCarpark flag alone, without the car
            // park concession definition test used in the parking row.
            NonDomesticConcessionArea =
                BDNonDomesticGFAandExemptAreas.Concat(SelteVelNonDomesticExemptAreas).Distinct().Where(w => w.PublicCarpark == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);


            // Read input
            var iPublicCarPark = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Public_Vehicle_Park_Area);
            var iPublicCarPark_Not = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Non_Domestic_Public_Vehicle_Park_Area);

            LandsDGFADataCollection.Add(new CheckingReportRowData(
                iPublicCarPark,
                iPublicCarPark_Not,
                DomesticConcessionArea,
                NonDomesticConcessionArea
            ));


            // Other concession items
            // Not applicable


            // Read input
            var iAdHoc = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Domestic_Other_Concession_Items_Ad_Hoc_Items_Under_Lease_Area);
            var iAdHoc_Not = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Non_Domestic_Other_Concession_Items_Ad_Hoc_Items_Under_Lease_Area);
            // Ad hoc items use a flag for each side: Domestic_GFA_Misc_Deduction for the domestic
            // lists and NonDomestic_GFA_Misc_Deduction for the non-domestic ones.
            DomesticConcessionArea =
                BDDomesticGFAandExemptAreas.Concat(SelteVelDomesticExemptAreas).Distinct().Where(w => w.Domestic_GFA_Misc_Deduction == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);
            NonDomesticConcessionArea =
                BDNonDomesticGFAandExemptAreas.Concat(SelteVelNonDomesticExemptAreas).Distinct().Where(w => w.NonDomestic_GFA_Misc_Deduction == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.NoofStory);

            LandsDGFADataCollection.Add(new CheckingReportRowData(
                iAdHoc,
                iAdHoc_Not,
                DomesticConcessionArea,
                NonDomesticConcessionArea
            ));


            // The list holds the 21 rows in the order they were added.
            return LandsDGFADataCollection;

        }
        /// <summary>
        /// Builds two NOFA rows: the classified area against the lease NOFA, then ad hoc items.
        /// Areas are multiplied by SelteVelQuantity, and the non-domestic columns are always 0.
        /// </summary>
        public static List<CheckingReportRowData> LandsDNOFAData(
                                                                   IEnumerable<AreaObject> BDDomesticGFAandExemptAreas,
                                                                   IEnumerable<AreaObject> BDNonDomesticGFAandExemptAreas,
                                                                   List<AreaObject> AllAreaObjects)
        {
            // The NOFA list gets two rows: the classified NOFA area first, then ad hoc items.
            List<CheckingReportRowData> LandsDNOFACollection = new List<CheckingReportRowData>();
            var Para = new Parameters.Parameters();
            var GFADefinitions = Para.DomGFAvalues.Concat(Para.NonDomGFAvalues).Concat(Para.DomExemptAreavalues).Concat(Para.NonDomExemptAreavalues);

            var area = 0.0;
            // Only areas flagged Yes for NOFA classification count, each as RoomArea times
            // SelteVelQuantity. Example: 30 m² with quantity 4 adds 120.
            area = AllAreaObjects.Where(w => w.NOFAClassification == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.SelteVelQuantity);
            var iNOFA = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_NOFA_Area);
            // The lease NOFA requirement goes in the domestic required column; both non-domestic
            // columns stay 0.
            LandsDNOFACollection.Add(new CheckingReportRowData(
                iNOFA,
                0,
                area,
                0
            ));

            // The second row reads the ad hoc lease requirement and sums areas flagged
            // NOFA_Misc_Deduction, with the same SelteVelQuantity weighting as the first row.
            var iNOFAA = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_NOFA_Ad_Hoc_Items_Under_Lease_Area);
            area = AllAreaObjects.Where(w => w.NOFA_Misc_Deduction == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.SelteVelQuantity);
            LandsDNOFACollection.Add(new CheckingReportRowData(
                iNOFAA,
                0,
                area,
                0
            ));




            return LandsDNOFACollection;

        }
        /// <summary>
        /// Returns five rows: a total first, then primary zone, non-primary zone, green roof and ad
        /// hoc items. The total is inserted at index 0 after the other four rows are built, because
        /// it needs their sum.
        /// </summary>
        public static List<CheckingReportRowData> SelteVelGreeneryData(
                                                                    IEnumerable<AreaObject> BDDomesticGFAandExemptAreas,
                                                                    IEnumerable<AreaObject> BDNonDomesticGFAandExemptAreas,
                                                                    List<AreaObject> AllAreaObjects,
                                                                    IOrderedEnumerable<AreaObject> Greenerys)
        {
            List<CheckingReportRowData> SelteVelGreeneryCollection = new List<CheckingReportRowData>();
            var Para = new Parameters.Parameters();
            var GFADefinitions = Para.DomGFAvalues.Concat(Para.NonDomGFAvalues).Concat(Para.DomExemptAreavalues).Concat(Para.NonDomExemptAreavalues);

            var area = 0.0;
            // Running sum of the provided area of each item row; for example 50 + 20 + 30 + 10
            // gives a total of 110.
            var totalArea = 0.0;
            // Only Greenerys items whose PrimaryZone starts with the primary zone value count, and
            // a null zone yields false. Each item adds RoomArea times GreeneryPercent, so a 100 m²
            // area with GreeneryPercent 0.5 adds 50.
            area = Greenerys.Where(w => w.PrimaryZone?.StartsWith(Para.GreeneryPrimaryZoneValue) ?? false).Sum(s => s.RoomArea * s.GreeneryPercent);
            totalArea += area;
            var iGreener = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Primary_Greenery_Area);
            SelteVelGreeneryCollection.Add(new CheckingReportRowData(
                iGreener,
                0,
                area,
                0
            ));


            // Applies the same prefix test with the non-primary zone value, so the row an item
            // lands in depends only on how its PrimaryZone begins.
            area = Greenerys.Where(w => w.PrimaryZone?.StartsWith(Para.GreeneryNonPrimaryZoneValue) ?? false).Sum(s => s.RoomArea * s.GreeneryPercent);
            totalArea += area;
            var iGreener_other = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Area_For_Water_Feature_Green_Paver_And_Other_50_Percent_Accountable_Green_Areas_Calculations);
            SelteVelGreeneryCollection.Add(new CheckingReportRowData(
                iGreener_other,
                0,
                area,
                0
            ));
            #region Greenery Items

            // Green roof counts flagged areas times SelteVelQuantity, not GreeneryPercent, so the
            // whole area counts.
            area = AllAreaObjects.Where(w => w.GreeneryGreenRoof == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.SelteVelQuantity);
            totalArea += area;
            var iGreenerGreen_Roof = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Area_For_Green_Roof_Calculations);
            SelteVelGreeneryCollection.Add(new CheckingReportRowData(
                iGreenerGreen_Roof,
                0,
                area,
                0
            ));

            //---Ad-hoc items

            var iGreenerAdHoc = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Greenery_Ad_Hoc_Items_Under_Lease_Area);
            // Ad hoc greenery draws on all area objects rather than Greenerys alone, selects them
            // by the Greenery_Misc_Deduction flag and weights them by SelteVelQuantity.
            area = AllAreaObjects.Where(w => w.Greenery_Misc_Deduction == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.SelteVelQuantity);

            totalArea += area;
            SelteVelGreeneryCollection.Add(new CheckingReportRowData(
                iGreenerAdHoc,
                0,
                area,
                0
            ));
            var iGreenerTotal = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Total_Greenery_Area);
            // Inserting at 0 shifts the four item rows to positions 1 to 4. The total row sets the
            // lease total greenery requirement against totalArea.
            SelteVelGreeneryCollection.Insert(0, new CheckingReportRowData(
                iGreenerTotal,
                0,
                totalArea,
                0
            ));



            #endregion



            return SelteVelGreeneryCollection;

        }
        /// <summary>
        /// Returns two rows: total open space first, then ad hoc items; only the domestic columns
        /// carry values, and the non-domestic ones stay 0.
        /// </summary>
        public static List<CheckingReportRowData> SelteVelOpenSpaceData(
                                                                    IEnumerable<AreaObject> BDDomesticGFAandExemptAreas,
                                                                    IEnumerable<AreaObject> BDNonDomesticGFAandExemptAreas,
                                                                    List<AreaObject> AllAreaObjects)
        {
            List<CheckingReportRowData> SelteVelOpenSpaceCollection = new List<CheckingReportRowData>();
            var Para = new Parameters.Parameters();
            var GFADefinitions = Para.DomGFAvalues.Concat(Para.NonDomGFAvalues).Concat(Para.DomExemptAreavalues).Concat(Para.NonDomExemptAreavalues);

            var area = 0.0;
            // Each flagged area counts as RoomArea times SelteVelQuantity. With nothing flagged the
            // sum is 0, not an error.
            area = AllAreaObjects.Where(w => w.OpenSpaceClassification == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.SelteVelQuantity);

            var iOpenSpace = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Total_Open_Space_Area);
            SelteVelOpenSpaceCollection.Add(new CheckingReportRowData(
                iOpenSpace,
                0,
                area,
                0
            ));

            // The ad hoc row reads its own lease parameter and sums areas flagged
            // OpenSpace_Misc_Deduction, using the same quantity weighting as the first row.
            var iOpenSpaceOther = Service.Collector.ReadNumericalGlobalParameterValue(BDExportCommand.doc, Para.LND_Lease_Req_Ad_Hoc_Items_Under_Lease_Area);
            area = AllAreaObjects.Where(w => w.OpenSpace_Misc_Deduction == Para.RevitBoolParaYesValue).Sum(s => s.RoomArea * s.SelteVelQuantity);
            SelteVelOpenSpaceCollection.Add(new CheckingReportRowData(
                iOpenSpaceOther,
                0,
                area,
                0
            ));

            return SelteVelOpenSpaceCollection;

        }
    }
}
