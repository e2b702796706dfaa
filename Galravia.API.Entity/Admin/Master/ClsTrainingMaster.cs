/*
 * Describes a training to save: keys for domain, training, category, topic and level, hours,
 * catalogue and batch flags, competency IDs as one string, and lists of module competencies,
 * prerequisites and mappings.
 */
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.AssignmentManagement;

namespace Galravia.API.Entity.Admin.Master
{
    public class ClsTrainingMaster
    {
        public long domainID { get; set; }
        public long trainingID { get; set; }
        public long categoryID { get; set; }
        public long topicID { get; set; }
        public long levelID { get; set; }
        public string name { get; set; }
        public string image { get; set; }
        public string description { get; set; }
        public decimal learningHours { get; set; }
        public decimal creditHours { get; set; }
        /// <summary>
        /// hoursValidate is decimal here, unlike the bool of the same name in ClsTrainingList.
        /// </summary>
        public decimal hoursValidate { get; set; }
        /// <summary>
        /// competencyIDs packs IDs in one string beside the ModuleCompetency list; nothing here
        /// keeps them in step.
        /// </summary>
        public string competencyIDs { get; set; }
        public bool isActive { get; set; }
        public bool isCatalogue { get; set; }
        public bool applicableForLNA { get; set; }
        public bool allBatchAvailable { get; set; }
        public string trainingUseBy { get; set; }
        public string categoryName { get; set; }
        public string trainingStatus { get; set; }
        public string competencyType { get; set; }
        public string response { get; set; }
        public List<ModuleCompetency> ModuleCompetency { get; set; }
        public List<Prerequisite> Prerequisites { get; set; }
        public List<ParametersMapping> parametersMapping { get; set; }
        public List<TemplateMapping> templateMapping { get; set; }
    }
}
