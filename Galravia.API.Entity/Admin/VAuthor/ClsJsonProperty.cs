/*
 * Describes one property of a JSON file, with a description, a display order number and a numeric
 * data type id.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class ClsJsonProperty
    {
        public Guid JsonFileCode { get; set; }
        public Guid JsonPropertyCode { get; set; }
        public string JsonPropertyName { get; set; }
        public string PropertyDescription { get; set; }
        public int DisplaySequence { get; set; }
        public int DataTypeId { get; set; }
    }
}
