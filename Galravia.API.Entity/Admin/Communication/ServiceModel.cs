/*
 * Input shape for a service with its identifier, name and description, a non-nullable Guid Mode,
 * the acting user id and a Flag string.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class ServiceModel
    {
        /// <summary>
        /// ServiceCode is a string here but a Guid in ServiceDetailsModel.
        /// </summary>
        public string ServiceCode { get; set; }
        public string ServiceIdentifier { get; set; }
        public string ServiceName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public Guid Mode { get; set; }
        public long refUserID { get; set; }
        public string Flag { get; set; }
    }
}
