/*
 * Repository settings for one asset category in a domain: size limits per media kind, optional
 * height and width, allowed extensions, and display, library, active and usage flags.
 */
namespace Galravia.API.Entity.Admin.Asset
{
    public class ClsAssetRepoConfig
    {
        public long Ref_AssetRepoConfig_Id { get; set; }
        public string CategoryName { get; set; }
        public string CategoryIdentifier { get; set; }
        public bool IsDominReference { get; set; }
        public bool IsSavetoLibrary { get; set; }
        public long? Height { get; set; }
        public long? Width { get; set; }
        /// <summary>
        /// Size limits are nullable decimals, so null means no limit was given, which differs from
        /// a limit of zero.
        /// </summary>
        public decimal? maxImageSize { get; set; }
        public decimal? maxAudioSize { get; set; }
        public decimal? maxVideoSize { get; set; }
        public decimal? maxDocumentSize { get; set; }
        public bool IsfloatImageSize { get; set; }
        public string ExtensionAllowed { get; set; }
        public bool IsAuthorInfoDisplay { get; set; }
        public bool IsActive { get; set; }
        public bool IsUsed { get; set; }
        public long Ref_Domain_Id { get; set; }
        /// <summary>
        /// Flag is a plain string whose values are not checked here.
        /// </summary>
        public string Flag { get; set; }
    }
}
