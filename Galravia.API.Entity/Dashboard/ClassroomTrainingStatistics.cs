/*
 * Holds one domain's classroom-training figures: batch counts by stage with their percentages,
 * attendance, counts of internal, external and virtual trainings, and participants.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClassroomTrainingStatistics
    {
        public long DomainID { get; set; }
        public string DomainName { get; set; }
        public int AllBatches { get; set; }
        /// <summary>
        /// This is a string, not a number, so the value arrives preformatted and cannot be summed
        /// or compared numerically without parsing.
        /// </summary>
        public string AdhocVSPlanned { get; set; }
        public double Attendance { get; set; }
        public double CompleteBatchPercentage { get; set; }
        public int CompletedBatch { get; set; }
        public double OnGoingBatchePercentage { get; set; }
        public int OnGoingBatches { get; set; }
        public int PlannedBatches { get; set; }
        public double PlannedBatchPercentage { get; set; }
        public double UpComingBatchePercentage { get; set; }
        public int UpComingBatches { get; set; }
        public int InternalTrainings { get; set; }
        public int ExternalTrainings { get; set; }
        public int VirtualTrainings { get; set; }
        public int Participants { get; set; }
    }
}
