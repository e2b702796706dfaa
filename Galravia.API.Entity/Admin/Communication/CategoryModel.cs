/*
 * Carries one category record: user and domain ids, a string categoryCode, name, description,
 * active and deleted flags, and audit fields.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class CategoryModel
    {
        public long refUserID { get; set; }
        public string categoryCode { get; set; }
        public long refDomainID { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public bool isActive { get; set; }
        public string createdBy { get; set; }
        /// <summary>
        /// CreatedDateTime and modifiedDateTime are plain strings, so no date parsing happens in
        /// this type.
        /// </summary>
        public string CreatedDateTime { get; set; }
        public string modifiedBy { get; set; }
        public string modifiedDateTime { get; set; }
        public bool isDeleted { get; set; }
    }
}
