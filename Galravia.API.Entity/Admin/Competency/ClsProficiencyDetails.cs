/*
 * Describes one proficiency level tied to a competency in a domain, with an alias, ordering, an
 * ideal flag, the mapping code between the two, and per-language entries.
 */
using Galravia.API.Entity.Admin.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Competency
{
    public class ClsProficiencyDetails
    {
        public long DomainID { get; set; }
        public string CompetencyCode { get; set; }
        public string ProficiencyCode { get; set; }
        public string ProficiencyName { get; set; }
        public string ProficiencyDescription { get; set; }
        public string AliasName { get; set; }
        /// <summary>
        /// An int, so it reads 0 whenever it is not assigned.
        /// </summary>
        public int Sequence { get; set; }
        public bool IsIdeal { get; set; }
        public bool IsActive { get; set; }
        public string CompetencyMappingCode { get; set; }
        public string CompetencyName { get; set; }
        public List<ClsObjectLanguageMapping> multilingual { get; set; }
    }
}
