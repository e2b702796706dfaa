/*
 * Returns attribute definitions and their parent links as two separate lists, related through
 * attribute codes.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Attribute
{
    public class AttributeMasterResponse
    {
        public List<AttributeMaster> objAttributeMasterList { get; set; }
        public List<AttributeMasterParent> objAttributeMasterParentList { get; set; }
    }
}
