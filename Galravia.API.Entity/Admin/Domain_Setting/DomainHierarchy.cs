/*
 * Represents a domain tree node that nests instances of its own type through Children, with a
 * parent id, a selection flag and a HasChildren flag that is set separately from the list.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class DomainHierarchy
    {
        public long Ref_Domain_ID { get; set; }
        public string DomainName { get; set; }
        public long Parent_ID { get; set; }
        public bool HasChildren { get; set; }
        public bool IsSelected { get; set; }
        public List<DomainHierarchy> Children { get; set; }
    }
}
