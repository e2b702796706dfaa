/*
 * Carries a person's contact details, a training batch ID, a QR identifier, a location and a
 * device identifier.
 */
namespace Galravia.API.Entity.OpenAPI
{
    public class ClsQRCode
    {
        public long DomainID { get; set; }
        public string EmailID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MobileNumber { get; set; }
        public long TrainingBatchID { get; set; }
        public string QRID { get; set; }
        /// <summary>
        /// Latitude and longitude are strings, not numbers.
        /// </summary>
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public Guid Unique_ID { get; set; }
        public string IMEI_NO { get; set; }
    }
}
