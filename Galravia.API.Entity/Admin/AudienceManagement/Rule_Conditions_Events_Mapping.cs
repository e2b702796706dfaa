/*
 * Maps one rule condition to several events in a single request, each property packing one value
 * per event into its own string.
 */
namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class Rule_Conditions_Events_Mapping
    {
        public string Flag { get; set; }
        public Guid Rule_Condition_Code { get; set; }
        /// <summary>
        /// Nothing in this type ties these strings together, so matching counts and order across
        /// them are not checked here.
        /// </summary>
        public string AssignmentModule_Codes_Concatinated { get; set; }
        public string ObjectIDs_Concatinated { get; set; }
        public string Activity_Codes_Concatinated { get; set; }
        public string NoOfActivities_Concatinated { get; set; }
        public string NoOfDaysBeforeLogin_Concatinated { get; set; }
        public string NoOfDaysAfterLogin_Concatinated { get; set; }
        public string NoOfDaysStartAfterLogin_Concatinated { get; set; }
        public string MinCriteriaFrom_Concatinated { get; set; }
        public string MinCriteriaTo_Concatinated { get; set; }
        public string SelectAll_Concatinated { get; set; }
        public string Login_From_Concatinated { get; set; }
        public string Login_To_Concatinated { get; set; }
        /// <summary>
        /// Domain and creator apply once to the whole request, not per packed event value.
        /// </summary>
        public long Ref_Domain_ID { get; set; }
        public string Created_By { get; set; }
    }
}
