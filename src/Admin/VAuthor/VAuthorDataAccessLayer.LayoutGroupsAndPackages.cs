/*
 * Builds stored-procedure calls for course-authoring administration: field-to-JSON-property
 * mappings, course layout groups, course templates, package zip requests, data type lookups, JSON
 * file property actions and a per-domain service URL lookup. Each method fills a
 * DBParameterCollection from its arguments, runs one procedure in the CA schema through an
 * MSSqlDBHelper inside Task.Run, and then returns the helper's raw result, a status object or a
 * list mapped from DataTable rows. Some methods build their own helper from _configuration, while
 * others use the class member objDBHelper, so the instance must supply both. Three methods share
 * the ManageCourseLayoutGroup procedure and tell it which operation to run through the
 * @dbOperation code they send. Nothing is handled here: every catch block rethrows to the caller.
 */
using Microsoft.Extensions.Configuration;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;


using Galravia.API.Entity;
using Galravia.API.DataHelper;
using Galravia.API.DataHelper.DataHelper;

using Galravia.API.Entity.Admin.VAuthor;
using Galravia.API.Entity.Admin.Attribute;

namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{
    public partial class VAuthorDataAccessLayer : BaseDataAccessLayer, IDisposable
    {

        #region DataPropertyMapping		
        /// <summary>
        /// Saves a mapping between a layout's form field version and two JSON property codes by
        /// calling USP_ManageFieldPropertyMapping with the fixed operation flag "I". The
        /// procedure's scalar result is turned into a string and returned unchanged, so what that
        /// string means is decided by the procedure.
        /// </summary>
        public async Task<string> ManageFieldPropertyMapping(ClsFieldPropertyVO objFP, string UserCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter DBParam;

                DBParam = new DBParameter("@LayoutCode", objFP.LayoutCode, DbType.Guid);
                paramCol.Add(DBParam);

                DBParam = new DBParameter("@FormFieldVersionCode", objFP.FormFieldVersionCode, DbType.Guid);
                paramCol.Add(DBParam);

                DBParam = new DBParameter("@JsonPropertyCode", objFP.JsonPropertyCode, DbType.Guid);
                paramCol.Add(DBParam);

                DBParam = new DBParameter("@JsonPropertyCode2", objFP.JsonPropertyCode2, DbType.Guid);
                paramCol.Add(DBParam);

                // UserCode comes from the separate argument, not from objFP, so the caller decides
                // which user code is sent with the mapping.
                DBParam = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(DBParam);

                DBParam = new DBParameter("@Flag", "I", DbType.String);
                paramCol.Add(DBParam);

                // A fresh helper is built from _configuration for this call, and this local hides
                // the class member objDBHelper inside this method.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // Task.Run moves the synchronous helper call onto a thread-pool thread so the
                // awaiting caller is released, but the database work still blocks that pool thread
                // until it finishes.
                string strResult = await Task.Run(() => objDBHelper.ExecuteScalar("[CA].[USP_ManageFieldPropertyMapping]", paramCol, CommandType.StoredProcedure).ToString());

                return strResult;

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        #endregion DataPropertyMapping

        public async Task<int> SaveCourseLayoutGroup(CourseLayoutGroupRequest objRequestInfo, string Flag)
        {
            // The default is replaced as soon as the call returns; a failing call rethrows, so an
            // error reaches the caller as an exception and never as this value.
            int Result = 0;
            try
            {
                DBParameterCollection objPSQParam = new DBParameterCollection();

                // Group fields are read from the nested objCourseLayoutGroup, which must not be
                // null, or building the parameter list throws NullReferenceException before any
                // database call.
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@LayoutGroupCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.objCourseLayoutGroup.LayoutGroupCode
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@LayoutGroupName",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseLayoutGroup.LayoutGroupName
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@IsActive",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseLayoutGroup.IsActive
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                // Sequence is sent as Int64, and GetCourseLayoutGroupList reads it back as long,
                // so both directions use the same width.
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@Sequence",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.objCourseLayoutGroup.Sequence
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.UserCode
                });

                // Flag is not checked here, so any string the caller passes reaches the procedure
                // as the operation code.
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = Flag
                });

                // objDBHelper here is the class member, not a local, so it must already be set up
                // when this method runs.
                Result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[CA].[ManageCourseLayoutGroup]", objPSQParam, CommandType.StoredProcedure));

            }
            catch
            {
                throw;
            }
            return Result;
        }


        /// <summary>
        /// Lists one domain's layout groups by sending operation "S" to the procedure that also
        /// saves them. A null or empty table leaves the list created at the start in place, so
        /// callers get an empty list and never null.
        /// </summary>
        public async Task<List<CourseLayoutGroup>> GetCourseLayoutGroupList(RequestInfo objRequestInfo)
        {
            List<CourseLayoutGroup> objCourseLayoutList = new List<CourseLayoutGroup>();
            try
            {
                DBParameterCollection objPSQParam = new DBParameterCollection();

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = "S"
                });

                DataTable data = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[ManageCourseLayoutGroup]", objPSQParam, CommandType.StoredProcedure));
                if (data != null && data.Rows.Count > 0)
                {
                    // Field<T> with the non-nullable Guid, long and bool types throws when the
                    // column holds DBNull, so LayoutGroupCode, Sequence and IsActive must always
                    // be filled; only LayoutGroupName may be null.
                    objCourseLayoutList = data.AsEnumerable()
                                            .Select(row => new CourseLayoutGroup
                                            {
                                                LayoutGroupCode = row.Field<Guid>("LayoutGroupCode"),
                                                LayoutGroupName = row.Field<string?>("LayoutGroupName"),
                                                Sequence = row.Field<long>("Sequence"),
                                                IsActive = row.Field<bool>("IsActive")

                                            })
                                            .ToList();
                }
            }
            catch
            {
                throw;
            }
            return objCourseLayoutList;
        }

        /// <summary>
        /// Applies one bulk action to every group named in selectedCodes for the given domain. The
        /// list is sent as a single string, and the procedure splits and interprets it.
        /// </summary>
        public async Task<int> ManageCourseLayoutGroup(ManageActionRequest objRequestInfo)
        {
            int Result = 0;
            try
            {
                DBParameterCollection objPSQParam = new DBParameterCollection();

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@selectedCodes",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.selectedCodes
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@actionKey",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.actionKey
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });

                // The comparison is exact and case-sensitive: an actionKey of "DELETE" sends "D",
                // while "delete", "Activate" or null all send "A". actionKey is passed as its own
                // parameter as well, so all of the non-delete actions reach the procedure under
                // the single code "A".
                if (objRequestInfo.actionKey != "DELETE")
                {
                    objPSQParam.Add(new DBParameter()
                    {
                        Name = "@dbOperation",
                        ParamDirection = ParameterDirection.Input,
                        Type = DbType.String,
                        Value = "A"
                    });
                }
                else
                {
                    objPSQParam.Add(new DBParameter()
                    {
                        Name = "@dbOperation",
                        ParamDirection = ParameterDirection.Input,
                        Type = DbType.String,
                        Value = "D"
                    });
                }
                // Returns the helper's ExecuteNonQuery result as-is, through the class member
                // helper rather than a local one.
                Result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[CA].[ManageCourseLayoutGroup]", objPSQParam, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return Result;
        }

        /// <summary>
        /// Looks up a service URL for an author service name within a domain by reading one scalar
        /// value from USP_GetH5PServiceURL.
        /// </summary>
        public async Task<string> GetH5PServiceURL(string authorServiceName, long DomainID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter DBParam;

                DBParam = new DBParameter("@authorServiceName", authorServiceName, DbType.String);
                paramCol.Add(DBParam);

                DBParam = new DBParameter("@domainID", DomainID, DbType.Int64);
                paramCol.Add(DBParam);

                // Like ManageFieldPropertyMapping, this method builds its own helper from
                // _configuration instead of using the class member.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // Convert.ToString turns a null or DBNull scalar into an empty string rather than
                // throwing, so a lookup that finds nothing returns an empty string instead of an
                // exception.
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[CA].[USP_GetH5PServiceURL]", paramCol, CommandType.StoredProcedure)));

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public async Task<int> RequestCoursePackageZip(CourseAuthorityRequest objRequestInfo)
        {
            int Result = 0;
            try
            {

                DBParameterCollection objPSQParam = new DBParameterCollection();

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@CourseCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.CourseCode
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.UserCode
                });
                // The parameter name @LMSType differs from the property LearningStandard, so
                // renaming either one means keeping this mapping in step by hand.
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@LMSType",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.LearningStandard
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_Id",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = "I"
                });


                // Returns the helper's ExecuteNonQuery result without checking it; a failure
                // reaches the caller only as a rethrown exception.
                Result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[CA].[spManageCoursePackageZipRequests]", objPSQParam, CommandType.StoredProcedure));
            }
            catch (Exception)
            {

                throw;
            }
            return Result;

        }

        /// <summary>
        /// Reads the full list of data types. The procedure takes no arguments, so an empty
        /// parameter collection is passed.
        /// </summary>
        public async Task<List<DBDataType>> GetDataTypes()
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                DataTable dt = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[spGetDataTypes]", paramCol, CommandType.StoredProcedure));

                List<DBDataType> lstResult = new List<DBDataType>();

                // A null or empty table leaves lstResult as the empty list, so callers never
                // receive null.
                if (dt != null && dt.Rows.Count > 0)
                {
                    // DataTypeId is read as a non-nullable int, so a DBNull value in that column
                    // throws; DataType is a string and may come back null.
                    lstResult = dt.AsEnumerable().Select(row => new DBDataType()
                    {
                        DataType = row.Field<string>("DataType"),
                        DataTypeId = row.Field<int>("DataTypeId")
                    }).ToList();

                }
                return lstResult;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs a bulk action on JSON file properties and returns the procedure's own Status and
        /// Message rather than a row count. Unlike ManageCourseLayoutGroup, the operation code is
        /// always "A", even when actionKey is a delete, and no domain id is sent.
        /// </summary>
        public async Task<ResponseInfo> ManageJsonFileProperty(ManageActionRequest objRequestInfo)
        {
            // When the procedure returns no rows, this object is returned with whatever defaults
            // ResponseInfo sets, so an empty result and an explicit status cannot be told apart by
            // the type alone.
            ResponseInfo objResponseInfo=new ResponseInfo();
            try
            {
                DBParameterCollection objPSQParam = new DBParameterCollection();

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@selectedCodes",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.selectedCodes
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@actionKey",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.actionKey
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = "A"
                });
                
                // Uses the class member objDBHelper and expects a result table, not a scalar or a
                // count.
                DataTable data = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[USP_ManageJsonFileProperty]", objPSQParam, CommandType.StoredProcedure));
                if (data != null && data.Rows.Count > 0)
                {
                    // Only the first row is read. Convert.ToInt32 throws on a DBNull Status, while
                    // Convert.ToString turns a DBNull Message into an empty string, and a missing
                    // column in either case throws.
                    objResponseInfo.Status = Convert.ToInt32(data.Rows[0]["Status"]);
                    objResponseInfo.Message = Convert.ToString(data.Rows[0]["Message"]);
                }
            }
            catch
            {
                throw;
            }
            return objResponseInfo;
        }

        public async Task<int> SaveCourseTemplate(CourseTemplateRequest objRequestInfo, string Flag)
        {
            int Result = 0;
            try
            {
                // Every template value comes from objRequestInfo.objCourseTemplate, which must be
                // non-null; only Ref_Domain_ID and UserCode are read from the request wrapper
                // itself.
                DBParameterCollection objPSQParam = new DBParameterCollection();

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@CourseTemplateCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.objCourseTemplate.CourseTemplateCode
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@TemplateName",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.TemplateName
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@TemplateIdentifier",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.TemplateIdentifier
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@TemplateDescription",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.TemplateDescription
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@TemplateThumbnailImage",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.TemplateThumbnailImage
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@TemplateHorizontalImage",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.TemplateHorizontalImage
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@TemplateVerticalImage",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.TemplateVerticalImage
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@TemplateMobileCompatibility",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.TemplateMobileCompatibility
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@TemplatePackagePath",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.TemplatePackagePath
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@LayoutImagePath",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.LayoutImagePath
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@FolderName",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.FolderName
                });


                objPSQParam.Add(new DBParameter()
                {
                    Name = "@IsHorizontalTemplate",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.IsHorizontalTemplate
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@IsVerticalTemplate",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.IsVerticalTemplate
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@IsActive",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.IsActive
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.UserCode
                });

                objPSQParam.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = Flag
                });
                // The image name parameters come after @dbOperation in the collection but are sent
                // with the same call; each one is matched to the procedure by its name.
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@TemplateHorizontalImageName",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.TemplateHorizontalImageName
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@TemplateVerticalImageName",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.TemplateVerticalImageName
                });

                // DisplaySequence is sent as Int32, whereas layout groups send their Sequence as
                // Int64, so the two ordering values have different ranges.
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@DisplaySequence",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int32,
                    Value = objRequestInfo.objCourseTemplate.DisplaySequence
                });
                objPSQParam.Add(new DBParameter()
                {
                    Name = "@TemplateType",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseTemplate.TemplateType
                });

                // Uses the same class member helper as the layout group methods and returns the
                // ExecuteNonQuery result unchanged; errors surface only as rethrown exceptions.
                Result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[CA].[ManageCourseTemplates]", objPSQParam, CommandType.StoredProcedure));

            }
            catch
            {
                throw;
            }
            return Result;
        }
    }
}
