/*
 * Flat course row with domain, topic, category and course identifiers next to display fields such
 * as names, paths, dates and status.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class ClsSearch
    {
        public long Ref_Domain_ID { get; set; }
        public string UserDomainAccessIDs { get; set; }
        public long TopicID { get; set; }
        public long CourseCatId { get; set; }
        /// <summary>
        /// CourseID is text while Ref_Course_ID is numeric, and the class keeps no link between the
        /// two.
        /// </summary>
        public string CourseID { get; set; }
        public string CourseName { get; set; }
        public long Ref_Course_ID { get; set; }
        public string TopicName { get; set; }
        public string CategoryName { get; set; }
        public string Coursetype { get; set; }
        public string CoursePath { get; set; }
        public string CourseStart_File { get; set; }
        public int CourseTime { get; set; }
        /// <summary>
        /// Dates and flags such as IsGlobal and Active_Status are strings, so their format is set
        /// by whoever fills this object.
        /// </summary>
        public string CourseStart_Date { get; set; }
        public string CourseEnd_Date { get; set; }
        public string CourseKeyword { get; set; }
        public string IsGlobal { get; set; }
        public string Active_Status { get; set; }
        public string LevelName { get; set; }
        public string Language { get; set; }
    }
}
