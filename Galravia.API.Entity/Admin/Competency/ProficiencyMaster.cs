/*
 * Holds one proficiency record for a domain, with an alias, description, active flag and user
 * name.
 */
using System;

namespace Galravia.API.Entity.Admin.Competency
{
    public class ProficiencyMaster
    {
        public long Ref_Domain_ID { get; set; }
        public string Proficiency_Name { get; set; }
        public string Alias_Name { get; set; }
        public string Proficiency_Description { get; set; }
        /// <summary>
        /// Nullable, so a null sequence stays distinct from 0.
        /// </summary>
        public long? Sequence { get; set; }
        public bool Is_Active { get; set; }
        public string User_Name { get; set; }
        public Guid Proficiency_Code { get; set; }
        public bool GetList { get; set; }
    }
}
