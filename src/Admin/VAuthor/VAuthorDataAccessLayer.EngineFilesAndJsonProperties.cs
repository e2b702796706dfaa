/*
 * Reads and writes course-engine script file records and JSON file property records through SQL
 * Server stored procedures, and maps the returned rows into entity lists. Each method builds a
 * DBParameterCollection, runs one stored procedure through Task.Run so the blocking helper call
 * happens on a thread-pool thread, and then either maps the result table(s) or returns the integer
 * from ExecuteNonQuery. Several methods share [CA].[ManageCourseEngineJSFiles] or
 * [CA].[USP_ManageJsonFileProperty], and the value sent as @dbOperation decides what that
 * procedure does. The write methods and the script-file read use the class-level objDBHelper. The
 * JSON list, property and mapping reads build their own MSSqlDBHelper from _configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.VAuthor;
using Galravia.API.Entity.Admin.Attribute;

namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{
    public partial class VAuthorDataAccessLayer : BaseDataAccessLayer, IDisposable
    {
        public async Task<List<CourseEngineJSFile>> GetCourseEngineJSFiles(CourseEngineJSFileRequest objRequestInfo)
        {
            // Both lists start empty, so a null DataSet or empty tables produce an empty list
            // rather than null.
            List<CourseEngineJSFile> objCourseEngineJSFileList = new List<CourseEngineJSFile>();
            List<CourseEngineJSONObject> objCourseEngineJSONObjectList = new List<CourseEngineJSONObject>();

            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                // Only jsFileCode is read from the request. A null objCourseEngineJSFile throws
                // NullReferenceException before the database is called.
                paramCol.Add(new DBParameter() { Name = "@JsFileCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseEngineJSFile.jsFileCode });
                paramCol.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "S" });

                DataSet objResult = await Task.Run(() => objDBHelper.ExecuteDataSet("[CA].[ManageCourseEngineJSFiles]", paramCol, CommandType.StoredProcedure));
                if (objResult != null)
                {
                    // Field<Guid> and Field<bool> are non-nullable, so a DBNull in any of these
                    // columns throws InvalidCastException and stops the whole read.
                    if (objResult.Tables[0].Rows.Count > 0)
                        objCourseEngineJSFileList = objResult.Tables[0].AsEnumerable().Select(row => new CourseEngineJSFile()
                        {
                            jsFileCode = row.Field<Guid>("jsFileCode"),
                            jsFileName = row.Field<string>("jsFileName"),
                            jsFilePath = row.Field<string>("jsFilePath"),
                            IsDynamic = row.Field<bool>("IsDynamic"),
                            IsActive = row.Field<bool>("IsActive")
                        }).ToList();

                    if (objResult.Tables[1].Rows.Count > 0)
                        objCourseEngineJSONObjectList = objResult.Tables[1].AsEnumerable().Select(row => new CourseEngineJSONObject()
                        {
                            jsFileCode = row.Field<Guid>("jsFileCode"),
                            JsonFileCode = row.Field<Guid>("JsonFileCode"),
                            JsonFileName = row.Field<string>("JsonFileName"),
                            VariableName = row.Field<string>("VariableName"),
                            IsVariableObject = row.Field<bool>("IsVariableObject"),
                            IsActive = row.Field<bool>("IsActive")
                        }).ToList();

                    // Attaches to each file the JSON objects with the same jsFileCode. Example:
                    // table 1 has two rows for code A and one for code B, and files A, B and C are
                    // returned. A gets two entries, B gets one and C gets an empty list. JSON rows
                    // whose jsFileCode matches no file are dropped. The JSON list is scanned again
                    // for every file.
                    foreach (var objCourseEngineJSFile in objCourseEngineJSFileList)
                    {
                        if (objCourseEngineJSONObjectList.Where(x => x.jsFileCode == objCourseEngineJSFile.jsFileCode).Count() > 0)
                        {
                            objCourseEngineJSFile.objJSONObjectList =
                                new List<CourseEngineJSONObject>();
                            objCourseEngineJSFile.objJSONObjectList.AddRange(objCourseEngineJSONObjectList.Where(x => x.jsFileCode == objCourseEngineJSFile.jsFileCode));
                        }
                        else
                        {
                            // Files with no matching JSON objects still get an empty list, so
                            // callers can iterate objJSONObjectList without a null check.
                            objCourseEngineJSFile.objJSONObjectList =
                            new List<CourseEngineJSONObject>();
                        }
                    }

                }

            }
            catch
            {
                // A bare throw rethrows the exception with its original stack trace intact.
                throw;
            }
            return objCourseEngineJSFileList;
        }

        public async Task<int> ManageCourseEngineJSFile(ManageActionRequest objRequestInfo)
        {
            int intResult = 0;
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter() { Name = "@selectedCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCodes });
                paramCol.Add(new DBParameter() { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                paramCol.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });

                // The method returns whatever count the helper's ExecuteNonQuery reports. Zero is
                // also the result if the call completes without changing rows.
                intResult = await Task.Run(() => objDBHelper.ExecuteNonQuery("[CA].[ManageCourseEngineJSFiles]", paramCol, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return intResult;
        }

        public async Task<int> SaveCourseEngineJSFile(CourseEngineJSFileRequest objRequestInfo, string Flag)
        {
            int intResult = 0;
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter() { Name = "@JsFileCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseEngineJSFile.jsFileCode });
                paramCol.Add(new DBParameter() { Name = "@JsFileName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseEngineJSFile.jsFileName });
                paramCol.Add(new DBParameter() { Name = "@JsFilePath", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseEngineJSFile.jsFilePath });
                paramCol.Add(new DBParameter() { Name = "@IsDynamic", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseEngineJSFile.IsDynamic });
                paramCol.Add(new DBParameter() { Name = "@IsActive", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseEngineJSFile.IsActive });
                paramCol.Add(new DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                paramCol.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });

                intResult = await Task.Run(() => objDBHelper.ExecuteNonQuery("[CA].[ManageCourseEngineJSFiles]", paramCol, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return intResult;
        }


        /// <summary>
        /// Lists the JSON files visible to one domain and fills only JsonFileCode and JsonFileName.
        /// Other ClsJsonFileList members keep their defaults.
        /// </summary>
        public async Task<List<ClsJsonFileList>> GetJsonFileList( long Ref_Domain_Id)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Ref_Domain_ID", Ref_Domain_Id, DbType.Int64);
                paramCol.Add(objDBParameter);

                // This local helper hides the class-level objDBHelper, so each call works through
                // a new MSSqlDBHelper built from _configuration.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[USP_GetCourseEngineJSFiles]", paramCol, CommandType.StoredProcedure));

                List<ClsJsonFileList> objClsJsonFileList = new List<ClsJsonFileList>();
                if (dtResult != null && dtResult.Rows.Count > 0)
                    objClsJsonFileList =
                      dtResult.AsEnumerable().Select(row => new ClsJsonFileList()
                      {
                          JsonFileCode = row.Field<Guid>("JsonFileCode"),
                          JsonFileName = row.Field<string>("jsonFileName"),

                      }).ToList();
                return objClsJsonFileList;
            }
            catch (Exception objEx)
            {
                // Rethrowing with throw objEx keeps the exception object but restarts its stack
                // trace at this method.
                throw objEx;
            }
        }
        /// <summary>
        /// Returns the properties of one JSON file within a domain and sets only the code and name.
        /// The fuller detail comes from GetJsonFileProperties.
        /// </summary>
        public async Task<List<ClsJsonPropertyList>> GetJsonFileProperty( long Ref_Domain_Id, Guid JsonFileCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@Ref_Domain_Id", Ref_Domain_Id, DbType.Int64);
                paramCol.Add(objDBParameter);
                // The same DBParameter variable is reassigned for each parameter. Each Add
                // receives a separate object, so earlier entries are unaffected.
                objDBParameter = new DBParameter("@JsonFileCode", JsonFileCode, DbType.Guid);
                paramCol.Add(objDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[USP_GetJsonPropertyList]", paramCol, CommandType.StoredProcedure));

                List<ClsJsonPropertyList> objClsJsonPropertyList = new List<ClsJsonPropertyList>();
                if (dtResult != null && dtResult.Rows.Count > 0)
                    objClsJsonPropertyList =
                      dtResult.AsEnumerable().Select(row => new ClsJsonPropertyList()
                      {
                          JsonPropertyCode = row.Field<Guid>("JsonPropertyCode"),
                          JsonPropertyName = row.Field<string>("PropertyName"), 
                      }).ToList();
                return objClsJsonPropertyList;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }

        public async Task<List<ClsJsonPropertyList>> GetJsonFileProperties(Guid JsonFileCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@JsonFileCode", JsonFileCode, DbType.Guid);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@dbOperation", "S", DbType.String);
                paramCol.Add(objDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable dtResult = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[USP_ManageJsonFileProperty]", paramCol, CommandType.StoredProcedure));

                List<ClsJsonPropertyList> objClsJsonPropertyList = new List<ClsJsonPropertyList>();
                if (dtResult != null && dtResult.Rows.Count > 0)
                    objClsJsonPropertyList =
                      dtResult.AsEnumerable().Select(row => new ClsJsonPropertyList()
                      {
                          JsonFileCode = row.Field<Guid>("JsonFileCode"),
                          JsonFileName = row.Field<string>("JsonFileName"),
                          JsonPropertyCode = row.Field<Guid>("JsonPropertyCode"),
                          JsonPropertyName = row.Field<string>("PropertyName"),
                          PropertyDescription = row.Field<string>("PropertyDescription"),
                          DisplaySequence = row.Field<int>("DisplaySequence"),
                          DataTypeId = row.Field<int>("DataTypeId"),
                          DataType = row.Field<string>("DataType"),
                          IsActive = row.Field<bool>("IsActive"),
                      }).ToList();
                return objClsJsonPropertyList;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }
        /// <summary>
        /// Writes a single JSON property. The caller chooses the procedure's action through
        /// dbOperation, and that value is passed through unchanged.
        /// </summary>
        public async Task<int> SaveJsonFileProperty(JsonPropertyRequest objRequestInfo, string dbOperation)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter() { Name = "@JsonFileCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value =objRequestInfo.objClsJsonProperty.JsonFileCode});
                paramCol.Add(new DBParameter() { Name = "@JsonPropertyCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objClsJsonProperty.JsonPropertyCode });
                paramCol.Add(new DBParameter() { Name = "@JsonPropertyName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objClsJsonProperty.JsonPropertyName });
                paramCol.Add(new DBParameter() { Name = "@PropertyDescription", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objClsJsonProperty.PropertyDescription });
                // DisplaySequence and DataTypeId are declared as DbType.String here even though
                // the read side maps them as int. The values are handed to the parameter as they
                // are.
                paramCol.Add(new DBParameter() { Name = "@DisplaySequence", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objClsJsonProperty.DisplaySequence });
                paramCol.Add(new DBParameter() { Name = "@DataTypeId", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objClsJsonProperty.DataTypeId });
                paramCol.Add(new DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                paramCol.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = dbOperation });


                // This write uses the class-level objDBHelper rather than a new helper built from
                // _configuration as the reads above do.
                int intResult = await Task.Run(() => objDBHelper.ExecuteNonQuery("[CA].[USP_ManageJsonFileProperty]", paramCol, CommandType.StoredProcedure));

                return intResult;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public async Task<List<ClsFieldPropertyVO>> GetFieldPropertyMapping(Guid LayoutCode, Guid FormCode, Guid FormVersionCode, string Flag, long Ref_Domain_Id)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@LayoutCode", LayoutCode, DbType.Guid);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@FormCode", FormCode, DbType.Guid);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@FormVersionCode", FormVersionCode, DbType.Guid);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@Ref_Domain_Id", Ref_Domain_Id, DbType.Int64);
                paramCol.Add(objDBParameter);
                objDBParameter = new DBParameter("@Flag", Flag, DbType.String);
                paramCol.Add(objDBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[CA].[USP_ManageFieldPropertyMapping]", paramCol, CommandType.StoredProcedure));

                List<ClsFieldPropertyVO> lstFieldPropertyMapping = new List<ClsFieldPropertyVO>();
                // Result is null-checked before Tables[0]. Tables[1] is read only inside the
                // projection, so it is touched only when table 0 has rows.
                if (Result != null && Result.Tables[0].Rows.Count > 0)
                    lstFieldPropertyMapping =
                       Result.Tables[0].AsEnumerable().Select(row => new ClsFieldPropertyVO()
                       {
                           FormFieldVersionCode = row.Field<Guid>("FormFieldVersionCode"),
                           FormCreatorFieldCode = row.Field<Guid>("FormCreatorFieldCode"),
                           FormCreatorFieldName = row.Field<string>("FormCreatorFieldName"),
                           JsonFileCode = row.Field<Guid?>("JsonFileCode"),
                           JsonPropertyCode = row.Field<Guid?>("JsonPropertyCode"),
                           JsonPropertyCode2 = row.Field<Guid?>("JsonPropertyCode2"),
                           FilterData = Result.Tables[1].AsEnumerable().Where(x => x.Field<Guid?>("JsonFileCode") == row.Field<Guid?>("JsonFileCode")).Select(field => new ClsJsonPropertyList()
                           {
                               JsonPropertyCode = field.Field<Guid>("JsonPropertyCode"),
                               JsonPropertyName = field.Field<string>("JsonPropertyName"),
                           }).ToList(),
                           FilterData2 = Result.Tables[1].AsEnumerable().Where(x => x.Field<Guid?>("JsonFileCode") == row.Field<Guid?>("JsonFileCode")).Select(field => new ClsJsonPropertyList()
                           {
                               JsonPropertyCode = field.Field<Guid>("JsonPropertyCode"),
                               JsonPropertyName = field.Field<string>("JsonPropertyName"),
                           }).ToList(),
                       }).ToList();
                return lstFieldPropertyMapping;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }
    }
}
