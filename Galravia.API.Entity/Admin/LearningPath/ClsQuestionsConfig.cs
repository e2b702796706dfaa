namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsQuestionsConfig
    {
        public int selection { get; set; }
        public string condition { get; set; }
        public string leftCondition { get; set; }
    }
}
