/*
 * Full signature definition with its versions for each language: owner and domain, identifier,
 * flags, language id, content, key codes, JSON template, display names and audit fields.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Communication
{
    public class SignaturesModel
    {
        public long refUserID { get; set; }
        public string signatureCode { get; set; }
        /// <summary>
        /// Nullable here, while refLanguageID below is a plain long.
        /// </summary>
        public long? refDomainID { get; set; }
        public string identifier { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public bool isDefault { get; set; }
        public bool isActive { get; set; }
        public bool isGlobal { get; set; }
        public long refLanguageID { get; set; }
        public string signature { get; set; }
        /// <summary>
        /// templateKeyCodes is one string, not a list.
        /// </summary>
        public string templateKeyCodes { get; set; }
        public bool isGlobalOld { get; set; }
        /// <summary>
        /// modifyFlag and isGlobalOld are separate bools from isGlobal, and this type does not
        /// relate them.
        /// </summary>
        public bool modifyFlag { get; set; }
        public string jsonTemplate { get; set; }
        public string languageName { get; set; }
        public string domainName { get; set; }
        public string createdBy { get; set; }
        public string createdDateTime { get; set; }
        public string modifiedBy { get; set; }
        public string modifiedDateTime { get; set; }
        public bool isDeleted { get; set; }
        /// <summary>
        /// Holds one SignatureDetails entry for each language, and stays null unless assigned.
        /// </summary>
        public List<SignatureDetails> languageDetails { get; set; }
    }
}
