/*
 * One competency link for a module: competency type, code and name, proficiency code and name, and
 * the module code.
 */
namespace Galravia.API.Entity.Admin.Shared
{
    public class ClsObjectCompetency
    {
        public string CompetencyType { get; set; }
        public string CompetencyCode { get; set; }
        public string CompetencyName { get; set; }
        public string ProficiencyCode { get; set; }
        public string ProficiencyName { get; set; }
        public string ModuleCode { get; set; }
    }
}
