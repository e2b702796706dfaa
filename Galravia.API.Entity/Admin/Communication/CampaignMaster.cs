/*
 * One communication campaign with schedule, thread count and ID, priority, processing, active and
 * deleted flags, a Guid code and audit fields.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class CampaignMaster
    {
        public long Ref_Domain_ID { get; set; }
        public long Campaign_ID { get; set; }
        public string CampaignName { get; set; }
        public string Description { get; set; }
        public long ThreadCount { get; set; }
        /// <summary>
        /// StartDate is non-nullable, so it holds DateTime.MinValue when unset, while EndDate can
        /// be left null.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IsProcess { get; set; }
        public long ThreadID { get; set; }
        public long Priority { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public Guid Campaign_Code { get; set; }
        /// <summary>
        /// Audit times are nullable DateTimes here, while the creator and modifier are strings.
        /// </summary>
        public DateTime? CreatedDateTime { get; set; }
        public DateTime? ModifiedDatetime { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
    }
}
