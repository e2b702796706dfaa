/*
 * Defines a company master for a domain: type, category and control Guids, string code,
 * identifier, name, description, flags, sequence, linked masters and active flag.
 */
namespace Galravia.API.Entity.Admin.Company
{
    public class ClsCompanyMaster
    {
        public long ref_Domain_ID { get; set; }
        public Guid masterTypeCode { get; set; }
        public Guid masterCategoryCode { get; set; }
        public Guid controlTypeCode { get; set; }
        public string companyMasterCode { get; set; }
        public string companyMasterIdentifier { get; set; }
        public string companyMasterName { get; set; }
        public string description { get; set; }
        public bool isReferenceMaster { get; set; }
        public bool isCompulsory { get; set; }
        public bool viewOnRegisterPage { get; set; }
        public bool allowSearch { get; set; }
        public bool hasParent { get; set; }
        public int sequence { get; set; }
        /// <summary>
        /// The linked masters are single strings here, while ClsCompanyMasterList holds them as
        /// Guid lists.
        /// </summary>
        public string mandatoryCompanyMaster { get; set; }
        public string nonMandatoryCompanyMaster { get; set; }
        /// <summary>
        /// A free string with no fixed set of values in this type.
        /// </summary>
        public string companyMasterOrField { get; set; }
        public bool active_Flag { get; set; }
    }
}
