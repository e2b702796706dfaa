/*
 * Links one competency by code to its type and proficiency, each given as both a code and a name,
 * plus a module code.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessmentCompetency
    {
        public string competencyCode { get; set; }
        public string competencyName { get; set; }
        public string competencyTypeCode { get; set; }
        public string competencyType { get; set; }
        public string proficiencyCode { get; set; }
        public string proficiencyName { get; set; }
        public string moduleCode { get; set; }
    }
}
