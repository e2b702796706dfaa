/*
 * One row of a training list: keys and names for training, category and topic, competency type,
 * hours, catalogue and batch flags, audit strings, and mapping and competency lists.
 */
using Galravia.API.Entity.Admin.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Master
{
    public class ClsTrainingList
    {
        public long trainingID { get; set; }
        public long levelID { get; set; }
        public string trainingName { get; set; }
        public string image { get; set; }
        public string description { get; set; }
        public long categoryID { get; set; }
        public string categoryName { get; set; }
        public long topicID { get; set; }
        public string topicName { get; set; }
        public string competencyType { get; set; }
        public string competencyTypeCode { get; set; }
        public string trainingUseBy { get; set; }
        /// <summary>
        /// learningHours and creditHours are decimal, so fractional hours such as 0.5 stay exact.
        /// </summary>
        public decimal learningHours { get; set; }
        public decimal creditHours { get; set; }
        /// <summary>
        /// hoursValidate is a bool here but a decimal in ClsTrainingMaster, so copying between the
        /// two needs a conversion.
        /// </summary>
        public bool hoursValidate { get; set; }
        public bool isCatalogue { get; set; }
        public bool allBatchAvailable { get; set; }
        public bool applicableForLNA { get; set; }
        public bool IsRequested { get; set; }
        public bool IsActive { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDatetime { get; set; }
        public string LastUpdatedBy { get; set; }
        public string LastUpdatedDatetime { get; set; }
        /// <summary>
        /// The three lists start null until assigned.
        /// </summary>
        public List<ClsObjectParametersDataList> parametersMapping { get; set; }
        public List<ClsObjectTemplateList> templateMapping { get; set; }
        public List<ClsAdminCompetency> competency { get; set; }
    }
}
