/*
 * Provides the admin asset features with database access: saving and listing image mappings,
 * running bulk actions on them, reading and writing asset repository configuration, and loading
 * integration platform filters. Each public method builds a DBParameterCollection, creates its own
 * MSSqlDBHelper from the stored configuration, and runs one stored procedure on a thread-pool
 * thread through Task.Run. It then maps the scalar or the returned tables onto entity objects. The
 * only state the methods share is the configuration, so they can be called in any order. The save
 * methods turn a positive scalar plus the incoming id into a status string, and the list methods
 * return an empty list when no rows come back.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Asset;

namespace Galravia.API.DataAccessLayer.Admin.Asset
{
    /// <summary>
    /// Holds nothing but the configuration between calls; every database call gets a fresh helper
    /// inside the method that uses it.
    /// </summary>
    public class AssetDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Passed to every MSSqlDBHelper this class creates; it is set once in the constructor and
        /// never replaced.
        /// </summary>
        private IConfiguration _configuration;

        public AssetDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;

        }

        /// <summary>
        /// Inserts or updates one image mapping and reports which one happened. Ref_LIImage_Id
        /// chooses the wording: 0 means added and a positive value means updated. Example: id 0
        /// with scalar 7 gives "LIIMAGEADDED", and id 12 with scalar 1 gives "LIIMAGEUPDATED". A
        /// scalar of 0 or less, or a negative id, leaves the empty string.
        /// </summary>
        public async Task<string> AddModifyLIImageMapping(string UserCode, ClsLIImage ObjDefaultImage)
        {

            string Result = "";
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;


                param = new DBParameter("@Ref_Domain_ID", ObjDefaultImage.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);

                // The procedure's @LIImageID comes from Ref_LIImage_Id, the same value the status
                // check below reads, so the two always agree on insert versus update.
                param = new DBParameter("@LIImageID", ObjDefaultImage.Ref_LIImage_Id, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@ObjectType", ObjDefaultImage.ObjectType, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@ImageUrl", ObjDefaultImage.ImageUrl, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Tags", ObjDefaultImage.Tags, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@IsSaveToLibrary", ObjDefaultImage.IsSaveToLibrary, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@IsSaveToGlobalLibrary", ObjDefaultImage.IsSaveToGlobalLibrary, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@FileName", ObjDefaultImage.FileName, DbType.String);
                paramCol.Add(param);

                // FileSize is sent as text, not as a number, matching the string it is read back
                // as in GetLIImageList.
                param = new DBParameter("@FileSize", ObjDefaultImage.FileSize, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@FileType", ObjDefaultImage.FileType, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@AssetType", ObjDefaultImage.AssetType, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@IsResolutionMatch", ObjDefaultImage.IsResolutionMatch, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@ImageWidth", ObjDefaultImage.ImageWidth, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@ImageHeight", ObjDefaultImage.ImageHeight, DbType.Int64);
                paramCol.Add(param);
                
                param = new DBParameter("@imgThumbnail", ObjDefaultImage.imgThumbnail, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@videoThumbnail", ObjDefaultImage.videoThumbnail, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@AltText", ObjDefaultImage.AltText, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@IsActive", ObjDefaultImage.IsActive, DbType.Boolean);
                paramCol.Add(param);

                // The acting user comes from the method argument, not from the entity, so a caller
                // cannot pass it inside ClsLIImage.
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);


                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                // Task.Run moves the synchronous helper call onto the thread pool, so the calling
                // thread is not blocked, but the database I/O itself stays synchronous. If the
                // scalar is null, Convert.ToInt64 yields 0 and the result stays empty.
                Int64 count = System.Convert.ToInt64(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyLIImageMapping]", paramCol, System.Data.CommandType.StoredProcedure)));

                // Both branches require a positive count; only the id sign tells them apart.
                if (count > 0 && ObjDefaultImage.Ref_LIImage_Id == 0)
                {
                    Result = "LIIMAGEADDED";
                }
                else if (count > 0 && ObjDefaultImage.Ref_LIImage_Id > 0)
                {
                    Result = "LIIMAGEUPDATED";
                }

                return Result;

            }
            catch (Exception)
            {
                // The bare throw passes the original exception and its stack trace to the caller
                // unchanged. The same pattern closes every method in this class.
                throw;
            }
        }

        /// <summary>
        /// Lists image mappings for a domain. The user code and IsAdmin flag go to the procedure,
        /// which decides any filtering; this method only maps the first result table.
        /// </summary>
        public async Task<List<ClsLIImage>> GetLIImageList(string UserCode, Int64 DomainID, Boolean IsAdmin)
        {


            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;

                param = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@IsAdmin", IsAdmin, DbType.Boolean);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                DataSet dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetLIImageList]", paramCol, System.Data.CommandType.StoredProcedure));

                // Starting with an empty list means callers get an empty list, never null, when
                // the DataSet is null or has no rows.
                List<ClsLIImage> Result = new List<ClsLIImage>();
                if (dataSet != null)
                {
                    // Tables[0] is indexed without a count check, so the procedure must return at
                    // least one result set whenever the DataSet is not null.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        Result = (from row in dataSet.Tables[0].AsEnumerable()
                                  select new ClsLIImage
                                  {
                                      // Several column names differ from the property names:
                                      // Ref_LIDefaultImage_ID fills Ref_LIImage_Id, ImageTag fills
                                      // Tags, and User_Photo fills UserPhoto. Field<T> with a
                                      // non-nullable type such as Int64, Boolean or DateTime
                                      // throws if the column holds DBNull. Only ImageWidth and
                                      // ImageHeight are read as nullable. A missing column also
                                      // throws.
                                      Ref_LIImage_Id = row.Field<Int64>("Ref_LIDefaultImage_ID"),
                                      ObjectType = row.Field<string>("ObjectType"),
                                      ImageUrl = row.Field<string>("ImageUrl"),
                                      Extension = row.Field<string>("Extension"),
                                      Tags = row.Field<string>("ImageTag"),
                                      IsSaveToLibrary = row.Field<Boolean>("IsSaveToLibrary"),
                                      IsSaveToGlobalLibrary = row.Field<Boolean>("IsSaveToGlobalLibrary"),
                                      IsActive = row.Field<Boolean>("IsActive"),
                                      FileName = row.Field<string>("FileName"),
                                      FileSize = row.Field<string>("FileSize"),
                                      FileType = row.Field<string>("FileType"),
                                      UserFullName = row.Field<string>("UserFullName"),
                                      UploadedDate = row.Field<DateTime>("UploadedDate"),
                                      AssetType = row.Field<string>("AssetType"),
                                      IsResolutionMatch = row.Field<Boolean>("IsResolutionMatch"),
                                      ImageWidth = row.Field<Int64?>("ImageWidth"),
                                      ImageHeight = row.Field<Int64?>("ImageHeight"),
                                      UserPhoto = row.Field<string>("User_Photo"),
                                      AltText = row.Field<string>("AltText"),
                                      imgThumbnail = row.Field<string>("ImgThumbnail"),
                                      videoThumbnail = row.Field<string>("VideoThumbnail")

                                  }).ToList();
                    }
                }
                return Result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Applies one action to several image mappings at once, sending the ID string and the
        /// action as text. It returns one item per result row, pairing a name with the procedure's
        /// response.
        /// </summary>
        public async Task<List<ClsManageLIImage>> ManageLIImage(string UserCode, ClsManageLIImage ObjDefaultImage)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;

                param = new DBParameter("@Ref_Domain_ID", ObjDefaultImage.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);

                // The entity's LIDefaultImageIDs string is passed as-is to @LIImageIDs; any
                // splitting of the list happens in the procedure.
                param = new DBParameter("@LIImageIDs", ObjDefaultImage.LIDefaultImageIDs, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Action", ObjDefaultImage.Action, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                DataSet dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[ManageLIImageMapping]", paramCol, System.Data.CommandType.StoredProcedure));

                List<ClsManageLIImage> Result = new List<ClsManageLIImage>();
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        Result = (from row in dataSet.Tables[0].AsEnumerable()
                                  select new ClsManageLIImage
                                  {
                                      // The result reuses LIDefaultImageIDs to carry the row's
                                      // Name column, so on output that property holds a per-row
                                      // name rather than the ID list that was sent.
                                      LIDefaultImageIDs = row.Field<string>("Name"),
                                      Response = row.Field<string>("Response"),
                                  }).ToList();
                    }
                }
                return Result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads asset repository configuration rows for a domain. Unlike the image list, no user
        /// code is sent, only the domain and the admin flag.
        /// </summary>
        public async Task<List<ClsAssetRepoConfig>> GetAssetRepositoryConfig(Int64 DomainID, Boolean IsAdmin)
        {


            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;

                param = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@IsAdmin", IsAdmin, DbType.Boolean);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                DataSet dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[USP_GetAssetRepositoryConfiguration]", paramCol, System.Data.CommandType.StoredProcedure));

                List<ClsAssetRepoConfig> Result = new List<ClsAssetRepoConfig>();
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        Result = (from row in dataSet.Tables[0].AsEnumerable()
                                  select new ClsAssetRepoConfig
                                  {
                                      // The Id column fills Ref_AssetRepoConfig_Id, and the
                                      // IsSaveToLibrary column fills IsSavetoLibrary. Height,
                                      // Width and the four max sizes are read as nullable, so
                                      // NULLs there map to null. Every Boolean column must be
                                      // non-null or Field<Boolean> throws.
                                      Ref_AssetRepoConfig_Id = row.Field<Int64>("Id"),
                                      CategoryName = row.Field<string>("CategoryName"),
                                      CategoryIdentifier = row.Field<string>("CategoryIdentifier"),
                                      IsDominReference = row.Field<Boolean>("IsDominReference"),
                                      IsSavetoLibrary = row.Field<Boolean>("IsSaveToLibrary"),
                                      Height = row.Field<Int64?>("Height"),
                                      Width = row.Field<Int64?>("Width"),
                                      maxImageSize = row.Field<decimal?>("maxImageSize"),
                                      maxAudioSize = row.Field<decimal?>("maxAudioSize"),
                                      maxVideoSize = row.Field<decimal?>("maxVideoSize"),
                                      maxDocumentSize = row.Field<decimal?>("maxDocumentSize"),
                                      IsfloatImageSize = row.Field<Boolean>("IsfloatImageSize"),
                                      ExtensionAllowed = row.Field<string>("ExtensionAllowed"),
                                      IsAuthorInfoDisplay = row.Field<Boolean>("IsAuthorInfoDisplay"),
                                      IsActive = row.Field<Boolean>("IsActive"),
                                      IsUsed = row.Field<Boolean>("IsUsed")

                                  }).ToList();
                    }
                }
                return Result;
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Inserts or updates one repository configuration row, following the same status pattern
        /// as AddModifyLIImageMapping. Example: Ref_AssetRepoConfig_Id 0 with scalar 3 gives
        /// "ASSETCONFIGURATIONDONE", and id 9 with scalar 1 gives "ASSETCONFIGURATIONUPDATED".
        /// Otherwise it returns the empty string.
        /// </summary>
        public async Task<string> AddModifyAssetRepositoryMapping(string UserCode,  ClsAssetRepoConfig ObjAssetRepoConfig)
        {
            string Result = "";
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;


                param = new DBParameter("@AssetConfigId", ObjAssetRepoConfig.Ref_AssetRepoConfig_Id, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@CategoryName", ObjAssetRepoConfig.CategoryName, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@CategoryIdentifier", ObjAssetRepoConfig.CategoryIdentifier, DbType.String);
                paramCol.Add(param);

                // The entity property IsDominReference feeds the parameter @IsDomainReference;
                // renaming either side must keep this pairing.
                param = new DBParameter("@IsDomainReference", ObjAssetRepoConfig.IsDominReference, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@Height", ObjAssetRepoConfig.Height, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@Width", ObjAssetRepoConfig.Width, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@IsSavetoLibrary", ObjAssetRepoConfig.IsSavetoLibrary, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@IsAuthorInfoDisplay", ObjAssetRepoConfig.IsAuthorInfoDisplay, DbType.Boolean);
                paramCol.Add(param);                

                param = new DBParameter("@ExtensionAllowed", ObjAssetRepoConfig.ExtensionAllowed, DbType.String);
                paramCol.Add(param);
                
                // The four size limits go as Decimal, matching the nullable decimal columns
                // GetAssetRepositoryConfig reads back.
                param = new DBParameter("@maxImageSize", ObjAssetRepoConfig.maxImageSize, DbType.Decimal);
                paramCol.Add(param);

                param = new DBParameter("@maxAudioSize", ObjAssetRepoConfig.maxAudioSize, DbType.Decimal);
                paramCol.Add(param);

                param = new DBParameter("@maxVideoSize", ObjAssetRepoConfig.maxVideoSize, DbType.Decimal);
                paramCol.Add(param);

                param = new DBParameter("@maxDocumentSize", ObjAssetRepoConfig.maxDocumentSize, DbType.Decimal);
                paramCol.Add(param);

                param = new DBParameter("@IsfloatImageSize", ObjAssetRepoConfig.IsfloatImageSize, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@IsUsed", ObjAssetRepoConfig.IsUsed, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@IsActive", ObjAssetRepoConfig.IsActive, DbType.Boolean);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                // The domain id is added after the user code; the parameters are named, so their
                // order in the collection does not set their meaning.
                param = new DBParameter("@Ref_Domain_Id", ObjAssetRepoConfig.Ref_Domain_Id, DbType.Int64);
                paramCol.Add(param);

                // Flag is sent as a string, but the status string below depends only on the id and
                // the scalar, never on Flag.
                param = new DBParameter("@Flag", ObjAssetRepoConfig.Flag, DbType.String);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                // Same offloading and null-to-zero conversion as in AddModifyLIImageMapping.
                Int64 count = System.Convert.ToInt64(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[USP_AddModifyAssetRepositoryConfig]", paramCol, System.Data.CommandType.StoredProcedure)));

                // A positive count with id 0 reports a new configuration; a positive count with a
                // positive id reports an update.
                if (count > 0 && ObjAssetRepoConfig.Ref_AssetRepoConfig_Id == 0)
                {
                    Result = "ASSETCONFIGURATIONDONE";
                }
                else if (count > 0 && ObjAssetRepoConfig.Ref_AssetRepoConfig_Id > 0)
                {
                    Result = "ASSETCONFIGURATIONUPDATED";
                }

                return Result;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Applies one action to several repository configuration rows identified by the IDs
        /// string. The result shape matches ManageLIImage: one Name and Response pair per returned
        /// row.
        /// </summary>
        public async Task<List<ClsManageAssetRepositoryConfig>> ManageAssetRepositoryConfig(string UserCode, ClsManageAssetRepositoryConfig ObjAssetRepositoryConfig)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;

                param = new DBParameter("@Ref_Domain_ID", ObjAssetRepositoryConfig.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);

                param = new DBParameter("@IDs", ObjAssetRepositoryConfig.IDs, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Action", ObjAssetRepositoryConfig.Action, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param); 
                
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                DataSet dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[ManageAssetRepositoryConfig]", paramCol, System.Data.CommandType.StoredProcedure));

                List<ClsManageAssetRepositoryConfig> Result = new List<ClsManageAssetRepositoryConfig>();
                if (dataSet != null)
                {
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        Result = (from row in dataSet.Tables[0].AsEnumerable()
                                  select new ClsManageAssetRepositoryConfig
                                  {
                                      // As in ManageLIImage, IDs is reused on output to hold the
                                      // row's Name column rather than the list that was sent.
                                      IDs = row.Field<string>("Name"),
                                      Response = row.Field<string>("Response"),
                                  }).ToList();
                    }
                }
                return Result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds filters per asset type from two result sets. Table 0 lists asset names, and table
        /// 1 lists filter rows, each tagged with an AssetName. Each asset row collects every table
        /// 1 row with the same name. Example: table 0 has Image and Video, and table 1 has (Image,
        /// Size, Large), (Image, Color, Red) and (Video, Length, Short). That gives two objects,
        /// Image with two filters and Video with one.
        /// </summary>
        public async Task<List<ClsIntegrationFilters>> GetIntegrationPlatformFilters(string IntegrationName, Int64 DomainID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param;

                param = new DBParameter("@IntegrationName", IntegrationName, DbType.String);
                paramCol.Add(param);

                param = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(param);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                DataSet dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[USP_GetIntegrationPlatformFilters]", paramCol, System.Data.CommandType.StoredProcedure));

                // Result refers to the same DataSet object as dataSet; nothing is copied.
                DataSet Result = dataSet;

                List<ClsIntegrationFilters> ObjIntegrationFilters = new List<ClsIntegrationFilters>();
                if (Result != null)
                {
                    if (Result.Tables[0].Rows.Count > 0)
                    {
                        // Table 1 is scanned once for each table 0 row, so the work grows with the
                        // product of their row counts. When table 0 has rows, Tables[1] must exist
                        // or indexing it throws.
                        ObjIntegrationFilters = (from row in Result.Tables[0].AsEnumerable()
                                                 select new ClsIntegrationFilters
                                                 {
                                                     // The match uses string ==, which is ordinal and
                                                     // case-sensitive, and treats two null names as
                                                     // equal. Filter rows whose AssetName appears in no
                                                     // table 0 row are dropped. A name repeated in table
                                                     // 0 yields repeated entries with the same filters.
                                                     AssetType = row.Field<string>("AssetName"),
                                                     filters = (from field in Result.Tables[1].AsEnumerable()
                                                                where field.Field<string>("AssetName") == row.Field<string>("AssetName")
                                                                select new Filter
                                                                {
                                                                    FilterName = field.Field<string>("ParameterName"),
                                                                    OptionValue = field.Field<string>("OptionValue"),
                                                                }
                                     ).ToList()
                                                 }).ToList();
                    }
                }
                return ObjIntegrationFilters;
            }
            catch (Exception)
            {
                throw;
            }
        }

     



        /// <summary>
        /// Implements IDisposable so callers can use a using block. The body is empty because each
        /// method creates and drops its own helper, leaving nothing here to release.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
