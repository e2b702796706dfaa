/*
 * Holds one attachment of an assistant config, tagged with its domain by both id and name.
 */
namespace Galravia.API.Entity.AIChatBot
{
    public class clsAssistantKeyConfigAttachement
    {
        public string Attachment { get; set; }
        public string DomainName { get; set; }
        public long Ref_Assistant_Key_Config_Id { get; set; }
        public long Ref_Domain_ID { get; set; }
    }
}
