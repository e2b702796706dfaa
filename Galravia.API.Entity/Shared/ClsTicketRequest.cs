/*
 * Same shape as ClsSupportRequest without Subject and UserEmail, plus a long TicketID and a
 * free-text Status.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsTicketRequest
    {
        public long DomainID { get; set; }
        public long TicketID { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
        public string FileURL { get; set; }
    }
}
