/*
 * Returns attribute data rows and their parent links as two separate lists, related through the
 * data codes.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Attribute
{
    public class AttributeDataResponse
    {
        public List<AttributeData> objAttributeDataList { get; set; }
        public List<AttributeDataParent> objAttributeDataParentList { get; set; }
    }
}
