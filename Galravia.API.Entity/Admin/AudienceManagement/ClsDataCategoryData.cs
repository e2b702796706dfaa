/*
 * Names an action on one data category code within a domain, with a response string alongside.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class ClsDataCategoryData
    {
        public long ref_Domain_ID { get; set; }
        public string DataCategoryCode { get; set; }
        public string action { get; set; }
        public string response { get; set; }
    }
}
