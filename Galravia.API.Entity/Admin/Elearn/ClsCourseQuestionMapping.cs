/*
 * Pairs a question ID with a time value kept as text and an interactive flag.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class ClsCourseQuestionMapping
    {
        public long QuestionID { get; set; }
        public string TimeSpent { get; set; }
        public bool Interactive { get; set; }
    }
}
