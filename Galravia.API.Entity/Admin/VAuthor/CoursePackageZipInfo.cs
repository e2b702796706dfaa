/*
 * Tracks a course zip package request: who asked and when, a processed flag, the completion time
 * held as text, and a message.
 */
using System;

namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CoursePackageZipInfo
    {
        public Guid CourseCode { get; set; }
        public string RequestedBy { get; set; }
        public DateTime RequestedOn { get; set; }
        public bool IsProcessed { get; set; }
        public string RequestCompletedOn { get; set; }
        public string RequestMessage { get; set; }
    }
}
