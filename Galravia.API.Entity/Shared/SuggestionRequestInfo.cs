/*
 * Request wrapper pairing domain id and UserCode with one SuggestionInfo.
 */
namespace Galravia.API.Entity.Shared
{
    public class SuggestionRequestInfo
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public SuggestionInfo objSuggestionInfo { get; set; }
    }
}
