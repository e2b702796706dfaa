/*
 * Master id and name plus one master-data id and name, all as flat fields.
 */
namespace Galravia.API.Entity.Shared
{
    public class Filterss
    {
        public long MasterID { get; set; }
        public string MasterName { get; set; }
        public long MasterDataID { get; set; }
        public string MasterDataName { get; set; }
    }
}
