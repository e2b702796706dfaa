/*
 * Maps a column's display name to its system column name.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsReportHeader
    {
        public string ColumnName { get; set; }
        public string SystemColumnName { get; set; }
    }
}
