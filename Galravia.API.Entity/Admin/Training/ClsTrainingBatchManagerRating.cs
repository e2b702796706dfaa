/*
 * A manager's rating for one user in one feedback cycle, as a decimal.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchManagerRating
    {
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string FeedbackCycle { get; set; }
        public decimal Rating { get; set; }
    }
}
