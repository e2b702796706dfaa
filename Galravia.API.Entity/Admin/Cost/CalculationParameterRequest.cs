/*
 * Wraps one calculation parameter with its domain, the acting user's code and a test flag.
 */
namespace Galravia.API.Entity.Admin.Cost
{
    public class CalculationParameterRequest
    {
        public long Ref_Domain_ID { get; set; }
        public string UserCode { get; set; }
        public bool IsTest { get; set; }
        public CalculationParameter objCalculationParameter { get; set; }
    }
}
