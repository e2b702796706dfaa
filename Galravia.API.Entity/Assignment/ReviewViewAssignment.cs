/*
 * Groups an assignment id, name and creation time with a list of UserList entries.
 */
using System;
using System.Collections.Generic;

namespace Galravia.API.Entity.Assignment
{
    public class ReviewViewAssignment
    {
        public long? Ref_Assignment_ID { get; set; }
        public string Ref_Assignment_Name { get; set; }
        public DateTime CreatedDatetime { get; set; }
        public List<UserList> ListUserList { get; set; }
    }
}
