/*
 * Describes one workflow condition: the workflow and action it belongs to, which form field,
 * option and their versions it looks at, a literal value or another field to compare with, a
 * logical operator, and the Guid codes of the conditions for a true or false outcome.
 */
namespace Galravia.API.Entity.Admin.VForm
{
    public class WorkflowCondition
    {
        public Guid WorkflowConditionCode { get; set; }
        public Guid WorkflowCode { get; set; }
        public Guid WorkflowActionCode { get; set; }
        public string WorkflowActionOn { get; set; }
        public string ConditionOf { get; set; }
        public string ConditionIdentifier { get; set; }
        public Guid WorkflowConditionTypeCode { get; set; }
        public Guid FormFieldCode { get; set; }
        public Guid FormFieldOptionCode { get; set; }
        public Guid FormFieldVersionCode { get; set; }
        public Guid FieldOptionVersionCode { get; set; }
        public string FormFieldValueToCompare { get; set; }
        public bool ActionWhenCondiion { get; set; }
        public Guid WorkflowConditionCodeIfTrue { get; set; }
        public Guid WorkflowConditionCodeIfFalse { get; set; }
        /// <summary>
        /// This flag sits beside both FormFieldValueToCompare and CompareWithFormFieldCode, and the
        /// class itself does not enforce which of the two is filled.
        /// </summary>
        public bool CompareWithValue { get; set; }
        public Guid CompareWithFormFieldCode { get; set; }
        public string LogicalOperator { get; set; }
    }
}
