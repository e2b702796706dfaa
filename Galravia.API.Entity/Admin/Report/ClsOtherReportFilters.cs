/*
 * Adds no members; it only gives the shared report filters a distinct type.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsOtherReportFilters : ClsCommonReportFilters
    {
    }
}
