/*
 * Holds one domain's training MDs as ints: total, completed and future. Nothing here enforces that
 * the parts add up to the total.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class OverallStatistics
    {
        public long DomainID { get; set; }
        public string DomainName { get; set; }
        public int TrainingMDs { get; set; }
        public int CompleteTrainingMDs { get; set; }
        public int FutureTrainingMDs { get; set; }
    }
}
