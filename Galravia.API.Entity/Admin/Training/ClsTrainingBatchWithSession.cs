/*
 * Summarises a training batch for reporting. It holds descriptive batch and organiser fields,
 * capacity, trainee counts split by response and attendance, and feedback counts. Five lists carry
 * the feedback, manager rating, attendance, assessment and session rows.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchWithSession
    {
        public long TrainingBatchID { get; set; }
        public string BatchID { get; set; }
        public string BatchName { get; set; }
        public string TrainingName { get; set; }
        public string CategoryName { get; set; }
        public string TrainingType { get; set; }
        public string Agenda { get; set; }
        public string OrganiserName { get; set; }
        public string OrganiserEmail { get; set; }
        public string OrganiserPhone { get; set; }
        /// <summary>
        /// ManDays is decimal, so fractional values such as 2.5 are held exactly.
        /// </summary>
        public decimal ManDays { get; set; }
        public int Capacity { get; set; }
        public int NoOfSession { get; set; }
        /// <summary>
        /// The counts are independent integers: nothing here keeps accepted plus rejected plus
        /// no-response equal to NoOfTrainee.
        /// </summary>
        public int NoOfTrainee { get; set; }
        public int NoOfTraineeAccepted { get; set; }
        public int NoOfTraineeRejected { get; set; }
        public int NoOfTraineeNoResponse { get; set; }
        public int NoOfTraineePresent { get; set; }
        public int NoOfTraineeAbsent { get; set; }
        public int NoOfTraineeWalkIn { get; set; }
        public int UserFeedbackSubmitted { get; set; }
        public int ManagerFeedbackSubmitted { get; set; }
        /// <summary>
        /// These lists are null until assigned, so check them before iterating.
        /// </summary>
        public List<ClsTrainingBatchFeedbackStatus> feedback { get; set; }
        public List<ClsTrainingBatchManagerRating> managerRating { get; set; }
        public List<ClsTrainingBatchAttendanceStatus> attendance { get; set; }
        public List<ClsTrainingBatchAssessmentStatus> assessment { get; set; }
        public List<ClsTrainingBatchSessionList> sessions { get; set; }
    }
}
