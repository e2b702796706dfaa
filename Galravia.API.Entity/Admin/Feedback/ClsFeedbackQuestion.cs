/*
 * Describes one feedback question and the IDs linking it to a domain, category, feedback, rating
 * and question type, with its text, order, scoring flags and per-language entries.
 */
using Galravia.API.Entity.Admin.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Feedback
{
    public class ClsFeedbackQuestion
    {
        /// <summary>
        /// Nullable, unlike the other IDs, so a missing question ID reads as null rather than 0.
        /// </summary>
        public long? questionID { get; set; }
        public long domainID { get; set; }
        public long categoryID { get; set; }
        public long feedbackID { get; set; }
        public long ratingID { get; set; }
        public long questionTypeID { get; set; }
        public string question { get; set; }
        public string description { get; set; }
        public int categorySequence { get; set; }
        public bool isMandatory { get; set; }
        public bool isNegativeRatingScale { get; set; }
        public bool isScoreCalculate { get; set; }
        public string feedbackName { get; set; }
        public string categoryName { get; set; }
        public bool isActive { get; set; }
        public string response { get; set; }
        public List<ClsObjectLanguageMapping> multilingual { get; set; }
    }
}
