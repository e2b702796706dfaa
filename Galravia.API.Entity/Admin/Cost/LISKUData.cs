/*
 * Pairs a domain id with a list of mapping code strings.
 */
namespace Galravia.API.Entity.Admin.Cost
{
    public class LISKUData
    {
        public long domainID { get; set; }
        public List<string> mappingCodes { get; set; }
    }
}
