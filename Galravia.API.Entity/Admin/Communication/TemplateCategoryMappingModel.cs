/*
 * Maps a template, by identifier, to a category code within an optional domain, with display names
 * for both, status flags and audit fields.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class TemplateCategoryMappingModel
    {
        public long refUserID { get; set; }
        /// <summary>
        /// Nullable, unlike refUserID above.
        /// </summary>
        public long? refDomainID { get; set; }
        /// <summary>
        /// The mapping code is a string, not a Guid.
        /// </summary>
        public string templatesCategoryMappingCode { get; set; }
        public string templateIdentifier { get; set; }
        public string categoryCode { get; set; }
        public bool isActive { get; set; }
        public string domainName { get; set; }
        public string categoryName { get; set; }
        public string createdBy { get; set; }
        public string CreatedDateTime { get; set; }
        public string modifiedBy { get; set; }
        public string modifiedDateTime { get; set; }
        public bool isDeleted { get; set; }
    }
}
