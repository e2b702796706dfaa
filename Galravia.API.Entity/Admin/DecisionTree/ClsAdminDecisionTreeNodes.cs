/*
 * Defines one decision-tree node with display content, attachment strings and nullable per-button
 * flags. Its children list holds the derived Children type, which inherits this same list, so
 * nodes nest to any depth.
 */
namespace Galravia.API.Entity.Admin.DecisionTree
{
    public class ClsAdminDecisionTreeNodes
    {
        /// <summary>
        /// Typed as object so any value fits; info and attachment below work the same way.
        /// </summary>
        public object title { get; set; }
        public object info { get; set; }
        public object attachment { get; set; }
        public string expanded { get; set; }
        public string AttachInfo { get; set; }
        public string AttachLibDoc { get; set; }
        public string AttachFAQ { get; set; }
        public string AttachDT { get; set; }
        public string id { get; set; }
        /// <summary>
        /// Nullable bools here and below keep null apart from false.
        /// </summary>
        public bool? IsEnableControlFooter { get; set; }
        public bool? IsBody { get; set; }
        public bool? IsAction { get; set; }
        public bool? IsBookmark { get; set; }
        public bool? IsLikeComment { get; set; }
        public bool? IsCopyButton { get; set; }
        public bool? IsResolveButton { get; set; }
        public bool? IsEscalateButton { get; set; }
        public List<Children> children { get; set; }
    }
}
