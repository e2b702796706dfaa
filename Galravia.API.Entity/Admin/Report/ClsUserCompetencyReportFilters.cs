/*
 * User competency report filters: competency type, competency and proficiency, all strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserCompetencyReportFilters : ClsCommonReportFilters
    {
        public string CompetencyType { get; set; }
        public string Competency { get; set; }
        public string Proficiency { get; set; }
    }
}
