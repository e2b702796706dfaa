/*
 * One suggestion with its author and the module, object, sub-object and point it refers to.
 * SuggestionOn is a string, not a DateTime, and each reference comes as an id string beside a
 * separate name string.
 */
namespace Galravia.API.Entity.Shared
{
    public class SuggestionInfo
    {
        public long SuggestionId { get; set; }
        public string Suggestion { get; set; }
        public string SuggestionOn { get; set; }
        public long SuggestionBy { get; set; }
        public string UserName { get; set; }
        public string UserPhoto { get; set; }
        public string ReferenceModule { get; set; }
        public string ReferenceObject { get; set; }
        public string ReferenceObjectName { get; set; }
        public string SubReferenceObject { get; set; }
        public string SubReferenceObjectName { get; set; }
        public string ReferencePoint { get; set; }
    }
}
