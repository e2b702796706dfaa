/*
 * Trainer learning path filters: assignment and learning path IDs, assignment start date,
 * CerficationDate, trainer code and assigned-by, added to the shared fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsTrainerLearningPathFilters : ClsCommonReportFilters
    {
        public string AssignmentIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string AssignmentStartDate { get; set; }
        public string CerficationDate { get; set; }
        public string TrainerCode { get; set; }
        public string AssignedBy { get; set; }
    }
}
