/*
 * Learning-path report filters. They cover audience, path, topic, training, category and language
 * IDs, user path status, several date criteria, user and manager feedback, rating, catalogue,
 * certificate and mandatory values, assigned-by, path IDs, report basis, coupon code, and bounds
 * for steps, overdue count and version number.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsLearningPathFilters : ClsCommonReportFilters
    {
        public string AudienceIDs { get; set; }
        public string LearningPathIDs { get; set; }
        public string Level { get; set; }
        public string TopicIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string CategoryIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string UserLPStatus { get; set; }
        public string CompletionDate { get; set; }
        public string LastAccessedDate { get; set; }
        public string AssignedDate { get; set; }
        public string DueDate { get; set; }
        public string ExpiryDate { get; set; }
        /// <summary>
        /// StepsFrom and StepsTo are strings, unlike the int bounds that follow them.
        /// </summary>
        public string StepsFrom { get; set; }
        public string StepsTo { get; set; }
        public string UserFeedback { get; set; }
        public string MangerFeedback { get; set; }
        /// <summary>
        /// The int bounds default to 0, so an unset OverdueCount or VersionNo bound cannot be told
        /// apart from an explicit 0.
        /// </summary>
        public int OverdueCountFrom { get; set; }
        public int OverdueCountTo { get; set; }
        public int VersionNoFrom { get; set; }
        public int VersionNoTo { get; set; }
        public string Rating { get; set; }
        public string Catalouge { get; set; }
        public string Certificate { get; set; }
        public string IsMandatory { get; set; }
        public string AssignedBy { get; set; }
        public string PathIDs { get; set; }
        public string ReportBasedOn { get; set; }
        public string CouponCode { get; set; }
    }
}
