/*
 * Holds one remark record for a domain: numeric domain and remark keys, a string RatingID, text
 * fields, an active flag and a Response string.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningRemark
    {
        public long DomainID { get; set; }
        public long RemarkID { get; set; }
        public string RatingID { get; set; }
        public string RemarkName { get; set; }
        public string RemarkType { get; set; }
        public string RemarkDescription { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
