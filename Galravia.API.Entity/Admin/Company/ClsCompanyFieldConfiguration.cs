/*
 * Flat configuration row for a company master or field: Guid code, optional parent code, kind
 * string, identifier, combined name, control, input rules, display text, range, search and
 * sequence.
 */
using System;

namespace Galravia.API.Entity.Admin.Company
{
    public class ClsCompanyFieldConfiguration
    {
        public Guid CompanyMasterFieldCode { get; set; }
        /// <summary>
        /// A string while CompanyMasterFieldCode is a Guid.
        /// </summary>
        public string ParentCompanyFieldCode { get; set; }
        /// <summary>
        /// A string, so this type does not restrict the kind of row to fixed values.
        /// </summary>
        public string CompanyMasterOrField { get; set; }
        public string CompanyFieldIdentifier { get; set; }
        public string CompanyMasterAndFieldName { get; set; }
        public string Description { get; set; }
        public string ControlName { get; set; }
        public bool IsCompulsory { get; set; }
        public bool IsEncrypted { get; set; }
        public bool IsDuplicateAllowed { get; set; }
        public bool Allow_Characters { get; set; }
        public bool Allow_Negative_Numbers { get; set; }
        public bool Allow_Numeric { get; set; }
        public bool Allow_Special_Characters { get; set; }
        public string SpecialCharacters { get; set; }
        public string IconClassName { get; set; }
        public string Placeholder { get; set; }
        public string ValidationMessage { get; set; }
        public bool IsRange { get; set; }
        public bool AllowSearch { get; set; }
        /// <summary>
        /// MinLength, MaxLength and Sequence are plain ints, and nothing here checks their order.
        /// </summary>
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public int Sequence { get; set; }
    }
}
