/*
 * A batch name record with domain, numeric BatchID, name, description, action and status strings,
 * created and updated audit fields as text, and an active flag.
 */
namespace Galravia.API.Entity.Admin.Training
{
    public class ClsTrainingBatchName
    {
        public long DomainID { get; set; }
        /// <summary>
        /// A long here, while ClsBatchList and ClsFutureVirtualBatchList hold BatchID as a string.
        /// </summary>
        public long BatchID { get; set; }
        public string BatchName { get; set; }
        public string Description { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedDate { get; set; }
        public string UpdatedBy { get; set; }
        public string UpdatedDate { get; set; }
        public bool IsActive { get; set; }
    }
}
