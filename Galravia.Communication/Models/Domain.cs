/*
 * Plain data holders for the event pipeline, with no behaviour. ReadyToProcess is a pending event
 * for one user with its template, mode, batch, addresses and support contacts. ProcessedEvent is
 * the built message, and most of its fields share names and types with QueueItem's delivery
 * fields. The small types carry address sets, inline-image references, positioned key/value cells
 * and language order.
 */
namespace Galravia.Communication.Models.Domain
{
    /// <summary>
    /// A pending event for one user, as read before its message is built.
    /// </summary>
    public class ReadyToProcess
    {
        public Guid EventTriggerCode { get; set; }
        public string EventIdentifier { get; set; }
        public Guid Template_Code { get; set; }
        /// <summary>
        /// A Guid code, like Communication_Mode on ProcessedEvent and QueueItem, not a readable
        /// name.
        /// </summary>
        public Guid Mode { get; set; }
        public string EventStatus { get; set; }
        public Guid BatchCode { get; set; }
        public string ObjectID { get; set; }
        public long UserID { get; set; }
        /// <summary>
        /// Nullable, so an event may carry no group.
        /// </summary>
        public Guid? GroupCode { get; set; }
        public long DomainID { get; set; }
        public bool IsDefault { get; set; }
        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string ResponsibleDeveloper { get; set; }
        public string SupportEmailID { get; set; }
        public string SupportManager { get; set; }
        public string DomainName { get; set; }
        public string TemplateName { get; set; }
        public string Tags { get; set; }
        public string ThreadID { get; set; }
        public long Language_ID { get; set; }
        public bool DeleteEntry { get; set; }
    }

    /// <summary>
    /// An event's message with its template filled in.
    /// </summary>
    public class ProcessedEvent
    {
        public string EventIdentifier { get; set; }
        public string TemplateIdentifier { get; set; }
        public string From { get; set; }
        /// <summary>
        /// QueueItem has no Password field, so this value has no counterpart there.
        /// </summary>
        public string Password { get; set; }
        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public int ObjectCount { get; set; }
        public string Attachment { get; set; }
        public string Data { get; set; }
        public string Tags { get; set; }
        /// <summary>
        /// QueueItem's field of the same name is read as a JSON list of InlineImage.
        /// </summary>
        public string InlineImages { get; set; }
        public string PN_DeepLink { get; set; }
        public string ScheduledOn { get; set; }
        public string TestMode { get; set; }
        public string RecipientVariables { get; set; }
        public string Extras { get; set; }
        public long Ref_Domain_ID { get; set; }
        public Guid Communication_Mode { get; set; }
        public long Ref_User_ID { get; set; }
        public string ContentType { get; set; }
        /// <summary>
        /// The same kind of Guid as APIDetail.APIDetails_Code and QueueItem.APIDetails_Code.
        /// </summary>
        public Guid APIDetail_code { get; set; }
        public bool IsEmbedImage { get; set; }
        public Guid ProcessCode { get; set; }
        public string EntityID { get; set; }
        /// <summary>
        /// An int flag; on QueueItem the SMS senders that map it treat 1 as Unicode text.
        /// </summary>
        public int Unicode { get; set; }
        public string DLT_Template_ID { get; set; }
        public bool IsAIApplied { get; set; }
        public string Signature { get; set; }
        public string ResponsibleDeveloper { get; set; }
        public string SupportEmailID { get; set; }
        public string SupportManager { get; set; }
        public string ThreadID { get; set; }
    }

    public class Recipient
    {
        /// <summary>
        /// Either address set is null until it is assigned.
        /// </summary>
        public ToCcBcc officialAddress { get; set; }
        public ToCcBcc personalAddress { get; set; }
    }

    public class ToCcBcc
    {
        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
    }

    public class InlineImage
    {
        /// <summary>
        /// When read from QueueItem.InlineImages, ContentID is the id that cid: references and
        /// attachment names use, and Link is fetched with GET, which must answer with success.
        /// </summary>
        public string ContentID { get; set; }
        public string Link { get; set; }
    }

    public class GroupedKeyValuePair
    {
        public int TableNo { get; set; }
        public int RowNo { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public bool IsEmbeddedImage { get; set; }
        public bool IsStaticKey { get; set; }
        public string CSS { get; set; }
    }

    public class AudienceLanguage
    {
        public long Language_ID { get; set; }
        public int Sequence { get; set; }
    }
}
