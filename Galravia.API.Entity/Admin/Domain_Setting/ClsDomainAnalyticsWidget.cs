/*
 * Configures one analytics widget in a domain: its tab, type, identifier, name, API URL, UI and
 * info strings, a sequence, an active flag and a response.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainAnalyticsWidget
    {
        public long DomainID { get; set; }
        public long AnalyticID { get; set; }
        public string AnalyticsTab { get; set; }
        public string WidgetType { get; set; }
        public string WidgetIdentifier { get; set; }
        public string WidgetName { get; set; }
        public string WidgetAPIUrl { get; set; }
        public string WidgetUI { get; set; }
        public string WidgetInfo { get; set; }
        /// <summary>
        /// Held as a string, so sorting it as text puts "10" before "9".
        /// </summary>
        public string WidgetSequence { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
