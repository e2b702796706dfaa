/*
 * Groups graded and ungraded assignment rows under one user; the list stays null until it is
 * assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Assignment
{
    public class UserList
    {
        public long? UserID { get; set; }
        public string Ref_Username { get; set; }
        public List<UserGradedNonGradedList> ListUserGradedNonGradedList { get; set; }
    }
}
