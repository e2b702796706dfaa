/*
 * Ties an event code on an object type to a template code, with timing given either as an absolute
 * date string or as a day count from a reference point.
 */
namespace Galravia.API.Entity.Admin.AssignmentManagement
{
    public class TemplateMapping
    {
        public long DomainID { get; set; }
        public string ConfigureFrom { get; set; }
        public string ObjectType { get; set; }
        public string EventType { get; set; }
        public Guid EventCode { get; set; }
        public Guid TemplateCode { get; set; }
        public string ReferencePoint { get; set; }
        public string AbsoluteDate { get; set; }
        /// <summary>
        /// DaysFormDate is an int, so 0 is both its default and a usable offset; the type cannot
        /// show whether it was supplied.
        /// </summary>
        public int DaysFormDate { get; set; }
        public string ObjectID { get; set; }
        public string ConfigureCode { get; set; }
        public long TemplateID { get; set; }
        public long PageTemplateID { get; set; }
        public long PageTypeID { get; set; }
    }
}
