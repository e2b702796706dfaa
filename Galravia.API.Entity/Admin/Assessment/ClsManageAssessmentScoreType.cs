/*
 * Request for a bulk action on score types in a domain, with the IDs packed into one string.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsManageAssessmentScoreType
    {
        public long Ref_Domain_ID { get; set; }
        public string ScoreTypeIDs { get; set; }
        public string Action { get; set; }
    }
}
