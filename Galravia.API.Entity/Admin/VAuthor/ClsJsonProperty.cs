namespace Galravia.API.Entity.Admin.VAuthor
{
    public class ClsJsonProperty
    {
        public Guid JsonFileCode { get; set; }
        public Guid JsonPropertyCode { get; set; }
        public string JsonPropertyName { get; set; }
        public string PropertyDescription { get; set; }
        public string DisplaySequence { get; set; }
        public string DataTypeId { get; set; }
    }
}
