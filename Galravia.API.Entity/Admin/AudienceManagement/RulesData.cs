/*
 * One rule entry of an audience assignment: the module and object it targets, expiry, assignment
 * count, scheduling, due date, version, workflow group and master data options.
 */
using System;

namespace Galravia.API.Entity.Admin.AudienceManagement
{
    public class RulesData
    {
        public Guid AudienceAssignment_Code { get; set; }
        public Guid AudienceConditionsMapping_Code { get; set; }
        public Guid assignmentModule_Code { get; set; }
        public string assignmentModule { get; set; }
        public string objectID { get; set; }
        public string objectName { get; set; }
        public bool selectAll { get; set; }
        public bool catalog { get; set; }
        /// <summary>
        /// Expiry can be given as a day count or as a date; both are nullable, so either, both or
        /// neither may be present.
        /// </summary>
        public int? expireINDays { get; set; }
        public DateTime? expireOn { get; set; }
        public int? noOfAssignments { get; set; }
        public int? Days { get; set; }
        public DateTime? OnDate { get; set; }
        public Guid? OnBasisOf { get; set; }
        /// <summary>
        /// isRecommended and isAssignment are separate flags, so both or neither can be true at
        /// once.
        /// </summary>
        public bool isRecommended { get; set; }
        public bool isAssignment { get; set; }
        /// <summary>
        /// Due timing mirrors expiry: a nullable date and a nullable day count.
        /// </summary>
        public DateTime? dueDate { get; set; }
        public int? dueDays { get; set; }
        public Guid? ObjectVersion { get; set; }
        public Guid? WorkflowGroup { get; set; }
        public string ObjectVersionName { get; set; }
        public string WorkflowGroupName { get; set; }
        public string UserMaster { get; set; }
        public string UserMasterData { get; set; }
        public bool? MapAdditionalData { get; set; }
        /// <summary>
        /// The master IDs are nullable ints, while UserMaster and UserMasterData carry the
        /// corresponding values as strings.
        /// </summary>
        public int? MasterID { get; set; }
        public int? MasterDataID { get; set; }
    }
}
