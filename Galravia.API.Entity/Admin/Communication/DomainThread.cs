/*
 * Pairs a domain id with a numeric ThreadID and an Identifier string.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class DomainThread
    {
        public long DomainID { get; set; }
        /// <summary>
        /// ThreadID is a long here, unlike the string ThreadID of CampaingThreadCount.
        /// </summary>
        public long ThreadID { get; set; }
        public string Identifier { get; set; }
    }
}
