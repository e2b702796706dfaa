/*
 * Maps an object type to parameter and parameter-data codes held as Guid values, with two field
 * values and a parameter id and value.
 */
namespace Galravia.API.Entity.Admin.Assessment
{
    public class ParametersMapping
    {
        public string ObjectType { get; set; }
        public Guid ObjectParameterCode { get; set; }
        public Guid ObjectParameterDataCode { get; set; }
        public string FieldValue { get; set; }
        public string FieldValue1 { get; set; }
        public long ParameterID { get; set; }
        public string ParameterValue { get; set; }
    }
}
