/*
 * Describes one parameter: its identifier, name, data, description, two field values and sequence,
 * and whether it is a field, a range or compulsory.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsObjectParameterDataList
    {
        public string ParameterIdentifier { get; set; }
        public string ParameterName { get; set; }
        public string ParameterData { get; set; }
        public string Description { get; set; }
        public string FieldValue { get; set; }
        public string FieldValue1 { get; set; }
        public int Sequence { get; set; }
        public bool IsField { get; set; }
        public bool IsRange { get; set; }
        public bool IsCompulsory { get; set; }
    }
}
