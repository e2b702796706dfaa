/*
 * Filter set for learning batches in a domain, by search term, master data, assignment, trainer,
 * object and several date fields. Every member except DomainID is a string, so multiple IDs and
 * date ranges are passed as text.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsLearningBatchFilter
    {
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string LearningAssignmentIDs { get; set; }
        public string LearningTrainerIDs { get; set; }
        public string ObjectID { get; set; }
        public string ObjectType { get; set; }
        public string OJTDate { get; set; }
        public string AssignmentDate { get; set; }
        public string TrainingDate { get; set; }
        public string CertificationDate { get; set; }
        public string ReCertificationDate { get; set; }
        public string BatchHandoverDate { get; set; }
        public string AssignedBy { get; set; }
    }
}
