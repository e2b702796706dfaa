/*
 * Filter set for listing assigned training batches in one domain, by search term, user field,
 * category, training, venue, batch, language, trainer, status, nomination ranges and dates. Every
 * member besides DomainID is a string, so multi-value IDs, date bounds and yes/no flags all arrive
 * as text for the receiver to parse. It follows the same search and user-field pattern as
 * ClsLearningBatchFilter and ClsLockedAssessmentFilters.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ClsAssignedBatchFilter
    {
        public long DomainID { get; set; }
        public string SearchBy { get; set; }
        public string SearchValue { get; set; }
        public string MasterDataIDs { get; set; }
        public string UserFieldCode { get; set; }
        public string UserFieldValue { get; set; }
        public string CategoryIDs { get; set; }
        public string TrainingIDs { get; set; }
        public string VenueIDs { get; set; }
        public string TrainingType { get; set; }
        public string BatchIDs { get; set; }
        public string LanguageIDs { get; set; }
        public string Level { get; set; }
        public string TrainerName { get; set; }
        public string BatchStatus { get; set; }
        public string UserAcceptanceRange { get; set; }
        public string SelfNominationRange { get; set; }
        public string SendNominationRange { get; set; }
        public string TrainingStartDate { get; set; }
        public string TrainingEndDate { get; set; }
        public string IsSendNomination { get; set; }
        public string IsSelfNomination { get; set; }
        public string IsMandatory { get; set; }
        public string IsActive { get; set; }
        public string AssignedBy { get; set; }
    }
}
