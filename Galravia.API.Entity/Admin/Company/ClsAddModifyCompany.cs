/*
 * Company payload with domain, code, id, name, two id-list strings, an active flag and the
 * company's field values.
 */
namespace Galravia.API.Entity.Admin.Company
{
    public class ClsAddModifyCompany
    {
        public long ref_Domain_ID { get; set; }
        public string companyCode { get; set; }
        public string companyID { get; set; }
        public string companyName { get; set; }
        public string companyMasterDataIDs { get; set; }
        public string authorityIDs { get; set; }
        public bool companyActive { get; set; }
        /// <summary>
        /// Each CompanyFieldMapping gives one field's start and end value and its encryption flag.
        /// </summary>
        public List<CompanyFieldMapping> companyFieldMapping { get; set; }
    }
}
