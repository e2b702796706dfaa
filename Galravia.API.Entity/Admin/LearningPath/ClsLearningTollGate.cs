/*
 * Holds a toll gate record: long keys, name, description, whether passing it is mandatory, an
 * active flag and a Response string.
 */
namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningTollGate
    {
        public long DomainID { get; set; }
        public long TollGateID { get; set; }
        public string TollGateName { get; set; }
        public string Description { get; set; }
        public bool MandatoryToPass { get; set; }
        public bool IsActive { get; set; }
        public string Response { get; set; }
    }
}
