/*
 * Metadata for one uploaded image or asset in a domain: URL, tags, library flags, file details,
 * optional dimensions, thumbnails, alt text and uploader. Width and height are nullable longs,
 * while FileSize is a string.
 */
using System;

namespace Galravia.API.Entity.Admin.Asset
{
    public class ClsLIImage
    {
        public long Ref_Domain_ID { get; set; }
        public long Ref_LIImage_Id { get; set; }
        public string ObjectType { get; set; }
        public string ImageUrl { get; set; }
        public string Tags { get; set; }
        public bool IsSaveToLibrary { get; set; }
        public bool IsSaveToGlobalLibrary { get; set; }
        public string FileName { get; set; }
        public string FileSize { get; set; }
        public string FileType { get; set; }
        public string AssetType { get; set; }
        public bool IsResolutionMatch { get; set; }
        public long? ImageWidth { get; set; }
        public long? ImageHeight { get; set; }
        public string imgThumbnail { get; set; }
        public string videoThumbnail { get; set; }
        public string AltText { get; set; }
        public bool IsActive { get; set; }
        public string Extension { get; set; }
        public string UserFullName { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime UploadedDate { get; set; }
        public string UserPhoto { get; set; }
    }
}
