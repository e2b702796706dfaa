/*
 * Stage statistics filters naming a column master and a row master.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsStageStatisticsReportFilters : ClsCommonReportFilters
    {
        public string ColumnMasterName { get; set; }
        public string RowMasterName { get; set; }
    }
}
