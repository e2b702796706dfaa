/*
 * Bundles a list of competencies with a list of competency types in one object.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Competency
{
    public class ClsCompetencyAndType
    {
        public List<ClsCompetencies> competency { get; set; }
        public List<ClsCompetencyType> competencyType { get; set; }
    }
}
