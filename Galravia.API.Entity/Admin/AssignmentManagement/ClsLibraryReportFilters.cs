/*
 * Filters for a library document report, adding user, audience, topic, language, document, format,
 * type, status, keyword and date filters to the base filters. Version numbers, download views and
 * rating counts are From/To int pairs that default to 0, while each date range is a single string.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    /// <summary>
    /// Inherits every member of ClsCommonReportFilters, so those are filled alongside the ones
    /// declared here.
    /// </summary>
    public class ClsLibraryReportFilters : Galravia.API.Entity.Admin.Report.ClsCommonReportFilters
    {
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string AudienceIDs { get; set; }
        public string TopicIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string DocumentIDs { get; set; }
        public string DocumentName { get; set; }
        public string Level { get; set; }
        public string AssignmentType { get; set; }
        public string DocumentFormat { get; set; }
        public string DocumentType { get; set; }
        public string DocumentStatus { get; set; }
        public string Keywords { get; set; }
        public string VersionDateRange { get; set; }
        public string CreatedDateRange { get; set; }
        public int VersionNoFrom { get; set; }
        public int VersionNoTo { get; set; }
        public int ViewOfDownloadFrom { get; set; }
        public int ViewOfDownloadTo { get; set; }
        public int RatingCountRangeFrom { get; set; }
        public int RatingCountRangeTo { get; set; }
        public string AssignedBy { get; set; }
    }
}
