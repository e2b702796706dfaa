namespace Galravia.API.Entity.Admin.LearningPath
{
    public class StepDetail
    {
        public long trainigSessionID { get; set; }
        public int objectID { get; set; }
        public bool isAssessment { get; set; }
        public bool isQuiz { get; set; }
        public bool isChapter { get; set; }
        public long topicID { get; set; }
        public string assessCategory { get; set; }
        public int stepNo { get; set; }
        public string step { get; set; }
        public string condition { get; set; }
        public bool isPrint { get; set; }
    }
}
