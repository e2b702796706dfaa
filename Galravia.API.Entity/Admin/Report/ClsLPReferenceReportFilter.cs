/*
 * Learning-path reference report filters: audience, user field code and value, document and
 * learning path IDs, reference-attached and reference-or-document choices, view and download
 * values, and an active flag.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLPReferenceReportFilter : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string DocumentIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string ReferenceAttached { get; set; }
        public string ReferenceOrDocument { get; set; }
        public string ViewAndDownload { get; set; }
        /// <summary>
        /// ViewAndDownloadCount is a string, not a number.
        /// </summary>
        public string ViewAndDownloadCount { get; set; }
        public string ActiveFlag { get; set; }
    }
}
