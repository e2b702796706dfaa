/*
 * Holds one certificate row for a module: object type, name, score, date and URL. All of these are
 * strings; only the module ID is a long.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsUserCertificateList
    {
        public long ModuleID { get; set; }
        public string ObjectType { get; set; }
        public string ObjectName { get; set; }
        public string ObjectScore { get; set; }
        public string CertificateDate { get; set; }
        public string CertificateUrl { get; set; }
    }
}
