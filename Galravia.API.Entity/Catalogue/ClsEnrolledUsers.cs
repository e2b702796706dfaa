/*
 * Pairs one user's ID, code and name with one module's ID, name and type as a flat row.
 */
namespace Galravia.API.Entity.Catalogue
{
    public class ClsEnrolledUsers
    {
        public long userID { get; set; }
        public string userCode { get; set; }
        public string userName { get; set; }
        public long moduleID { get; set; }
        public string moduleName { get; set; }
        public string moduleType { get; set; }
    }
}
