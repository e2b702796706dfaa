/*
 * One category or complexity entry with sequence and cut-off; categoryOrComplexity says which kind
 * it is.
 */
namespace Galravia.API.Entity.Assessment
{
    public class ClsCategoryAndComplexity
    {
        public long id { get; set; }
        public string name { get; set; }
        public int sequence { get; set; }
        public int cutOff { get; set; }
        public string categoryOrComplexity { get; set; }
    }
}
