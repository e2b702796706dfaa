/*
 * One language-specific value for a keyed item: language code and name, a key value, and an
 * optional language id and loop flag.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class LanguageDetails
    {
        public string identifier { get; set; }
        public string Language_Code { get; set; }
        public string Language_Name { get; set; }
        /// <summary>
        /// Nullable, so a missing language id can be told apart from a set one.
        /// </summary>
        public long? Ref_Language_ID { get; set; }
        public string keyValue { get; set; }
        public bool? isLoopable { get; set; }
    }
}
