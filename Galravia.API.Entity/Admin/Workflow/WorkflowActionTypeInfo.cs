/*
 * Names one workflow action type by its Guid code, identifier string and display name.
 */
using System;

namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowActionTypeInfo
    {
        public Guid WorkflowActionTypeCode { get; set; }
        public string ActionTypeIdentifier { get; set; }
        public string WorkflowActionTypeName { get; set; }
    }
}
