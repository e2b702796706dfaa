/*
 * A report master with its key ID and name, view type and parent flag. FilterCol holds its
 * ClsMasterDataForReports entries and is null until assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Report
{
    public class ClsMasterForReports
    {
        public long KeyID { get; set; }
        public string KeyName { get; set; }
        public string TypeOfView { get; set; }
        public bool HasParent { get; set; }
        public List<ClsMasterDataForReports> FilterCol { get; set; }
    }
}
