/*
 * Bundles course page data: orientation, hover tooltip and button heading texts, the page list, a
 * DataSet of dynamic property data, and the engine script files and JSON objects.
 */
using System.Collections.Generic;
using System.Data;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CoursePageJSONData
    {
        public OrientationTxt objOrientationTxt { get; set; }
        public hoverToolTxt objhoverToolTxt { get; set; }
        public buttonheadingtext objbuttonheadingtext { get; set; }
        public List<CoursePage> objCoursePageList { get; set; }
        /// <summary>
        /// The DataSet is untyped, so its tables and columns are known only by name at run time.
        /// </summary>
        public DataSet dsDynamicPropertyData { get; set; }
        public List<CourseEngineJSFile> objJSFileList { get; set; }
        public List<CourseEngineJSONObject> objJSONObjectList { get; set; }
    }
}
