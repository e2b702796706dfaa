/*
 * Holds one property id with a language code and the text for that language.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class EngineToolTipPorpertyInfo
    {
        public int PropertyId { get; set; }
        public string LanguageCode { get; set; }
        public string LanguageData { get; set; }
    }
}
