/*
 * Detailed view of one company field, with control name, Guid codes, input rules, display and
 * search options, sequence, active flag and its linked mandatory and non-mandatory masters as
 * lists.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Company
{
    public class ClsCompanyFieldDetails
    {
        public string companyFieldName { get; set; }
        public string controlName { get; set; }
        public Guid masterTypeCode { get; set; }
        public Guid controlTypeCode { get; set; }
        public Guid masterCategoryCode { get; set; }
        public string companyFieldIdentifier { get; set; }
        /// <summary>
        /// A Guid here, not the string used in ClsCompanyField.
        /// </summary>
        public Guid companyFieldCode { get; set; }
        public string description { get; set; }
        public bool allow_Numeric { get; set; }
        public bool allow_Characters { get; set; }
        public bool allow_Negative_Numbers { get; set; }
        /// <summary>
        /// The allow_* flags and specialCharacters describe accepted characters, and this type does
        /// not apply them.
        /// </summary>
        public bool allow_Special_Characters { get; set; }
        public string specialCharacters { get; set; }
        /// <summary>
        /// minLength and maxLength are plain ints, and this type does not check their order.
        /// </summary>
        public int minLength { get; set; }
        public int maxLength { get; set; }
        public bool isCompulsory { get; set; }
        public bool isEncrypted { get; set; }
        public bool viewOnRegisterPage { get; set; }
        public bool isLoginBy { get; set; }
        public bool isDuplicateAllowed { get; set; }
        public bool isRange { get; set; }
        public bool isReference { get; set; }
        public bool allowSearch { get; set; }
        public string placeholder { get; set; }
        public string validationMessage { get; set; }
        public string iconClassName { get; set; }
        public int sequence { get; set; }
        public bool active_Flag { get; set; }
        /// <summary>
        /// Each item wraps one master Guid, and either list stays null unless it is assigned.
        /// </summary>
        public List<ClsCompanyMandatoryMaster> mandatoryMaster { get; set; }
        public List<ClsCompanyNonMandatoryMaster> nonMandatoryMaster { get; set; }
    }
}
