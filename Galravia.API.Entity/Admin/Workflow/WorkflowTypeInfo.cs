/*
 * Names one workflow type by its Guid code, identifier string and display name.
 */
using System;

namespace Galravia.API.Entity.Admin.Workflow
{
    public class WorkflowTypeInfo
    {
        public Guid WorkflowTypeCode { get; set; }
        public string WorkflowTypeIdentifer { get; set; }
        public string WorkflowTypeName { get; set; }
    }
}
