/*
 * Holds one sales transaction, with its ids, status and stage all stored as strings.
 */
namespace Galravia.API.Entity.Admin.AIChatBot
{
    public class adminClsSalesTransactionsDtls
    {
        public string TransactionID { get; set; }
        public string SalesID { get; set; }
        public string UserID { get; set; }
        public string ItemID { get; set; }
        public string Status { get; set; }
        public string Stage { get; set; }
        /// <summary>
        /// Each stage date is a string, so ordering or comparing them depends on the format the
        /// writer used, and any unset date is null.
        /// </summary>
        public string OrderDate { get; set; }
        public string ProcessedDate { get; set; }
        public string ShippedDate { get; set; }
        public string OutForDeliveryDate { get; set; }
        public string DeliveredDate { get; set; }
    }
}
