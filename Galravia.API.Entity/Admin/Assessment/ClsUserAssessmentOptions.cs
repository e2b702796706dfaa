/*
 * One option shown to a user, linked to its question by questionId, with a left-side flag, image,
 * answer flag, an assessmentAnswer string and a list of right option ids.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsUserAssessmentOptions
    {
        public long id { get; set; }
        public long questionId { get; set; }
        public string name { get; set; }
        public bool isLeft { get; set; }
        public string imgUrl { get; set; }
        public bool isAnswer { get; set; }
        public string assessmentAnswer { get; set; }
        public List<ClsUserAssessmentAnswer> answerList { get; set; }
    }
}
