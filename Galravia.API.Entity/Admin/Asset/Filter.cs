/*
 * One filter given as a name and a chosen option value, both strings.
 */
namespace Galravia.API.Entity.Admin.Asset
{
    public class Filter
    {
        public string FilterName { get; set; }
        public string OptionValue { get; set; }
    }
}
