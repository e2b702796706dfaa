/*
 * Identifies one audit log query by domain, object ID and action.
 */
namespace Galravia.API.Entity.Admin.AuditLog
{
    public class ClsAuditLog
    {
        public long DomainId { get; set; }
        public string ObjectId { get; set; }
        public string Action { get; set; }
    }
}
