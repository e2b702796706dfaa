/*
 * Flat course-status record with camelCase names that mixes three long ids with a string
 * course_ID. Only courseWidth, courseHeight and assessmentAttempts are numeric; score, courseTime,
 * totalAccessTime and every date field are strings, so no parsing or range check happens in this
 * type.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsUserGameStatusDetails
    {
        public long assignmentId { get; set; }
        public long courseId { get; set; }
        public long topicId { get; set; }
        public string type { get; set; }
        public string course_ID { get; set; }
        public string name { get; set; }
        public string courseLevel { get; set; }
        public string thumbnailURL { get; set; }
        public string courseTime { get; set; }
        /// <summary>
        /// Width and height default to 0 when unset.
        /// </summary>
        public int courseWidth { get; set; }
        public int courseHeight { get; set; }
        public string longDescription { get; set; }
        public string startFile { get; set; }
        public string orientations { get; set; }
        public string launchURL { get; set; }
        public string downloadURL { get; set; }
        public string score { get; set; }
        public string status { get; set; }
        public string assessmentStatus { get; set; }
        public int assessmentAttempts { get; set; }
        public string totalAccessTime { get; set; }
        public string lastAccessedDate { get; set; }
        public string completionDate { get; set; }
        public string endDate { get; set; }
        public string dueDateTime { get; set; }
        public string availibility { get; set; }
    }
}
