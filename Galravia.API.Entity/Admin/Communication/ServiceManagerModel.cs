/*
 * View of a service's management state in a domain, with service and domain names added for
 * display.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class ServiceManagerModel
    {
        /// <summary>
        /// The manager code and every flag below are nullable, so each can be left unset rather
        /// than forced to a value.
        /// </summary>
        public Guid? ServiceManagerCode { get; set; }
        public Guid ServiceCode { get; set; }
        public string ServiceName { get; set; }
        public long Ref_Domain_ID { get; set; }
        public string DomainName { get; set; }
        public bool? Start { get; set; }
        public bool? IsWhiteListActive { get; set; }
        public bool? IsBlackListActive { get; set; }
        public bool? IsActive { get; set; }
    }
}
