/*
 * Adds no members; it is the shared report filters under its own type.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsTrainerFilters : ClsCommonReportFilters
    {
    }
}
