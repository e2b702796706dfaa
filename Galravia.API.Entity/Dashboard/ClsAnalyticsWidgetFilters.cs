/*
 * Identifies a widget in a domain and carries its filter names, filter values and master data IDs
 * as strings.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsAnalyticsWidgetFilters
    {
        public long DomainID { get; set; }
        public string WidgetIdentifier { get; set; }
        public string WidgetFilters { get; set; }
        public string WidgetFilterValues { get; set; }
        public string MasterDataIDs { get; set; }
    }
}
