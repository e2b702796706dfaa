/*
 * Describes an assessment-based learning path: its IDs, name, description, step count, type and
 * creation strategies, image, certificate and launch flags, expiry, keywords and a list of
 * assessments.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsAssessmentLearningPath
    {
        public long id { get; set; }
        public long domainID { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Stored on its own; nothing here keeps it equal to the number of assessments.
        /// </summary>
        public int noOfSteps { get; set; }
        public string learningPathType { get; set; }
        public string creationStrategy { get; set; }
        public string lpCreationStrategy { get; set; }
        public string imagePath { get; set; }
        public bool isCertificate { get; set; }
        public bool isDirectLaunch { get; set; }
        public string expiryDate { get; set; }
        public string isAssign { get; set; }
        public string keywords { get; set; }
        public List<ClsLearningPathAssessment> assessment { get; set; }
    }
}
