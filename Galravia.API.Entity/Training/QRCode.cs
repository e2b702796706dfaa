/*
 * QR scan record: domain and user ids as longs, Latitude and Longitude as strings, and Unique_ID
 * as a non-nullable Guid.
 */
namespace Galravia.API.Entity.Training
{
    public class QRCode
    {
        public long RefDomainID { get; set; }
        public long RefUserId { get; set; }
        public string Batch_ID { get; set; }
        public string QRID { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public Guid Unique_ID { get; set; }
        public string IMEI_NO { get; set; }
    }
}
