/*
 * A script file of the course engine, with its path, dynamic and active flags, and the JSON
 * objects listed under it.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseEngineJSFile
    {
        public Guid jsFileCode { get; set; }
        public string jsFileName { get; set; }
        public string jsFilePath { get; set; }
        public bool IsDynamic { get; set; }
        public bool IsActive { get; set; }
        public List<CourseEngineJSONObject> objJSONObjectList { get; set; }
    }
}
