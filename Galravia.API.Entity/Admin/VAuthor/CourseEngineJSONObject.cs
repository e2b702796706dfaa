/*
 * Binds a JSON file to a script file under a variable name, with a parent JSON file code and flags
 * for object variables and activity.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseEngineJSONObject
    {
        public Guid jsFileCode { get; set; }
        public Guid JsonFileCode { get; set; }
        public Guid JsonFileParentCode { get; set; }
        public string JsonFileName { get; set; }
        public string VariableName { get; set; }
        public bool IsVariableObject { get; set; }
        public bool IsActive { get; set; }
    }
}
