/*
 * Adds no members to ClsCommonReportFilters, so it carries only the shared filters.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsUserRegistrationFilter : ClsCommonReportFilters
    {
    }
}
