/*
 * Bundles one assessment's id, name, description and certificate flag with a single config and its
 * ClsAssessmentQuestions list.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Assessment
{
    public class ClsAssessmentDetails
    {
        public long id { get; set; }
        public string name { get; set; }
        public bool IsCertificate { get; set; }
        public string description { get; set; }
        public ClsAssessmentConfig config { get; set; }
        public List<ClsAssessmentQuestions> questions { get; set; }
    }
}
