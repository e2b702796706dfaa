/*
 * Describes one milestone within a stage: name, description, actor and audience, remark and date
 * requirement flags, active flag and response.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningMilestone
    {
        public long DomainID { get; set; }
        public long MilestoneID { get; set; }
        public long StageID { get; set; }
        public string MilestoneName { get; set; }
        public string Description { get; set; }
        public string ActionBy { get; set; }
        public string VisibleTo { get; set; }
        public bool IsRemark { get; set; }
        /// <summary>
        /// Sits beside IsRemark; nothing here stops it being true while IsRemark is false.
        /// </summary>
        public bool IsRemarkMandatory { get; set; }
        public bool IsDateMandatory { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
