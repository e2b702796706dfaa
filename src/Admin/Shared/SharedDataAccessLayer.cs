using System;
using System.Data;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Shared;

namespace Galravia.API.DataAccessLayer.Admin.Shared
{
    /// <summary>
    /// The admin-side object mappings shared by the authoring classes (assessments, learning paths):
    /// the images and the translations of a learning object. The callers do not await, so both
    /// methods run synchronously and return the procedure's scalar as text.
    /// </summary>
    public class SharedDataAccessLayer : IDisposable
    {
        IConfiguration _configuration;

        public SharedDataAccessLayer(IConfiguration iconfiguration)
        {
            _configuration = iconfiguration;
        }

        /// <summary>
        /// Saves one image of a learning object, keyed by object type and object ID (as text).
        /// </summary>
        public string AddModifyLearningObjectImages(string UserCode, ClsLearningObjectImages ObjImages)
        {
            DBParameterCollection paramCol = new DBParameterCollection();
            paramCol.Add(new DBParameter("@DomainID", ObjImages.DomainID, DbType.Int64));
            paramCol.Add(new DBParameter("@ObjectType", ObjImages.ObjectType, DbType.String));
            paramCol.Add(new DBParameter("@ObjectID", ObjImages.ObjectID, DbType.String));
            paramCol.Add(new DBParameter("@ImageUrl", ObjImages.ImageUrl, DbType.String));
            paramCol.Add(new DBParameter("@ImagePixel", ObjImages.ImagePixel, DbType.String));
            paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
            return Convert.ToString(new MSSqlDBHelper(_configuration).ExecuteScalar(Constants.AddModifyLearningObjectImages, paramCol, CommandType.StoredProcedure));
        }

        /// <summary>
        /// Saves one translation (name, description, image) of a learning object in a language.
        /// </summary>
        public string AddModifyObjectLanguageMapping(string UserCode, ClsObjectLanguageMapping ObjObjectLanguage)
        {
            DBParameterCollection paramCol = new DBParameterCollection();
            paramCol.Add(new DBParameter("@Ref_Domain_ID", ObjObjectLanguage.DomainID, DbType.Int64));
            paramCol.Add(new DBParameter("@Ref_Language_ID", ObjObjectLanguage.LanguageID, DbType.Int64));
            paramCol.Add(new DBParameter("@ObjectType", ObjObjectLanguage.ObjectType, DbType.String));
            paramCol.Add(new DBParameter("@ObjectCodeOrID", ObjObjectLanguage.ObjectCodeOrID, DbType.String));
            paramCol.Add(new DBParameter("@ObjectName", ObjObjectLanguage.ObjectName, DbType.String));
            paramCol.Add(new DBParameter("@Description", ObjObjectLanguage.Description, DbType.String));
            paramCol.Add(new DBParameter("@ImageUrl", ObjObjectLanguage.ImageUrl, DbType.String));
            paramCol.Add(new DBParameter("@UserCode", UserCode, DbType.String));
            return Convert.ToString(new MSSqlDBHelper(_configuration).ExecuteScalar(Constants.AddModifyObjectLanguageMapping, paramCol, CommandType.StoredProcedure));
        }

        public void Dispose()
        {
        }
    }
}
