/*
 * Data-file import log filters: file name, import date and import status, all strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsDataFileImportLogFilters : ClsCommonReportFilters
    {
        public string FileName { get; set; }
        public string ImportDate { get; set; }
        public string ImportStatus { get; set; }
    }
}
