/*
 * Broad template record that combines linked code lists, recipients, content, language, status,
 * version, layout, announcement and display options, including fields that also appear in
 * Templates and TemplatesModel.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class Templates_Model
    {
        /// <summary>
        /// The *_Codes fields are single strings, not lists, and this type does not define how
        /// several codes are packed into them.
        /// </summary>
        public string module_Codes { get; set; }
        public string event_Codes { get; set; }
        public string category_Codes { get; set; }
        public string template_Keys_Codes { get; set; }
        public string attachment_Keys_Codes { get; set; }
        public string mode_Code { get; set; }
        public Guid? templateCode { get; set; }
        public string identifier { get; set; }
        public string to { get; set; }
        public string cc { get; set; }
        public string bcc { get; set; }
        public string signature_Identifier { get; set; }
        public string subject { get; set; }
        public string static_Attachment { get; set; }
        /// <summary>
        /// A string here, while TemplatesModel uses the long refLanguageId.
        /// </summary>
        public string language_ID { get; set; }
        public string body { get; set; }
        public bool? active_Flag { get; set; }
        public bool? isGlobal { get; set; }
        public bool? isAttachmentAvailable { get; set; }
        public long refDomainID { get; set; }
        /// <summary>
        /// flag is a free string that this type does not restrict.
        /// </summary>
        public string flag { get; set; }
        public long refUserID { get; set; }
        public bool isMajorChange { get; set; }
        public string jsonTemplate { get; set; }
        public string AnnouncementType { get; set; }
        public string Switch_Link_ID { get; set; }
        public string ButtonLabel { get; set; }
        public bool? IsFullWidthTemplates { get; set; }
        public string attachmentkey { get; set; }
        /// <summary>
        /// isloopable is a string, not a bool like the isLoopable on template keys.
        /// </summary>
        public string isloopable { get; set; }
        /// <summary>
        /// A non-nullable Guid, unlike the nullable templateCode above.
        /// </summary>
        public Guid templateLayoutCode { get; set; }
        /// <summary>
        /// TemplateIdentifier is a separate property from identifier, and nothing here keeps the
        /// two equal.
        /// </summary>
        public string TemplateIdentifier { get; set; }
        public bool? isDeleted { get; set; }
        public string domainName { get; set; }
        public string mode_names { get; set; }
        public string event_names { get; set; }
        public string version { get; set; }
        public bool? Iscustom { get; set; }
        public bool? UseGlobal { get; set; }
    }
}
