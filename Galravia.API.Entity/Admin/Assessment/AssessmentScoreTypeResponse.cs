namespace Galravia.API.Entity.Admin.Assessment
{
    public class AssessmentScoreTypeResponse
    {
        public int Status { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Data is a plain string, so structured payloads must be serialized into it.
        /// </summary>
        public string Data { get; set; }
        public string Exception { get; set; }
        public string Error { get; set; }
    }
}
