/*
 * Groups switches under one category with a name, order, active flag and DomainIDs string, and
 * holds the switches themselves as a list.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainSwitchCategory
    {
        public long CategoryID { get; set; }
        public string CategoryName { get; set; }
        public int Sequence { get; set; }
        public string DomainIDs { get; set; }
        public bool ActiveFlag { get; set; }
        public List<ClsDomainSwitchList> domainSwitch { get; set; }
    }
}
