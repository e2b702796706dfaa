/*
 * Holds one assessment category under a parent id, and its nullable categoryID keeps null distinct
 * from 0.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ClsAssessCategory
    {
        public long domainID { get; set; }
        public long? categoryID { get; set; }
        public long parent_ID { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string response { get; set; }
    }
}
