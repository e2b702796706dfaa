/*
 * Competency row for one object; Color is free text, and ObjectID is numeric while ObjectType is a
 * string.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsUserObjectCompetency
    {
        public long ObjectID { get; set; }
        public string ObjectType { get; set; }
        public string CompetencyType { get; set; }
        public string CompetencyName { get; set; }
        public string ProficiencyName { get; set; }
        public string Color { get; set; }
    }
}
