/*
 * Adds learning assignment IDs and a start date string to the common report filters it inherits.
 */
using Galravia.API.Entity.Admin.Report;

namespace Galravia.API.Entity.Report
{
    public class ClsLearningAssignmentBatchReportFilters : ClsCommonReportFilters
    {
        public string LearningAssignmentIDs { get; set; }
        public string AssignmentStartDate { get; set; }
    }
}
