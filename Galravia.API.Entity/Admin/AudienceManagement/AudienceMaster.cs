/*
 * One audience definition in a domain with name, group, description, creator and updater strings
 * and an active flag; its code is a string here rather than a Guid.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class AudienceMaster
    {
        public long Ref_Domain_ID { get; set; }
        public string Search { get; set; }
        public string Audience_Name { get; set; }
        public string GroupID { get; set; }
        public string Audience_Description { get; set; }
        public string CREATED_BY { get; set; }
        public string Audience_Code { get; set; }
        public bool ACTIVE_FLAG { get; set; }
        public string UPDATED_BY { get; set; }
    }
}
