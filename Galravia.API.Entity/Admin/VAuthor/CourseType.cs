/*
 * Describes one course type by its Guid code, display name, identifier string and image URL.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseType
    {
        public Guid CourseTypeCode { get; set; }
        public string CourseTypeName { get; set; }
        public string CourseTypeIdentifier { get; set; }
        public string ImageURL { get; set; }
    }
}
