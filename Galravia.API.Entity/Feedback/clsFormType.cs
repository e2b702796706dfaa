/*
 * Names a form type by Guid, with the left menu label and URL for it.
 */
using System;

namespace Galravia.API.Entity.Feedback
{
    public class clsFormType
    {
        public Guid FormTypeCode { get; set; }
        public string FormTypeName { get; set; }
        public string LeftMenuName { get; set; }
        public string LeftMenuURL { get; set; }
    }
}
