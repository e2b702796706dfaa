/*
 * Describes one category with a name, description, string sequence and active flag, linked to
 * domains through a plural DomainIDs string.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainCategory
    {
        public string DomainIDs { get; set; }
        public long ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Sequence { get; set; }
        public bool ActiveFlag { get; set; }
        public string Response { get; set; }
    }
}
