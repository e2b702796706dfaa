/*
 * Describes one widget with its source, texts, image, location, Frequency, Interval and Sequence.
 * It carries two user values and two domain values, all of them strings.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsUserAnalyticsWidgetData
    {
        public long WidgetID { get; set; }
        public string WidgetType { get; set; }
        public string DataSource { get; set; }
        public string WidgetName { get; set; }
        public string TagLine { get; set; }
        public string WidgetInfo { get; set; }
        public string ImageUrl { get; set; }
        public string Location { get; set; }
        public string Frequency { get; set; }
        /// <summary>
        /// The unit of Interval is not stated here; when unset it reads as 0.
        /// </summary>
        public int Interval { get; set; }
        public int Sequence { get; set; }
        public string UserWidgetValue { get; set; }
        public string UserWidgetValue1 { get; set; }
        public string DomainWidgetValue { get; set; }
        public string DomainWidgetValue1 { get; set; }
    }
}
