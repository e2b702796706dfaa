/*
 * Links a module code to a competency code and a proficiency code, all strings.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ModuleCompetency
    {
        public string ModuleCode { get; set; }
        public string CompetencyCode { get; set; }
        public string ProficiencyCode { get; set; }
    }
}
