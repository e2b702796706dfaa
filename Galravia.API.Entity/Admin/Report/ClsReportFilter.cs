/*
 * Definition of one report filter. It holds the filter's type, name, key and value, an API URL and
 * parameter, use-by value, instructions, placeholder, dependency and an int Sequence. It also
 * carries the server name, the report API URL, a stored procedure name and linked reports.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Report
{
    public class ClsReportFilter
    {
        public long FilterID { get; set; }
        public string FilterType { get; set; }
        public string FilterName { get; set; }
        public string FilterKey { get; set; }
        public string FilterValue { get; set; }
        public string FilterApiUrl { get; set; }
        public string FilterParameter { get; set; }
        public string FilterUseBy { get; set; }
        public string Instructions { get; set; }
        public string Placeholder { get; set; }
        public string Dependency { get; set; }
        public int Sequence { get; set; }
        public string ServerName { get; set; }
        public string ReportApiUrl { get; set; }
        public string StoredProcedure { get; set; }
        /// <summary>
        /// LinkReports has no initializer, so it is null until assigned.
        /// </summary>
        public List<ClsReportLinkReports> LinkReports { get; set; }
    }
}
