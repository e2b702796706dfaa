/*
 * One language of a course, with its names, the lunch_txt1 to lunch_txt3 and lunch_txt_btn texts,
 * loading_content and a default flag.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseLanguage
    {
        public Guid CourseCode { get; set; }
        public string LanguageCode { get; set; }
        public string LanguageName { get; set; }
        public string LocalLanguageName { get; set; }
        public string lunch_txt1 { get; set; }
        public string lunch_txt2 { get; set; }
        public string lunch_txt3 { get; set; }
        public string lunch_txt_btn { get; set; }
        public string loading_content { get; set; }
        /// <summary>
        /// Nothing here stops two languages of one course from both being marked default.
        /// </summary>
        public bool IsDefault { get; set; }
    }
}
