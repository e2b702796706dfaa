/*
 * User OJT hours filters: OJT start and end dates, held as strings.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserOJTHoursFilters : ClsCommonReportFilters
    {
        public string OJTStartDate { get; set; }
        public string OJTEndDate { get; set; }
    }
}
