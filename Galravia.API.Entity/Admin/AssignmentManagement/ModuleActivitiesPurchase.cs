/*
 * One purchasable activity under an assignment module, with a checked flag for selection and a
 * concatenated code string.
 */
using System;

namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class ModuleActivitiesPurchase
    {
        /// <summary>
        /// The activity code is nullable and can be absent, whereas AssignmentModule_Code is a
        /// plain Guid that reads as Guid.Empty when unset.
        /// </summary>
        public Guid? ActivityPurchase_Code { get; set; }
        public string ActivityPurchase_Name { get; set; }
        public bool IsChecked { get; set; }
        public long Ref_Domain_ID { get; set; }
        public Guid AssignmentModule_Code { get; set; }
        public string ActivityPurchase_Code_Concatinated { get; set; }
    }
}
