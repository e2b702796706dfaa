/*
 * Registers a learning path's image through the shared layer: one private helper copies the URL
 * and pixel size into a new image object keyed to the path and hands it to SharedDataAccessLayer.
 */
using System;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.LearningPath;
using Galravia.API.Entity.Admin.Shared;
using Galravia.API.DataAccessLayer.Admin.Shared;

namespace Galravia.API.DataAccessLayer.Admin.LearningPath
{
    public partial class LearningPathDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Ref_LP_ID becomes the ObjectID as text, so 42 is stored as "42", under ObjectType
        /// "LearningPath"; the domain and user code come from the path details, not the image.
        /// </summary>
        private void AddModifyLearningPathImagesValue(ClsLearningPathDetails ObjLearningPath, ClsLearningObjectImages objCourseImages, long Ref_LP_ID)
        {
            SharedDataAccessLayer objSharedDataAccessLayer = new SharedDataAccessLayer(_configuration);
            ClsLearningObjectImages objLOImages = new ClsLearningObjectImages();
            objLOImages.DomainID = ObjLearningPath.domainID;
            objLOImages.ObjectType = "LearningPath";
            objLOImages.ObjectID = Convert.ToString(Ref_LP_ID);
            objLOImages.ImageUrl = objCourseImages.ImageUrl;
            objLOImages.ImagePixel = objCourseImages.ImagePixel;
            objSharedDataAccessLayer.AddModifyLearningObjectImages(ObjLearningPath.userCode, objLOImages);
        }
    }
}
