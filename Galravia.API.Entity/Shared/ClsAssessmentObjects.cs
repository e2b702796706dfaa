/*
 * One assessment hit in a global search result: assignment and version, assessment and topic IDs
 * and names, display details, and catalogue and enroll flags.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsAssessmentObjects
    {
        public long AssignmentID { get; set; }
        public int AssignmentVersionNo { get; set; }
        public long Ref_Assessment_ID { get; set; }
        public long Ref_Topic_ID { get; set; }
        public string Topic_Name { get; set; }
        public string Assessment_Name { get; set; }
        public string AssessmentSequence { get; set; }
        public string ThumbnailURL { get; set; }
        public string Description { get; set; }
        public bool IsCatalogue { get; set; }
        public bool IsEnroll { get; set; }
    }
}
