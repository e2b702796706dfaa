/*
 * Pairs a feedback id with ManagerFeedBackPeriod, a bare int with no unit attached.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsManagerFeedBackOnAssessment
    {
        public long ManagerFeedBackID { get; set; }
        public int ManagerFeedBackPeriod { get; set; }
    }
}
