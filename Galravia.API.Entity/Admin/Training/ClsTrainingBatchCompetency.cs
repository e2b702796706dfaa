/*
 * Same fields as ClsObjectCompetency in camelCase and without ModuleCode: competency and
 * proficiency codes and names for a training batch.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchCompetency
    {
        public string competencyType { get; set; }
        public string competencyCode { get; set; }
        public string competencyName { get; set; }
        public string proficiencyCode { get; set; }
        public string proficiencyName { get; set; }
    }
}
