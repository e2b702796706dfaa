/*
 * Summary row for a template: optional code, identifier, status flags, subject and recipient
 * strings, domain, mode and event names, signature, version and attachment key.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class Templates
    {
        public Guid? templateCode { get; set; }
        public string identifier { get; set; }
        public bool? active_Flag { get; set; }
        public bool? isDeleted { get; set; }
        public string subject { get; set; }
        /// <summary>
        /// to, cc and bcc are single strings, so any several addresses have to be packed into each
        /// one.
        /// </summary>
        public string to { get; set; }
        public string cc { get; set; }
        public string bcc { get; set; }
        public bool? isGlobal { get; set; }
        public string domainName { get; set; }
        /// <summary>
        /// Mode and event names are plain strings, not lists.
        /// </summary>
        public string mode_names { get; set; }
        public string event_names { get; set; }
        public string signature_Identifier { get; set; }
        public string version { get; set; }
        public string attachmentkey { get; set; }
        public bool? Iscustom { get; set; }
    }
}
