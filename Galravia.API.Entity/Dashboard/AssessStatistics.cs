/*
 * Holds one domain's assessment figures: counts as ints, plus matching percentages and an average
 * score as doubles. The class computes nothing, so each percentage matches its count only if the
 * code that fills it keeps them in step.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class AssessStatistics
    {
        public long DomainID { get; set; }
        public string DomainName { get; set; }
        public int Attempted { get; set; }
        public int Assignments { get; set; }
        public int Failed { get; set; }
        public double FailedPercentage { get; set; }
        public int NotAttempted { get; set; }
        public double NotAttemptedPercentage { get; set; }
        public int Passed { get; set; }
        public double PassedPercentage { get; set; }
        public int ReAttempted { get; set; }
        public double ReAttemptPercentage { get; set; }
        public double AverageScore { get; set; }
    }
}
