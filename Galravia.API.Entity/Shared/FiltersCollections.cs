/*
 * A named key with an int Sequence and its list of Filterss entries; the list is null until
 * assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Shared
{
    public class FiltersCollections
    {
        public long KeyID { get; set; }
        public string KeyName { get; set; }
        public int Sequence { get; set; }
        public List<Filterss> FilterCol { get; set; }
    }
}
