/*
 * Flat row describing one question with its category, complexity, competency, proficiency, bank
 * and topic, each given as an id or code next to a display name.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsQuestionList
    {
        public long QuestionID { get; set; }
        public long CategoryID { get; set; }
        public string Category { get; set; }
        public long ComplexityID { get; set; }
        public string Complexity { get; set; }
        public string CompetencyCode { get; set; }
        public string CompetencyName { get; set; }
        public string ProficiencyCode { get; set; }
        public string ProficiencyName { get; set; }
        public string QuestionBankName { get; set; }
        public string TopicName { get; set; }
        public string Question { get; set; }
        public string QuestionType { get; set; }
        /// <summary>
        /// Questiontime and QuestionMarks are long here, while Question holds the same values as a
        /// nullable int and a string.
        /// </summary>
        public long Questiontime { get; set; }
        public long QuestionMarks { get; set; }
    }
}
