/*
 * Per-domain control record for a service: Guid codes, domain and user ids, Start and Stop flags,
 * whitelist and blacklist switches, active flag and a Flag string.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class ServiceManager
    {
        public Guid ServiceManagerCode { get; set; }
        public Guid ServiceCode { get; set; }
        public long Ref_Domain_ID { get; set; }
        /// <summary>
        /// Start and Stop are independent bools, and nothing here stops both from being true.
        /// </summary>
        public bool Start { get; set; }
        public long Ref_User_Id { get; set; }
        public bool Stop { get; set; }
        public bool IsWhiteListActive { get; set; }
        public bool IsBlackListActive { get; set; }
        public bool IsActive { get; set; }
        public string Flag { get; set; }
    }
}
