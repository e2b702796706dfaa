/*
 * Bundles everything shown for one agenda item into ten lists: batch detail, trainers, sessions,
 * pre and post assessments and e-learning, documents, participants and competencies. Each list is
 * null until assigned, so iterating an unset one throws.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Training
{
    public class ClsUserAgendaDetails
    {
        public List<ClsTrainingBatchDetail> TrainingBatchDetail { get; set; }
        public List<ClsTrainer> Trainer { get; set; }
        public List<ClsSession> Session { get; set; }
        public List<ClsPreAssess> PreAssess { get; set; }
        public List<ClsPostAssess> PostAssess { get; set; }
        public List<ClsPreElearn> PreElearn { get; set; }
        public List<ClsPostElearn> PostElearn { get; set; }
        public List<ClsDocument> Document { get; set; }
        public List<ClsParticipantsForAttendance> Participants { get; set; }
        public List<ClsTrainingCompetencyProficiency> Competency { get; set; }
    }
}
