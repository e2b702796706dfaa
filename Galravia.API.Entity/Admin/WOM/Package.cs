/*
 * Describes one package: the customer and config setting it is tied to, a course name, a numeric
 * course code and course path, and an active flag.
 */
using System;

namespace Galravia.API.Entity.Admin.WOM
{
    public class Package
    {
        public Guid? Package_Code { get; set; }
        public string CustomerName { get; set; }
        public string ConfigSettingName { get; set; }
        public Guid? Customer_Code { get; set; }
        public string Course_Path { get; set; }
        public string CourseName { get; set; }
        public long Course_Code { get; set; }
        public bool Is_Active { get; set; }
    }
}
