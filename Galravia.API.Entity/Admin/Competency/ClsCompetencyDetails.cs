/*
 * Holds one competency's details within a domain: its code, name, description and active flag, its
 * type as both a Guid code and a display string, and a list of per-language mappings.
 */
using Galravia.API.Entity.Admin.Shared;
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Competency
{
    public class ClsCompetencyDetails
    {
        public long DomainID { get; set; }
        public Guid CompetencyTypeCode { get; set; }
        public string CompetencyCode { get; set; }
        public string CompetencyName { get; set; }
        public string CompetencyDescription { get; set; }
        public bool IsActive { get; set; }
        public string CompetencyType { get; set; }
        public List<ClsObjectLanguageMapping> multilingual { get; set; }
    }
}
