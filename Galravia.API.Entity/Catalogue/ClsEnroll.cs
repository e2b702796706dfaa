/*
 * Names a domain, a module ID and the module's type as text.
 */
namespace Galravia.API.Entity.Catalogue
{
    public class ClsEnroll
    {
        public long DomainID { get; set; }
        public long Module_ID { get; set; }
        public string ModuleType { get; set; }
    }
}
