/*
 * Language-specific texts for an assessment, keyed by a string LanguageID: name, long description,
 * image, pass and fail feedback and report text, plus a long childLPID.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class Multilingual
    {
        public string LanguageID { get; set; }
        public string Assessment_Name { get; set; }
        public string LongDescription { get; set; }
        public string Image { get; set; }
        public string PassFeedback { get; set; }
        public string FailFeedback { get; set; }
        public string ShowReportText { get; set; }
        public long childLPID { get; set; }
    }
}
