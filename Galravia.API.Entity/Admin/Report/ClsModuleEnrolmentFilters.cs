/*
 * Module enrolment report filters: audience, user field code and value, module type and IDs, topic
 * and training IDs, and a level, added to the shared fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsModuleEnrolmentFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string ModuleType { get; set; }
        public string ModuleIDs { get; set; }
        public string TopicIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string Level { get; set; }
    }
}
