/*
 * Request that carries its own List of ClsRequest, so requests can nest; UserIDs is one string
 * rather than a list, and the nested list is null until set.
 */
namespace Galravia.API.Entity.Training
{
    public class ClsRequest
    {
        public List<ClsRequest> Request { get; set; }
        public long DomainID { get; set; }
        public long TrainingID { get; set; }
        public string UserIDs { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string FilePath { get; set; }
        public string ManagerStatus { get; set; }
        public string ManagerRemark { get; set; }
    }
}
