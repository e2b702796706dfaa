/*
 * Defines QueueItem, the single message record that every CommunicationService sender reads and
 * whose Response each delivery overwrites before it is logged.
 */
namespace Galravia.Communication.Models.Queue
{
    /// <summary>
    /// One message to deliver: the provider to use (APIDetails_Code), its addresses and content, and
    /// the domain details it is sent and logged under. Response holds the provider's answer.
    /// </summary>
    public class QueueItem
    {
        public Guid APIDetails_Code { get; set; }
        public Guid Queue_Code { get; set; }
        public string EventIdentifier { get; set; }
        public string TemplateIdentifier { get; set; }
        public Guid Communication_Mode { get; set; }
        public string From { get; set; }
        /// <summary>
        /// Email senders split To, CC and BCC on commas; number-based senders and SendFromFirebase
        /// pass To unchanged.
        /// </summary>
        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Attachment { get; set; }
        public string PN_DeepLink { get; set; }
        public string Data { get; set; }
        public string Tags { get; set; }
        /// <summary>
        /// A JSON list of InlineImage; each Link is downloaded during delivery.
        /// </summary>
        public string InlineImages { get; set; }
        public string ScheduledOn { get; set; }
        public string TestMode { get; set; }
        public string RecipientVariables { get; set; }
        public string Extras { get; set; }
        public long Ref_Domain_ID { get; set; }
        public bool IsInternationalSMSAllowed { get; set; }
        public string ResponsibleDeveloper { get; set; }
        public string SupportEmailID { get; set; }
        public string SupportManager { get; set; }
        public string DomainName { get; set; }
        public string EmailStrategy { get; set; }
        public string EncryptionKey { get; set; }
        public string EntityID { get; set; }
        /// <summary>
        /// The SMS senders that map it treat 1 as Unicode; the others send the number as text.
        /// </summary>
        public int Unicode { get; set; }
        public string DLT_Template_ID { get; set; }
        public long Ref_User_ID { get; set; }
        public string MessageType { get; set; }
        public string Response { get; set; }
    }
}
