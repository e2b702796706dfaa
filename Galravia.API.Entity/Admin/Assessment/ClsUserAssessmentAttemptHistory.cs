/*
 * One attempt in a user's history with its number, lock flag, score, status and review details,
 * plus the questions in it. Score and reviewDate are strings, so no numeric or date type is
 * enforced.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsUserAssessmentAttemptHistory
    {
        public long attemptId { get; set; }
        public string name { get; set; }
        public bool attemptLock { get; set; }
        public int attempt { get; set; }
        public string score { get; set; }
        public string status { get; set; }
        public string reviewStatus { get; set; }
        public string reviewDate { get; set; }
        public List<ClsUserAssessmentQuestions> questions { get; set; }
    }
}
