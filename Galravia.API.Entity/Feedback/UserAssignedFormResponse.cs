/*
 * Bundles the forms assigned to a user with a single form type record.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Feedback
{
    public class UserAssignedFormResponse
    {
        public List<clsUserAssignedFormMapping> objUserAssignedFormList { get; set; }
        public clsFormType objFormType { get; set; }
    }
}
