/*
 * Describes one competency type within a domain, with a colour string, an active flag and
 * per-language mappings. Unlike the competency details class, its type code is a string rather
 * than a Guid.
 */
using Galravia.API.Entity.Admin.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Competency
{
    public class ClsCompetencyTypeDetails
    {
        public long DomainID { get; set; }
        public string CompetencyTypeCode { get; set; }
        public string CompetencyType { get; set; }
        public string CompetencyTypeColor { get; set; }
        public string CompetencyTypeDescription { get; set; }
        public bool IsActive { get; set; }
        public List<ClsObjectLanguageMapping> multilingual { get; set; }
    }
}
