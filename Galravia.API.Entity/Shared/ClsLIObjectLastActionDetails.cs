/*
 * A last-action snapshot of a learning object: score, status, linked object status and attempts,
 * feedback status, access time, dates, availability and extra details.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsLIObjectLastActionDetails
    {
        /// <summary>
        /// Every value here, scores and dates included, is a string.
        /// </summary>
        public string ObjectScore { get; set; }
        public string ObjectStatus { get; set; }
        public string LinkObjectStatus { get; set; }
        public string LinkObjectAttempts { get; set; }
        public string ObjectFeedbackStatus { get; set; }
        public string ObjectTotalAccessTime { get; set; }
        public string ObjectLastAccessedDate { get; set; }
        public string ObjectCompletionDate { get; set; }
        public string ObjectAvailibility { get; set; }
        public string ObjectExtraDetails { get; set; }
    }
}
