/*
 * A competency with string code, name and type code, and its proficiencies as a list of
 * ClsProficiencies.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Competency
{
    public class ClsCompetencies
    {
        public string competencyCode { get; set; }
        public string competencyName { get; set; }
        public string competencyTypeCode { get; set; }
        public List<ClsProficiencies> proficiency { get; set; }
    }
}
