/*
 * Pairs a data type name with its integer id, nothing more.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class DBDataType
    {
        public string DataType { get; set; }
        public int DataTypeId { get; set; }
    }
}
