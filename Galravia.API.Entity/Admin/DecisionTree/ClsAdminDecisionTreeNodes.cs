namespace Galravia.API.Entity.Admin.DecisionTree
{
    public class ClsAdminDecisionTreeNodes
    {
        public object title { get; set; }
        public object info { get; set; }
        public object attachment { get; set; }
        public string expanded { get; set; }
        public string AttachInfo { get; set; }
        public string AttachLibDoc { get; set; }
        public string AttachFAQ { get; set; }
        public string AttachDT { get; set; }
        public string id { get; set; }
        public IsEnableControlFooter IsEnableControlFooter { get; set; }
        public IsBody IsBody { get; set; }
        public IsAction IsAction { get; set; }
        public IsBookmark IsBookmark { get; set; }
        public IsLikeComment IsLikeComment { get; set; }
        public IsCopyButton IsCopyButton { get; set; }
        public IsResolveButton IsResolveButton { get; set; }
        public IsEscalateButton IsEscalateButton { get; set; }
        public List<Children> children { get; set; }
    }
}
