/*
 * Report inputs: a long domain key plus strings for learning path, search field, search text, flag
 * and master data.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsReportParams
    {
        public long Ref_Domain_ID { get; set; }
        public string Ref_LP_ID { get; set; }
        public string SearchBy { get; set; }
        public string SearchParam { get; set; }
        public string Flag { get; set; }
        public string MasterData { get; set; }
    }
}
