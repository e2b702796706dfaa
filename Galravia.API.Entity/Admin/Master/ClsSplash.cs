/*
 * Holds one splash screen's settings: name, text, upload type and attachment, type, frequency,
 * expiry, status, view mode, full-screen and mandatory flags, and a domain key.
 */
namespace Galravia.API.Entity.Admin.Master
{
    public class ClsSplash
    {
        public long splashID { get; set; }
        public string splashName { get; set; }
        public string splashText { get; set; }
        public string uploadType { get; set; }
        public string uploadAttachment { get; set; }
        public string splashType { get; set; }
        public string frequency { get; set; }
        /// <summary>
        /// splashExpiry is a string rather than a date, and PPRTime is an int that is 0 when unset.
        /// </summary>
        public string splashExpiry { get; set; }
        public bool status { get; set; }
        public string viewMode { get; set; }
        public bool fullScreen { get; set; }
        public bool isSplashMandatory { get; set; }
        public bool IsConfete { get; set; }
        public int PPRTime { get; set; }
        public long domain_ID { get; set; }
    }
}
