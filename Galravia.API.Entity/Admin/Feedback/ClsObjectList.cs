/*
 * Describes one object by ID, Ref_FF_ID, name and type, with a nested ManagerFeedBack list that is
 * null until assigned.
 */
using System.Collections.Generic;

namespace Galravia.API.Entity.Admin.Feedback
{
    public class ClsObjectList
    {
        public long ObjectID { get; set; }
        public long Ref_FF_ID { get; set; }
        public string ObjectName { get; set; }
        public string ObjectType { get; set; }
        public List<ClsManagerFeedBackList> ManagerFeedBack { get; set; }
    }
}
