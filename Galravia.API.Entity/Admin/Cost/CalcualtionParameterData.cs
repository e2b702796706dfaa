/*
 * Holds one value of a calculation parameter, keyed by the parameter's code and its own value
 * code, with active and deleted flags.
 */
namespace Galravia.API.Entity.Admin.Cost
{
    public class CalcualtionParameterData
    {
        public Guid CalculationParameterCode { get; set; }
        public Guid CalculationParameterValueCode { get; set; }
        public string CalculationParameterValue { get; set; }
        public bool isActive { get; set; }
        public bool isDeleted { get; set; }
    }
}
