/*
 * Names one workflow condition type by its Guid code, identifier string and display name.
 */
using System;

namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowConditionTypeInfo
    {
        public Guid WorkflowConditionTypeCode { get; set; }
        public string WorkflowConditionTypeIdentifer { get; set; }
        public string WorkflowConditionTypeName { get; set; }
    }
}
