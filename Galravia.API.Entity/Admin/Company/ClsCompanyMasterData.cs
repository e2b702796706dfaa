/*
 * One data value under a company master: domain, master Guid, string data code and name,
 * description, parent code, reference master id, master name and active flag.
 */
using System;

namespace Galravia.API.Entity.Admin.Company
{
    public class ClsCompanyMasterData
    {
        public long ref_Domain_ID { get; set; }
        public Guid companyMasterCode { get; set; }
        public string companyMasterDataCode { get; set; }
        public string companyMasterDataName { get; set; }
        public string description { get; set; }
        /// <summary>
        /// The parent code is a string, while companyMasterCode is a Guid.
        /// </summary>
        public string parentCompanyMasterCode { get; set; }
        public long ref_ReferenceMaster_ID { get; set; }
        public string companyMasterName { get; set; }
        public bool active_Flag { get; set; }
    }
}
