/*
 * Carries a full event definition together with its template links: owner ids, codes, descriptive
 * text, priority, support contacts, audit strings and flags.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Communication
{
    public class GenEventModel
    {
        public long refUserID { get; set; }
        public long refDomainID { get; set; }
        public string eventCode { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string identifier { get; set; }
        public string moduleCode { get; set; }
        public int priority { get; set; }
        public bool IsAvailableForUnsubscribe { get; set; }
        /// <summary>
        /// extras is a free-form string, and this type does not fix its format.
        /// </summary>
        public string extras { get; set; }
        public bool isActive { get; set; }
        public string responsibledeveloper { get; set; }
        public string supportemailid { get; set; }
        public string supportmanager { get; set; }
        public string moduleName { get; set; }
        public string createdBy { get; set; }
        /// <summary>
        /// Audit times are strings, not DateTime values.
        /// </summary>
        public string CreatedDateTime { get; set; }
        public string modifiedBy { get; set; }
        public string modifiedDateTime { get; set; }
        public bool isDeleted { get; set; }
        /// <summary>
        /// Each ClsEventTemplateMapping entry ties one templateCode Guid to this event, and the
        /// list stays null unless it is assigned.
        /// </summary>
        public List<ClsEventTemplateMapping> eventTemplateMapping { get; set; }
    }
}
