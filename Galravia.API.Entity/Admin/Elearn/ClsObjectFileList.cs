/*
 * Describes one file by numeric ID, name, type and URL, all set from outside.
 */
namespace Galravia.API.Entity.Admin.Elearn
{
    public class ClsObjectFileList
    {
        public long FileID { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public string FileUrl { get; set; }
    }
}
