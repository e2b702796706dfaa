/*
 * Records an uploaded file's name and path with its domain, a Flag string and the uploading user's
 * code.
 */
using System;

namespace Galravia.API.Entity.Admin.Communication
{
    public class MediaUploader
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public long Ref_Domain_Id { get; set; }
        public string Flag { get; set; }
        public string UserCode { get; set; }
        /// <summary>
        /// A real DateTime, unlike the string audit times in most models here.
        /// </summary>
        public DateTime CreatedDatetime { get; set; }
    }
}
