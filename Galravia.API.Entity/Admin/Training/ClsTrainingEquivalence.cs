/*
 * Describes a module's equivalence: the equivalent module, an approach string, two date ranges,
 * the users it applies to, a mail flag, and four flags for the content kinds it covers.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingEquivalence
    {
        public long equivalentModuleID { get; set; }
        public string equivalentModuleCode { get; set; }
        public string equivalenceapproch { get; set; }
        /// <summary>
        /// All dates here are strings, so their format and parsing are left to whoever reads them.
        /// </summary>
        public string moduleApplicableFromDate { get; set; }
        public string moduleApplicableToDate { get; set; }
        public string applicableFromDate { get; set; }
        public string applicableToDate { get; set; }
        public string applicableOnUsers { get; set; }
        public bool isMailSendOn { get; set; }
        public bool equivalentToElearn { get; set; }
        public bool equivalentToAssessment { get; set; }
        public bool equivalentToLearningPath { get; set; }
        public bool equivalentToTrainingBatch { get; set; }
    }
}
