/*
 * Reads and changes course pages, templates and layouts through stored procedures in the CA
 * schema. Each method builds a DBParameterCollection, runs a synchronous objDBHelper call inside
 * Task.Run and maps the returned tables to entity lists. GetCoursePageJsonData does the most work:
 * from one multi-table result it builds the pages, attaches each page's layout content by
 * EnquiryCode, adds tooltip text from GetEngineTooltipPropertyData, and copies any trailing tables
 * into a separate DataSet named after the JSON objects. ManageCoursePages and ManageCourseTemplate
 * send a selection string and an action key and return what ExecuteNonQuery reports. The read
 * methods return empty lists when no rows come back.
 */
using System;
using Galravia.API.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Attribute;
using Galravia.API.Entity.Admin.VAuthor;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Linq;

namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{
    /// <summary>
    /// Galravia app specific data access layer.
    /// </summary>
    public partial class VAuthorDataAccessLayer : BaseDataAccessLayer, IDisposable
    {
        /// <summary>
        /// Builds the full page payload for one course in one domain and language. It expects the
        /// procedure's tables in a fixed order: 0 pages, 1 layout content, 2 JS files, 3 JSON
        /// objects, and 4 onward dynamic property tables.
        /// </summary>
        public async Task<CoursePageJSONData> GetCoursePageJsonData(CoursePageRequest objRequestInfo)
        {
            // This object is filled step by step below and is the only value returned.
            CoursePageJSONData objCoursePageJSONData = new CoursePageJSONData();

            // Both lists start empty, so the join loop further down does nothing when the
            // procedure returns no page or content rows.
            List<CoursePage> objCoursePageList = new List<CoursePage>();
            List<CoursePageLayoutContent> objCoursePageLayoutContentList = new List<CoursePageLayoutContent>();

            try
            {

                // Three inputs identify the course: CourseCode as a Guid, Ref_Domain_ID as Int64
                // and LanguageCode as a string, all sent by value.
                DataHelper.DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@CourseCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.CourseCode
                });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@LanguageCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.LanguageCode
                });
                // Task.Run moves the blocking ExecuteDataSet call onto a thread-pool thread, so
                // the awaiting caller is not held while the procedure runs.
                DataSet dataSet = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[CA].[USP_GetCoursePageJsonData]", objDBParameterCollection, CommandType.StoredProcedure);

                });

                if (dataSet != null)
                {
                    // Tables[0] and Tables[1] are indexed without checking Tables.Count, so the
                    // procedure must return at least two tables whenever the DataSet is not null.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        // Field<T> with a non-nullable type (Guid, long, int, bool) throws
                        // InvalidCastException if the column holds DBNull, while string columns
                        // simply yield null.
                        objCoursePageList = dataSet.Tables[0].AsEnumerable().Select(row => new CoursePage
                        {
                            PageCode = row.Field<Guid>("PageCode"),
                            SectionId = row.Field<long>("SectionId"),
                            PageTitle = row.Field<string>("PageTitle"),
                            LayoutCode = row.Field<Guid>("LayoutCode"),
                            EnquiryCode = row.Field<Guid>("EnquiryCode"),
                            PageSequence = row.Field<int>("PageSequence"),
                            LayoutIdentifier = row.Field<string>("LayoutIdentifier"),
                            LayoutGroupName = row.Field<string>("LayoutGroupName"),
                            gamePath = row.Field<string>("gamePath"),
                            SectionName = row.Field<string>("SectionName"),
                            SubSectionName = row.Field<string>("SubSectionName"),
                            IsActive = row.Field<bool>("IsActive")
                        }).ToList();
                    }

                    // Content rows are not tied to a page here; they carry an EnquiryCode that the
                    // loop below uses to group them under pages.
                    if (dataSet.Tables[1].Rows.Count > 0)
                    {
                        objCoursePageLayoutContentList = dataSet.Tables[1].AsEnumerable().Select(row => new CoursePageLayoutContent
                        {
                            ControlTypeName = row.Field<string>("ControlTypeName"),
                            EnquiryFieldValue = row.Field<string>("EnquiryFieldValue"),
                            EnquiryFieldValue2 = row.Field<string>("EnquiryFieldValue2"),
                            EnquiryCode = row.Field<Guid>("EnquiryCode"),
                            FormCreatorFieldCode = row.Field<Guid>("FormCreatorFieldCode"),
                            FormFieldVersionCode = row.Field<Guid>("FormFieldVersionCode"),
                            FormCreatorFieldName = row.Field<string>("FormCreatorFieldName"),
                            AreaType = row.Field<string>("AreaType"),
                            Height = row.Field<int>("Height"),
                            ImageX = row.Field<int>("ImageX"),
                            ImageY = row.Field<int>("ImageY"),
                            Width = row.Field<int>("Width"),
                        }).ToList();
                    }
                }


                // Tooltip text is fetched by a second, separate call using only the language code.
                DataSet dataSetTooltip = await GetEngineTooltipPropertyData(objRequestInfo.LanguageCode);

                // When any tooltip table exists, indexes 1 and 2 are read as well, so that result
                // needs three tables; FirstOrDefault yields null for an empty table.
                if (dataSetTooltip.Tables.Count > 0)
                {
                    objCoursePageJSONData.objOrientationTxt = _baseDataAccessLayer.ConvertDataTableToList<OrientationTxt>(dataSetTooltip.Tables[0]).FirstOrDefault();
                    objCoursePageJSONData.objhoverToolTxt = _baseDataAccessLayer.ConvertDataTableToList<hoverToolTxt>(dataSetTooltip.Tables[1]).FirstOrDefault();
                    objCoursePageJSONData.objbuttonheadingtext = _baseDataAccessLayer.ConvertDataTableToList<buttonheadingtext>(dataSetTooltip.Tables[2]).FirstOrDefault();
                }
                else
                {
                    // With no tooltip tables, the two text objects are created empty rather than
                    // left null. objbuttonheadingtext is not assigned in this branch.
                    objCoursePageJSONData.objOrientationTxt = new OrientationTxt();
                    objCoursePageJSONData.objhoverToolTxt = new hoverToolTxt();
                }
                // Joins content to pages. Each page gets a new list holding every content row
                // whose EnquiryCode equals its own. Example: pages with codes A, B and C and
                // content rows A, A, B give A two entries, B one, and C an empty list, never null.
                // The work grows as pages times content rows.
                foreach (var objCoursePage in objCoursePageList)
                {
                    objCoursePage.objCoursePageLayoutContentList = new List<CoursePageLayoutContent>();
                    objCoursePage.objCoursePageLayoutContentList.AddRange(objCoursePageLayoutContentList.Where(x => x.EnquiryCode == objCoursePage.EnquiryCode));
                }
                objCoursePageJSONData.objCoursePageList = objCoursePageList;

                // The JS file and JSON object lists are filled only when the procedure returns at
                // least four tables. Otherwise they keep whatever CoursePageJSONData gives them.
                if (dataSet.Tables.Count >= 4)
                {
                    objCoursePageJSONData.objJSFileList = dataSet.Tables[2].AsEnumerable().Select(row => new CourseEngineJSFile
                    {
                        jsFileCode = row.Field<Guid>("JsFileCode"),
                        jsFileName = row.Field<string>("JsFileName"),
                        jsFilePath = row.Field<string>("JsFilePath"),
                        IsDynamic = row.Field<bool>("IsDynamic")
                    }).ToList();

                    // Each JSON object points to its JS file through jsFileCode and to a parent
                    // through JsonFileParentCode. Its row order in table 3 matters for the table
                    // naming further down.
                    objCoursePageJSONData.objJSONObjectList = dataSet.Tables[3].AsEnumerable().Select(row => new CourseEngineJSONObject
                    {
                        jsFileCode = row.Field<Guid>("JsFileCode"),
                        JsonFileCode = row.Field<Guid>("JsonFileCode"),
                        JsonFileParentCode = row.Field<Guid>("JsonFileParentCode"),
                        JsonFileName = row.Field<string>("JsonFileName"),
                        VariableName = row.Field<string>("VariableName"),
                        IsVariableObject = row.Field<bool>("IsVariableObject")
                    }).ToList();
                }

                // Tables from index 4 onward are treated as dynamic property data and moved into
                // their own DataSet.
                if (dataSet.Tables.Count >= 5)
                {
                    objCoursePageJSONData.dsDynamicPropertyData = new DataSet();

                    // Example: a result with 7 tables copies indexes 4, 5 and 6 into the new
                    // DataSet at positions 0, 1 and 2.
                    for (int i = 4; i <= dataSet.Tables.Count - 1; i++)
                    {
                        // Copy is needed because a DataTable can belong to only one DataSet.
                        // Adding the original table would throw ArgumentException.
                        objCoursePageJSONData.dsDynamicPropertyData.Tables.Add(dataSet.Tables[i].Copy());
                    }


                    // Tables are renamed only when their count equals the JSON object count. Table
                    // i then takes the JsonFileName of JSON object i, so the procedure must return
                    // the dynamic tables in the same order as the rows of table 3. Example: 3
                    // objects and 3 tables are renamed; 2 objects and 3 tables keep the names they
                    // were copied with.
                    if (objCoursePageJSONData.objJSONObjectList.Count() == objCoursePageJSONData.dsDynamicPropertyData.Tables.Count)
                    {
                        for (int i = 0; i <= objCoursePageJSONData.objJSONObjectList.Count() - 1; i++)
                        {
                            // Two JSON objects sharing a JsonFileName would make the second rename
                            // throw DuplicateNameException, because table names must be unique
                            // within a DataSet.
                            objCoursePageJSONData.dsDynamicPropertyData.Tables[i].TableName = objCoursePageJSONData.objJSONObjectList[i].JsonFileName;
                        }
                    }

                }


            }
            catch
            {
                // Passes every exception to the caller unchanged, with its original stack trace.
                throw;
            }
            return objCoursePageJSONData;
        }

        /// <summary>
        /// Applies actionKey to the pages listed in selectedCodes within one domain. selectedCodes
        /// is sent as a single string, so the procedure handles its format.
        /// </summary>
        public async Task<int> ManageCoursePages(ManageActionRequest objRequestInfo)
        {
            int objResult = 0;
            try
            {



                DataHelper.DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@selectedCodes",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.selectedCodes
                });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@actionKey",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.actionKey
                });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                // The comparison is exact and case-sensitive. Only "DELETE" sends dbOperation "D",
                // while any other key, including "delete" or null, sends "A".
                if (objRequestInfo.actionKey != "DELETE")
                {
                    objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                    {
                        Name = "@dbOperation",
                        ParamDirection = ParameterDirection.Input,
                        Type = DbType.String,
                        Value = "A"
                    });
                }
                else
                {
                    objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                    {
                        Name = "@dbOperation",
                        ParamDirection = ParameterDirection.Input,
                        Type = DbType.String,
                        Value = "D"
                    });
                }


                // The result is whatever ExecuteNonQuery returns for the procedure. No check on it
                // is made here.
                objResult = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteNonQuery("[CA].[ManageCoursePages]", objDBParameterCollection, CommandType.StoredProcedure);

                });

            }
            catch
            {
                // Rethrows with the original stack trace, so database errors reach the caller
                // unchanged.
                throw;
            }
            return objResult;
        }
        /// <summary>
        /// Works like ManageCoursePages, with the same four parameters and the same "DELETE" to "D"
        /// rule, but calls the template procedure instead.
        /// </summary>
        public async Task<int> ManageCourseTemplate(ManageActionRequest objRequestInfo)
        {
            int objResult = 0;
            try
            {


                DataHelper.DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@selectedCodes",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.selectedCodes
                });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@actionKey",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.actionKey
                });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                // Exact, case-sensitive match: "DELETE" gives "D" and every other action key gives
                // "A".
                if (objRequestInfo.actionKey != "DELETE")
                {
                    objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                    {
                        Name = "@dbOperation",
                        ParamDirection = ParameterDirection.Input,
                        Type = DbType.String,
                        Value = "A"
                    });
                }
                else
                {
                    objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                    {
                        Name = "@dbOperation",
                        ParamDirection = ParameterDirection.Input,
                        Type = DbType.String,
                        Value = "D"
                    });
                }


                objResult = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteNonQuery("[CA].[ManageCourseTemplates]", objDBParameterCollection, CommandType.StoredProcedure);

                });

            }
            catch
            {
                throw;
            }
            return objResult;
        }

        /// <summary>
        /// Lists the templates for a domain, filtered by TemplateType, which defaults to "Template"
        /// when the caller omits it.
        /// </summary>
        public async Task<List<CourseTemplate>> GetCourseTemplates(RequestInfo objRequestInfo, string TemplateType = "Template")
        {
            DataSet ds;
            List<CourseTemplate> objCourseTemplateList = new List<CourseTemplate>();
            try
            {
                DataHelper.DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@TemplateType",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = TemplateType
                });

                // Two tables are used: table 0 holds one row per template and table 1 holds its
                // image rows.
                ds = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[CA].[USP_GetCourseTemplates]", objDBParameterCollection, CommandType.StoredProcedure);

                });

                // This guard checks only that table 0 exists. Table 1 is read inside the
                // projection for each template row, so it must also be present whenever table 0
                // has rows. If table 0 is empty, table 1 is never touched.
                if (ds != null && ds.Tables.Count > 0)
                {

                    objCourseTemplateList = ds.Tables[0].AsEnumerable().Select(row => new CourseTemplate
                    {
                        CourseTemplateCode = row.Field<Guid>("CourseTemplateCode"),
                        TemplateName = row.Field<string>("TemplateName"),
                        TemplateIdentifier = row.Field<string>("TemplateIdentifier"),
                        TemplateDescription = row.Field<string>("TemplateDescription"),
                        FolderName = row.Field<string>("FolderName"),
                        CourseTemplateId = row.Field<Int64>("CourseTemplateId"),
                        TemplateThumbnailImage = row.Field<string>("TemplateThumbnailImage"),
                        TemplateMobileCompatibility = row.Field<bool>("TemplateMobileCompatibility"),
                        TemplatePackagePath = row.Field<string>("TemplatePackagePath"),
                        LayoutImagePath = row.Field<string>("LayoutImagePath"),
                        IsActive = row.Field<bool>("IsActive"),
                        IsHorizontalTemplate = row.Field<bool>("IsHorizontalTemplate"),
                        IsVerticalTemplate = row.Field<bool>("IsVerticalTemplate"),

                        TemplateHorizontalImagePath = ds.Tables[1].AsEnumerable().Where(field => field.Field<Guid>("CourseTemplateCode") == row.Field<Guid>("CourseTemplateCode") && field.Field<string>("ImageType") == "HorizontalImage").Select(field => new TemplateImage
                        {
                            TemplateImagePath = field.Field<string>("TemplateImagePath")
                        }).ToList(),

                        TemplateVerticalImagePath = ds.Tables[1].AsEnumerable().Where(field => field.Field<Guid>("CourseTemplateCode") == row.Field<Guid>("CourseTemplateCode") && field.Field<string>("ImageType") == "VerticalImage").Select(field => new TemplateImage
                        {
                            TemplateImagePath = field.Field<string>("TemplateImagePath")
                        }).ToList(),

                        TemplateType = row.Field<string>("TemplateType")


                    }).ToList();
                }

            }
            catch
            {
                throw;
            }

            return objCourseTemplateList;
        }


        /// <summary>
        /// Returns the layout groups for one domain from a single result table, using only
        /// Ref_Domain_ID.
        /// </summary>
        public async Task<List<LayoutGroup>> GetLayoutGroups(RequestInfo objRequestInfo)
        {
            List<LayoutGroup> objLayoutGroupList = new List<LayoutGroup>();
            try
            {

                DataHelper.DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DataHelper.DBParameterCollection();

                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });

                // ExecuteDataTable is used here because the procedure's single result is all that
                // is needed.
                DataTable dt = await Task.Run(() =>
                  {
                      return objDBHelper.ExecuteDataTable("[CA].[USP_GetCourseLayoutGroups]", objDBParameterCollection, CommandType.StoredProcedure);

                  });

                // A null table or zero rows leaves the empty list from the start of the method, so
                // callers never receive null.
                if (dt != null && dt.Rows.Count > 0)
                {
                    objLayoutGroupList = dt.AsEnumerable().Select(row => new LayoutGroup
                    {
                        LayoutGroupCode = row.Field<Guid>("LayoutGroupCode"),
                        LayoutGroupName = row.Field<string>("LayoutGroupName"),
                        IsActive = row.Field<bool>("IsActive")
                    }).ToList();
                }
            }
            catch
            {
                throw;
            }
            return objLayoutGroupList;
        }

        /// <summary>
        /// Lists layouts for a domain, filtered by course types and template.
        /// objRequestInfo.objCourseLayout must be non-null, because its members are read while the
        /// parameters are built.
        /// </summary>
        public async Task<List<CourseLayout>> GetCourseLayouts(CourseLayoutRequest objRequestInfo)
        {
            List<CourseLayout> objCourseLayoutList = new List<CourseLayout>();
            try
            {

                DataHelper.DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DataHelper.DBParameterCollection();

                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                // CourseTypeCodes is passed as one string, not a list, so any splitting of several
                // codes happens in the procedure.
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@CourseTypeCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.objCourseLayout.CourseTypeCodes
                });
                // The template filter is typed as a Guid, so the value must convert to one when
                // the command runs.
                objDBParameterCollection.Add(new DataHelper.DataHelper.DBParameter()
                {
                    Name = "@CourseTemplateCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.objCourseLayout.CourseTemplateCode
                });


                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[CA].[USP_GetCourseLayouts]", objDBParameterCollection, CommandType.StoredProcedure);
                });

                // A null table or no rows returns an empty list. Each row maps to one
                // CourseLayout, with CourseTypeCodes kept as the raw string.
                if (dt != null && dt.Rows.Count > 0)
                {
                    objCourseLayoutList = dt.AsEnumerable().Select(row => new CourseLayout
                    {
                        LayoutCode = row.Field<Guid>("LayoutCode"),
                        LayoutName = row.Field<string>("LayoutName"),
                        FormCode = row.Field<Guid>("FormCode"),
                        FormVersionCode = row.Field<Guid>("FormVersionCode"),
                        LayoutGroupCode = row.Field<Guid>("LayoutGroupCode"),
                        CourseTypeCodes = row.Field<string>("CourseTypeCodes"),
                        LayoutImage = row.Field<string>("LayoutImage"),
                        PortraitLayoutImage = row.Field<string>("PortraitLayoutImage"),
                        IsActive = row.Field<bool>("IsActive"),
                        LayoutIdentifier = row.Field<string>("LayoutIdentifier"),
                    }).ToList();
                }
            }
            catch
            {
                throw;
            }
            return objCourseLayoutList;
        }


    }

}
