/*
 * Carries a points value as a string for one assignment module in a domain.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class PointsAdd
    {
        public long Ref_Domain_ID { get; set; }
        public Guid AssignmentModule_Code { get; set; }
        public string Value { get; set; }
    }
}
