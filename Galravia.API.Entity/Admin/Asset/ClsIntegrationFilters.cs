/*
 * An asset type together with a list of name and value Filter pairs.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Asset
{
    public class ClsIntegrationFilters
    {
        public string AssetType { get; set; }
        public List<Filter> filters { get; set; }
    }
}
