/*
 * An archived notification for a user: log code, heading, text, body, mode, status, type, link,
 * button label and inline images.
 */
using System;

namespace Galravia.API.Entity.Report
{
    public class ClsUserArcheivedNotifications
    {
        public string Log_Code { get; set; }
        public string Heading { get; set; }
        public string Text { get; set; }
        public string Mode { get; set; }
        public string Initiated_Date { get; set; }
        public string Status { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// Initiated_Date above is a string, and this is a separate nullable DateTime field.
        /// </summary>
        public DateTime? Initiated_DateTime { get; set; }
        public string Type { get; set; }
        public string LinkURL { get; set; }
        public string ButtonLabel { get; set; }
        public string InlineImages { get; set; }
    }
}
