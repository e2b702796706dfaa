/*
 * Counts certificates for one module type, which is given as text.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class ClsCertificateCount
    {
        public string ModuleType { get; set; }
        public int Count { get; set; }
    }
}
