/*
 * Standalone filter for LI object lookups, not derived from the shared base: domain ID, filter
 * values, search text and object code.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLIObjectFilters
    {
        public long DomainID { get; set; }
        public string FilterValues { get; set; }
        public string SearchText { get; set; }
        public string ObjectCode { get; set; }
    }
}
