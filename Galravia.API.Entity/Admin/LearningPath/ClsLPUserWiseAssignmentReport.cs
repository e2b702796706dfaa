/*
 * One report row counting users per group for a learning path.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLPUserWiseAssignmentReport
    {
        public long Ref_LP_ID { get; set; }
        public string LearningPath_Name { get; set; }
        public long Distributor { get; set; }
        public long Employee { get; set; }
        public long Investor { get; set; }
        public long NA { get; set; }
        /// <summary>
        /// Stored, not computed; nothing here keeps it equal to Distributor + Employee + Investor +
        /// NA.
        /// </summary>
        public long Total { get; set; }
    }
}
