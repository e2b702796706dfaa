/*
 * Returns a list of Package records inside one response object.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.WOM
{
    public class PackageResponseInfo
    {
        public List<Package> lstPackage { get; set; }
    }
}
