/*
 * Holds one domain's user counts by state. AppVsWeb and UserAccessRatio are strings, so they
 * arrive already formatted rather than as numbers.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class UsabilityStatistics
    {
        public long DomainID { get; set; }
        public string DomainName { get; set; }
        public int ActiveAdminUser { get; set; }
        public int ActiveUser { get; set; }
        public string AppVsWeb { get; set; }
        public int InactiveUser { get; set; }
        public int TotalUser { get; set; }
        public string UserAccessRatio { get; set; }
    }
}
