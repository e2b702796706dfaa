/*
 * A competency code and name with its list of ClsAdminProficiency entries, which stays null until
 * assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Master
{
    public class ClsAdminCompetency
    {
        public string competencyCode { get; set; }
        public string competencyName { get; set; }
        public List<ClsAdminProficiency> proficiency { get; set; }
    }
}
