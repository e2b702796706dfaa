/*
 * Describes a change of position: each current value (parent section, sequence, page index,
 * section index) has a matching new one, alongside course, page, action type, domain and language.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class CourseAuthoringSequence
    {
        public long newSectionParentId { get; set; }
        public long curSectionParentId { get; set; }
        /// <summary>
        /// The sequences are double, so a new position can fall between two existing whole numbers.
        /// </summary>
        public double curSequence { get; set; }
        public double newSequence { get; set; }
        public int curpageIndex { get; set; }
        public int newpageIndex { get; set; }
        public int newsectionIndex { get; set; }
        public int curSectionIndex { get; set; }
        public Guid CourseCode { get; set; }
        public long Id { get; set; }
        public Guid PageCode { get; set; }
        public string actionType { get; set; }
        public long Ref_Domain_Id { get; set; }
        public string LanguageCode { get; set; }
    }
}
