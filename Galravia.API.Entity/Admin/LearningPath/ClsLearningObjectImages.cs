namespace Galravia.API.Entity.Admin.LearningPath
{
    public class ClsLearningObjectImages
    {
        public string ObjectType { get; set; }
        public string ObjectID { get; set; }
        public string ImageUrl { get; set; }
        public string ImagePixel { get; set; }
    }
}
