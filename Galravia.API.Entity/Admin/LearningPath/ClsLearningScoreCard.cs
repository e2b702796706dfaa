/*
 * Describes a score card tied to a stage and a scoring model by long keys, with display, passing
 * and remark settings.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningScoreCard
    {
        public long DomainID { get; set; }
        public long ScoreCardID { get; set; }
        public long StageID { get; set; }
        public long ScoringModelID { get; set; }
        public string ScoreCardName { get; set; }
        public string Description { get; set; }
        public string ActionBy { get; set; }
        public string VisibleTo { get; set; }
        public bool ShowInPersent { get; set; }
        public int ScoreOutOff { get; set; }
        /// <summary>
        /// PassingScore and ScoreOutOff are independent ints; nothing here keeps PassingScore at or
        /// below ScoreOutOff.
        /// </summary>
        public int PassingScore { get; set; }
        public bool IsRemark { get; set; }
        public bool IsRemarkMandatory { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
