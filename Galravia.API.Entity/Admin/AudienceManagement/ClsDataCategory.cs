/*
 * One data category in a domain with a string code, identifier, name, description, equivalent and
 * threshold counts and an active flag; both counts default to 0.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class ClsDataCategory
    {
        public long Ref_Domain_ID { get; set; }
        public string DataCategoryCode { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int EquivalentCount { get; set; }
        public int ThresholdCount { get; set; }
        public bool IsActive { get; set; }
    }
}
