/*
 * Defines a template key: identity, content type, sample data, many optional behaviour flags, a
 * category, a parent link and values for each language.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Communication
{
    public class TemplateKeysModel
    {
        public string templateKeyCode { get; set; }
        public string identifier { get; set; }
        public string contentType { get; set; }
        public string description { get; set; }
        public string domainName { get; set; }
        /// <summary>
        /// Most flags here are bool?, so an unset flag can be told apart from false, but isLoopable
        /// at the end is a plain bool.
        /// </summary>
        public bool? isActive { get; set; }
        public bool? isDeleted { get; set; }
        public bool? isGlobal { get; set; }
        public bool? keyValueEncrypted { get; set; }
        public bool? isEmbeddedImage { get; set; }
        public string name { get; set; }
        public long? refDomainID { get; set; }
        public long refUserID { get; set; }
        public string sampleData { get; set; }
        public bool? staticKey { get; set; }
        public bool? valueFetchFromStaticKey { get; set; }
        public string extras { get; set; }
        public bool? isAttachmentKey { get; set; }
        public bool? encryptValue { get; set; }
        public bool? sameforall { get; set; }
        public bool? saveAsDomainwise { get; set; }
        public string KeyCategory { get; set; }
        public bool? isGlobalParent { get; set; }
        /// <summary>
        /// A nullable long, so a key may have no parent.
        /// </summary>
        public long? ParentID { get; set; }
        /// <summary>
        /// Each LanguageDetails entry has its own nullable isLoopable, separate from the key-level
        /// isLoopable below.
        /// </summary>
        public List<LanguageDetails> languageDetails { get; set; }
        public bool isLoopable { get; set; }
    }
}
