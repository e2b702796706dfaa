/*
 * Two search-text strings side by side, one for the user and one for the domain.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsUserMostSearchedText
    {
        public string UserMostSearchedText { get; set; }
        public string DomainMostSearchedText { get; set; }
    }
}
