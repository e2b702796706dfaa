/*
 * Filters for an individual authoring report, adding audience, user field, report basis, course,
 * topic, category, status and created, modified and published dates to the shared report filters.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsAuthoringIndividualFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string ReportBasedOn { get; set; }
        /// <summary>
        /// Each IDs or Ids property is one string rather than a collection, and it stays null if
        /// the caller never sets it.
        /// </summary>
        public string RefCourseIDs { get; set; }
        public string RefCourseTypeId { get; set; }
        public string PublishCourseId { get; set; }
        public string TopicIds { get; set; }
        public string CategoryIds { get; set; }
        public string CreatedDate { get; set; }
        public string ModifiedDate { get; set; }
        public string PublishedDate { get; set; }
        public string CourseStatus { get; set; }
    }
}
