/*
 * Wraps a list of question sequence entries; the list is null until set.
 */
namespace Galravia.API.Entity.Admin.FAQ
{
    public class ClsSequenceList
    {
        public List<ClsSequence> Sequence { get; set; }
    }
}
