/*
 * File-upload log filters: a module type and an upload date, both strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsFileUploadLogFilters : ClsCommonReportFilters
    {
        public string ModuleType { get; set; }
        public string UploadDate { get; set; }
    }
}
