/*
 * Describes one analytics widget: its tab, identifier, name, UI, type, info text, grouping,
 * filters and API URL. WidgetSequence is an int and defaults to 0 when unset.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsAnalyticsWidgets
    {
        public string AnalyticsTab { get; set; }
        public string WidgetIdentifier { get; set; }
        public string WidgetName { get; set; }
        public string WidgetUI { get; set; }
        public string WidgetType { get; set; }
        public string WidgetInfo { get; set; }
        public string WidgetGroupBy { get; set; }
        public string WidgetFilters { get; set; }
        public string WidgetAPIUrl { get; set; }
        public int WidgetSequence { get; set; }
    }
}
