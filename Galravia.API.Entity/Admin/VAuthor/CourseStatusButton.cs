/*
 * Holds a list of ButtonDetail, which itself has no members.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseStatusButton
    {
        public List<ButtonDetail> objButtonDetailList { get; set; }
    }
}
