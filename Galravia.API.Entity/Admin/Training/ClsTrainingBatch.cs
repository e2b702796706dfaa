/*
 * Full definition of one training batch: linked IDs, names and descriptive text, organiser
 * contact, flags, the acceptance, self-nomination, send-nomination and closure windows, cost and
 * capacity, assessment and feedback settings, recording options, and seven child lists for manager
 * feedback, documents, equivalence, competency, parameters and session timing. Nothing here checks
 * that windows are ordered or that capacities are positive; the class only holds values.
 */
using Galravia.API.Entity.Admin.Shared;
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatch
    {
        public long trainingBatchID { get; set; }
        /// <summary>
        /// A long here, while ClsBatchList and ClsTrainingBatchFilter carry TrainingType as a
        /// string.
        /// </summary>
        public long trainingType { get; set; }
        public long training_ID { get; set; }
        public long prev_Training_ID { get; set; }
        public long category_ID { get; set; }
        public long template_ID { get; set; }
        public long certificate_ID { get; set; }
        public long tainerFF_ID { get; set; }
        public long taineeFF_ID { get; set; }
        public long tBFF_ID { get; set; }
        public long topic_ID { get; set; }
        public long class_ID { get; set; }
        public string batchID { get; set; }
        public string batchName { get; set; }
        public string batcStatus { get; set; }
        public string objective { get; set; }
        public string agenda { get; set; }
        public string pre_requisistes { get; set; }
        public string travel { get; set; }
        public string hotel { get; set; }
        public string other { get; set; }
        public string orgName { get; set; }
        public string orgEmail { get; set; }
        public string orgPhone { get; set; }
        public string trainingEquipment { get; set; }
        public long level_ID { get; set; }
        public long language_ID { get; set; }
        public bool isTrainingMandatory { get; set; }
        public bool showTrainer { get; set; }
        public bool showBreakTime { get; set; }
        public bool isCertificate { get; set; }
        /// <summary>
        /// Each window is split into separate Date and Time members, both full DateTime values, and
        /// a DateTime left unset is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime trainingAcceptStartDate { get; set; }
        public DateTime trainingAcceptStartTime { get; set; }
        public DateTime trainingAcceptEndDate { get; set; }
        public DateTime trainingAcceptEndTime { get; set; }
        /// <summary>
        /// selfNomination and sendNomination are flags beside their windows; the window members
        /// still hold a DateTime whether or not the flag is set.
        /// </summary>
        public bool selfNomination { get; set; }
        public DateTime selfNominationStartDate { get; set; }
        public DateTime selfNominationStartTime { get; set; }
        public DateTime selfNominationEndDate { get; set; }
        public DateTime selfNominationEndTime { get; set; }
        public bool sendNomination { get; set; }
        public DateTime sendNominationStartDate { get; set; }
        public DateTime sendNominationStartTime { get; set; }
        public DateTime sendNominationEndDate { get; set; }
        public DateTime sendNominationEndTime { get; set; }
        public DateTime trainingClosureDate { get; set; }
        public DateTime trainingClosureTime { get; set; }
        public DateTime waitingList_Rejection_Date { get; set; }
        /// <summary>
        /// cost and manDay are decimal, so fractional amounts keep exact base-ten values; capacity
        /// and waitingCapacity are long, while qrCodePerSession is int.
        /// </summary>
        public decimal cost { get; set; }
        public decimal manDay { get; set; }
        public long capacity { get; set; }
        public int qrCodePerSession { get; set; }
        public long waitingCapacity { get; set; }
        public string trainingConductedBy { get; set; }
        public string trainingConductedByCC { get; set; }
        /// <summary>
        /// Assessment IDs arrive as single strings, not lists, so splitting them falls to whoever
        /// reads them.
        /// </summary>
        public string pre_AssessmentIDs { get; set; }
        public string post_AssessmentIDs { get; set; }
        public bool isFeedBackInPopUp { get; set; }
        public bool isFeedBackMandatory { get; set; }
        public string feedBackAvailableOn { get; set; }
        public string initiateFeedbackOn { get; set; }
        public int feedbackExpiryInDays { get; set; }
        public bool individualFeedBackOnTrainer { get; set; }
        public bool feedBackOnSession { get; set; }
        public bool feedBackOnVenue { get; set; }
        public string trainingBatchType { get; set; }
        public bool isRecording { get; set; }
        public string recordingAvailableForUser { get; set; }
        public string recordingAddIn { get; set; }
        /// <summary>
        /// All seven lists are null until assigned, so code walking them must check for null first.
        /// </summary>
        public List<ClsManagerFeedBack> managerFeedBack { get; set; }
        public List<ClsTrainingDocuments> trainingDocuments { get; set; }
        public List<ClsGeneralDocuments> generalDocuments { get; set; }
        public List<ClsTrainingEquivalence> equivalence { get; set; }
        public List<ClsTrainingBatchCompetency> competency { get; set; }
        public List<ClsObjectParametersDataList> parametersMapping { get; set; }
        /// <summary>
        /// Uses ClsTrainingBatchTiming, a different element type from the batchTiming list on
        /// ClsBatchList.
        /// </summary>
        public List<ClsTrainingBatchTiming> batchTiming { get; set; }
    }
}
