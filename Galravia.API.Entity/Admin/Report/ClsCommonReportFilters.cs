/*
 * Base class that many report filter classes here inherit unchanged. It supplies the domain,
 * scheduler, frequency, search, master-data, audience rule, process, procedure and report-type
 * fields.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsCommonReportFilters
    {
        /// <summary>
        /// DomainID is a long and reads 0 when unset. Every other member is a string that reads
        /// null until it is assigned.
        /// </summary>
        public long DomainID { get; set; }
        public string SchedulerName { get; set; }
        public string SchedulerInfo { get; set; }
        public string ReportName { get; set; }
        public string Frequency { get; set; }
        public string OccursAt { get; set; }
        public string ReportFilters { get; set; }
        public string SearchCriteria { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string AudienceRuleIDs { get; set; }
        public string executeProcess { get; set; }
        public string procName { get; set; }
        public string ReportType { get; set; }
    }
}
