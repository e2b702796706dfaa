/*
 * Holds optional major and minor version Guids with a Versions string.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class Version
    {
        public Guid? MajorVersionCode { get; set; }
        public Guid? MinorVersionCode { get; set; }
        public string Versions { get; set; }
    }
}
