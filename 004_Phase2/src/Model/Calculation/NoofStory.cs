namespace Phase2.Model.Calculation
{
    /// <summary>
    /// One row of the storey schedule (SummarizeTables.SummaryTableStorey_Flat_ScheduleV6_7): the
    /// number of storeys of a premises location.
    /// </summary>
    public class NoofStory
    {
        public string PremiseLocation { get; set; }
        public double StoryNo { get; set; }
    }
}
