/*
 * Carries an object ID string, a domain, an object type, a creator ID and a flag.
 */
namespace Galravia.API.Entity.Admin.Forum
{
    public class adminActivityBO
    {
        public string Ref_Object_Id { get; set; }
        public long Ref_Domain_Id { get; set; }
        public string Object_Type { get; set; }
        public long Created_By { get; set; }
        public string Flag { get; set; }
    }
}
