/*
 * A learning object list entry: code or ID, parent and unique IDs, name, and expiry, active and
 * visibility flags.
 */
namespace Galravia.API.Entity.Admin.Shared
{
    public class ClsLIObjectList
    {
        public string ObjectCodeOrID { get; set; }
        public string ParentID { get; set; }
        public string ObjectUniqueID { get; set; }
        public string ObjectName { get; set; }
        public bool IsExpire { get; set; }
        public bool IsActive { get; set; }
        public bool IsVisible { get; set; }
        /// <summary>
        /// An int count carried on each row; nothing here ties it to how many entries are returned.
        /// </summary>
        public int TotalObjects { get; set; }
    }
}
