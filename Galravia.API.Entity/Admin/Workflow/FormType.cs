/*
 * Names one form type and its Guid code, with no other data.
 */
using System;

namespace Galravia.API.Entity.Admin.Workflow
{
    public class FormType
    {
        public Guid FormTypeCode { get; set; }
        public string FormTypeName { get; set; }
    }
}
