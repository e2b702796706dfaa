/*
 * Links an event and a template to an object, by type and ID, with its configuration source,
 * reference point, an absolute date string and an int day offset.
 */
using System;

namespace Galravia.API.Entity.Admin.Shared
{
    public class ClsObjectTemplateList
    {
        public string ConfigureFrom { get; set; }
        public string EventType { get; set; }
        public string ObjectType { get; set; }
        public string ObjectID { get; set; }
        public Guid EventCode { get; set; }
        public string EventName { get; set; }
        public Guid TemplateCode { get; set; }
        public string TemplateName { get; set; }
        public string ReferencePoint { get; set; }
        public string AbsoluteDate { get; set; }
        /// <summary>
        /// An int that defaults to 0 when not given; AbsoluteDate is a separate string with no
        /// check between the two.
        /// </summary>
        public int DaysFormDate { get; set; }
        public long DomainID { get; set; }
    }
}
