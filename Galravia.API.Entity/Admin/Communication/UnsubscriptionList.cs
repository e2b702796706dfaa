/*
 * Pairs one combined event_Mode_Code string with a domain id.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class UnsubscriptionList
    {
        public string event_Mode_Code { get; set; }
        public long ref_Domain_ID { get; set; }
    }
}
