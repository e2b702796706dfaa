/*
 * Describes one workflow action: the workflow and action type it belongs to, what it acts on,
 * status and event identifiers, a copied-from action code, and whether it depends on a condition.
 */
using System;

namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowAction
    {
        public Guid WorkflowActionCode { get; set; }
        public Guid WorkflowCode { get; set; }
        public Guid WorkflowActionTypeCode { get; set; }
        public string ActionOn { get; set; }
        public string StatusIdentifier { get; set; }
        public string EventIdentifer { get; set; }
        public bool IsConditionBased { get; set; }
        public Guid CopiedWorkflowActionCode { get; set; }
        public string ConditionIdentifier { get; set; }
    }
}
