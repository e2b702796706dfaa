/*
 * Holds a status definition with a name, definition and description text, and flags for default,
 * active and remark-mandatory.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningStatus
    {
        public long DomainID { get; set; }
        public long StatusID { get; set; }
        /// <summary>
        /// RemarkID is a string here, while ClsLearningRemark keys remarks with a long, so values
        /// need converting between the two.
        /// </summary>
        public string RemarkID { get; set; }
        public string StatusName { get; set; }
        public string StatusDefinition { get; set; }
        public string StatusDescription { get; set; }
        public bool IsRemarkMandatory { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
        public string Response { get; set; }
    }
}
