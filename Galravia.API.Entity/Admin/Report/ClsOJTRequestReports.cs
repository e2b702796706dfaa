/*
 * Bundles users, their master-data mappings and individual OJT report rows; each list is null
 * until assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Report
{
    public class ClsOJTRequestReports
    {
        public List<ClsUsersForReports> users { get; set; }
        public List<ClsUserMastersDataMap> userMasters { get; set; }
        public List<ClsOJTReportList> OJTIndivisualReport { get; set; }
    }
}
