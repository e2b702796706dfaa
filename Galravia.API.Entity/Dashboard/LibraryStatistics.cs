/*
 * Holds one domain's download figures: downloaded and never-downloaded counts with their
 * percentages, and the assignment count. No value is computed here.
 */
namespace Galravia.API.Entity.Dashboard
{
    public class LibraryStatistics
    {
        public long DomainID { get; set; }
        public string DomainName { get; set; }
        public int Download { get; set; }
        public int Assignments { get; set; }
        public double DownloadPercentage { get; set; }
        public int NeverDownload { get; set; }
        public double NeverDownloadPercentage { get; set; }
    }
}
