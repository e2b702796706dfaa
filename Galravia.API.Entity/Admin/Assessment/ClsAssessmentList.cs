/*
 * Holds one row of an assessment listing: its id, name, topic, scoring, timing, attempts, flags
 * and audit fields.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessmentList
    {
        public long assessmentID { get; set; }
        public string name { get; set; }
        public string topicName { get; set; }
        public string scoreDisplayType { get; set; }
        public string linkCourse { get; set; }
        public string description { get; set; }
        public int noOfQuestions { get; set; }
        public int masteryScore { get; set; }
        public string startDateTime { get; set; }
        public string endDateTime { get; set; }
        public int duration { get; set; }
        /// <summary>
        /// The sequence is a string, so sorting by it is textual and "10" sorts before "9".
        /// </summary>
        public string sequence { get; set; }
        public int noOfAttempt { get; set; }
        public bool isCategorize { get; set; }
        public bool isActive { get; set; }
        public long ref_Topic_ID { get; set; }
        public string AuthorName { get; set; }
        public string UpdatedBy { get; set; }
        /// <summary>
        /// The updated date and time are separate strings, while the created side has only
        /// CreatedTime and CreatedBy.
        /// </summary>
        public string UpdatedDate { get; set; }
        public string UpdatedTime { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedTime { get; set; }
    }
}
