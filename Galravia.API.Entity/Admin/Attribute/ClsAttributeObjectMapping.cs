/*
 * Wraps a list of ObjectMapping entries so they are sent together; null until assigned.
 */
namespace Galravia.API.Entity.Admin.Attribute
{
    public class ClsAttributeObjectMapping
    {
        public List<ObjectMapping> objectMapping { get; set; }
    }
}
