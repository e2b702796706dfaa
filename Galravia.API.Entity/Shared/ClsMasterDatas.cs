/*
 * A master data entry with its parent's ID and name and a dependency ID.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsMasterDatas
    {
        public long Id { get; set; }
        public long PerentID { get; set; }
        public string PerentName { get; set; }
        public string Name { get; set; }
        public long DependencyID { get; set; }
    }
}
