/*
 * Describes one competency with its type, colour, name and list of proficiencies. The self and
 * manager proficiency codes are nullable. The expected code is a plain Guid and defaults to
 * Guid.Empty, so code that checks it must test against Guid.Empty, not null.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Competency
{
    public class ClsUserCompetency
    {
        public Guid Competency_Code { get; set; }
        public Guid Type_Code { get; set; }
        public string Color { get; set; }
        public string Name { get; set; }
        public Guid? Self_Proficiency_Code { get; set; }
        public Guid? Manager_Proficiency_Code { get; set; }
        public Guid Expected_Proficiency_Code { get; set; }
        public string Manager_Feedback { get; set; }
        public long IsBreak { get; set; }
        public string IsAgreed { get; set; }
        public bool Is_Rejected { get; set; }
        public int TotalObjects { get; set; }
        public List<ClsUserProficiency> Proficiencies { get; set; }
    }
}
