/*
 * Holds only the selected packages as one string and an action key.
 */
namespace Galravia.API.Entity.Admin.WOM
{
    public class PackageRequestInfo
    {
        public string selectedPackages { get; set; }
        public string actionKey { get; set; }
    }
}
