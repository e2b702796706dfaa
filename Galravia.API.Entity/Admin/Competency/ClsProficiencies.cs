/*
 * Pairs a proficiency's code with its name, both as plain strings.
 */
namespace Galravia.API.Entity.Admin.Competency
{
    public class ClsProficiencies
    {
        public string proficiencyCode { get; set; }
        public string proficiencyName { get; set; }
    }
}
