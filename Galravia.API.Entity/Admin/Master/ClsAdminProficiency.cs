/*
 * A proficiency as a code and a name, both plain strings.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsAdminProficiency
    {
        public string proficiencyCode { get; set; }
        public string proficiencyName { get; set; }
    }
}
