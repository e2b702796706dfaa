/*
 * Links one competency to one proficiency within a domain by their Guid codes, with names, a
 * description, ideal and active flags, and a user name.
 */
using System;

namespace Galravia.API.Entity.Admin.Competency
{
    public class CompetencyProficiencyMapping
    {
        public long Ref_Domain_ID { get; set; }
        public Guid CP_Mapping_Code { get; set; }
        public string Competency_Name { get; set; }
        public string Proficiency_Name { get; set; }
        public string Proficiency_Description { get; set; }
        public bool Is_Ideal { get; set; }
        public bool Is_Active { get; set; }
        public Guid Competency_Code { get; set; }
        public Guid Proficiency_Code { get; set; }
        public string User_Name { get; set; }
        /// <summary>
        /// Holds several mapping codes in one string, separate from the single Guid
        /// CP_Mapping_Code.
        /// </summary>
        public string CP_Mapping_Codes { get; set; }
    }
}
