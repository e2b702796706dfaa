/*
 * One rule condition as submitted, with name, description, a Flag string, a string code, the
 * domain and a creator string.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class Rule_Conditions
    {
        public string Rule_Condition_Name { get; set; }
        public string Rule_Condition_Desc { get; set; }
        public string Flag { get; set; }
        public string Rule_Condition_Code { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string Created_By { get; set; }
    }
}
