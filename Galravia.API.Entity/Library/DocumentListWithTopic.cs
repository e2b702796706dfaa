/*
 * Holds topics and documents as two separate lists in one object.
 */
using Galravia.API.Entity.Shared;
using System.Collections.Generic;

namespace Galravia.API.Entity.Library
{
    public class DocumentListWithTopic
    {
        public List<ClsTopicList> topicList { get; set; }
        public List<ClsDocumentList> documentList { get; set; }
    }
}
