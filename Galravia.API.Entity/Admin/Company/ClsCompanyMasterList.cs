/*
 * List view of a company master: type, category, control and master Guids, identifier, name,
 * description, flags, sequence and active flag.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Company
{
    public class ClsCompanyMasterList
    {
        public Guid masterTypeCode { get; set; }
        public Guid masterCategoryCode { get; set; }
        public Guid controlTypeCode { get; set; }
        public Guid companyMasterCode { get; set; }
        public string companyMasterIdentifier { get; set; }
        public string companyMasterName { get; set; }
        public string description { get; set; }
        public bool hasParent { get; set; }
        public bool isReferenceMaster { get; set; }
        public bool isCompulsory { get; set; }
        public bool viewOnRegisterPage { get; set; }
        public bool allowSearch { get; set; }
        public int sequence { get; set; }
        public bool active_Flag { get; set; }
        /// <summary>
        /// The linked masters come as lists of single-Guid wrappers, while ClsCompanyMaster carries
        /// the same links as strings.
        /// </summary>
        public List<ClsCompanyMandatoryMaster> mandatoryMaster { get; set; }
        public List<ClsCompanyNonMandatoryMaster> nonMandatoryMaster { get; set; }
    }
}
