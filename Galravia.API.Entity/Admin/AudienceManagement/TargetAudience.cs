/*
 * Defines audience membership through included and excluded masters, filters and audiences, each
 * packed into a string; the acting user is a long for updates and a string for creation.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class TargetAudience
    {
        public string Flag { get; set; }
        public long Ref_Domain_ID { get; set; }
        public Guid AudienceMaster_Code { get; set; }
        public string StrMasters { get; set; }
        public string StrFilters { get; set; }
        public string StrFiltersExc { get; set; }
        public string StrMastersExc { get; set; }
        public string StrAudienceExc { get; set; }
        public long UpdatedBy { get; set; }
        public string CreatedBy { get; set; }
    }
}
