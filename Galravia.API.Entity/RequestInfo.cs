/*
 * Common request context: user code, domain, an optional form type, a survey list switch and a
 * test marker.
 */
namespace Galravia.API.Entity
{
    public class RequestInfo
    {
        public string UserCode { get; set; }
        public long Ref_Domain_ID { get; set; }
        public Guid? FormTypeCode { get; set; }
        public bool IsSurveyList { get; set; }
        public long IsTest { get; set; }
    }
}
