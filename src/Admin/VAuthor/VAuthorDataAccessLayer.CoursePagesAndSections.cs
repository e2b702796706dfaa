/*
 * Turns course-authoring requests into stored-procedure calls in the CA schema and turns the
 * returned rows into entity objects. Most methods build a DBParameterCollection, run the procedure
 * through the shared objDBHelper inside Task.Run, and map the rows either with
 * _baseDataAccessLayer.ConvertDataTableToList or with explicit Field reads. GetVideoTheme and
 * GetCourseResumeOptions instead build their own MSSqlDBHelper from _configuration.
 * GetCourseSections chains calls: it reads the sections, then awaits GetCoursePages and passes
 * both lists to BindCourseSubSections for each top-level section. Every catch block rethrows, so
 * database and mapping errors reach the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Threading.Tasks;
using Galravia.API.DataAccessLayer;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.VAuthor;
using Microsoft.Extensions.Configuration;
namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{
    public partial class VAuthorDataAccessLayer : BaseDataAccessLayer, IDisposable
    {
        /// <summary>
        /// Inserts, updates or otherwise changes one course page, depending on Flag, and returns
        /// the integer that the helper's ExecuteNonQuery reports. The caller chooses the operation
        /// through Flag; this method only forwards it. objRequestInfo.objCoursePage must be
        /// non-null, because every page-level value is read from it before any database call.
        /// </summary>
        public async Task<int> SaveCoursePage(CoursePageRequest objRequestInfo, string Flag)
        {
            // Stays 0 only if the execute call throws, and in that case the exception propagates
            // rather than returning.
            int Result = 0;
            try
            {
                // Course and page identifiers are sent as Guid, while section and domain
                // identifiers are sent as Int64. Each parameter's DbType has to line up with the
                // procedure's declared type.
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter { Name = "@SectionId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.objCoursePage.SectionId });
                paramCol.Add(new DBParameter { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.CourseCode });
                paramCol.Add(new DBParameter { Name = "@PageCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCoursePage.PageCode });
                // CopiedPageCode goes to the same procedure as PageCode, so a single call carries
                // both the page's own code and the code of the page it was copied from.
                paramCol.Add(new DBParameter { Name = "@CopiedPageCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCoursePage.CopiedPageCode });
                paramCol.Add(new DBParameter { Name = "@PageTitle", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCoursePage.PageTitle });
                paramCol.Add(new DBParameter { Name = "@PageSequence", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objCoursePage.PageSequence });
                paramCol.Add(new DBParameter { Name = "@LayoutCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCoursePage.LayoutCode });
                paramCol.Add(new DBParameter { Name = "@EnquiryCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCoursePage.EnquiryCode });
                paramCol.Add(new DBParameter { Name = "@IsActive", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCoursePage.IsActive });
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                paramCol.Add(new DBParameter { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.LanguageCode });
                // Flag is passed unchanged as @dbOperation, and the procedure decides what each
                // value means. GetCourseSections and ManageCourseSections use single letters such
                // as "S", "A" and "D" for the same parameter name on their own procedure.
                paramCol.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                // The helper call is synchronous, so Task.Run moves it onto a thread-pool thread
                // and the caller can await it.
                Result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[CA].[ManageCoursePages]", paramCol, CommandType.StoredProcedure));
            }
            catch { throw; }
            return Result;
        }
        #region "Course Authority Side"
        /// <summary>
        /// Returns the per-status course counts for a domain and user. Each row of the first result
        /// table maps by column name onto CourseStatusCountInfo.
        /// </summary>
        public async Task<List<CourseStatusCountInfo>> GetCourseStatusCount(RequestInfo objRequestInfo)
        {
            List<CourseStatusCountInfo> objCourseStatusCountInfo = new List<CourseStatusCountInfo>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                // Only Tables[0] is read. If the procedure returns no table, the index access
                // throws, and the catch rethrows that exception.
                DataSet dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[CA].[GetCourseStatusCount]", paramCol, CommandType.StoredProcedure));
                return _baseDataAccessLayer.ConvertDataTableToList<CourseStatusCountInfo>(dataSet.Tables[0]);
            }
            catch { throw; }
        }
        /// <summary>
        /// Builds the button set for one course. The first result table supplies the status header
        /// and the second supplies the button rows, which are attached to that header.
        /// </summary>
        public async Task<CourseStatusButton> ManageCourseButtons(CourseAuthorityRequest objRequestInfo)
        {
            try
            {
                // Starts with an empty header and an empty button list, so a course with no status
                // row still returns a non-null object whose list is empty.
                CourseStatusButton objCourseStatusButton = new CourseStatusButton();
                objCourseStatusButton.objButtonDetailList = new List<ButtonDetail>();
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.CourseCode });
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                DataSet dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[CA].[GetCourseStatusButtons]", paramCol, CommandType.StoredProcedure));
                // Reads Tables[1] before Tables[0], so the procedure must return at least two
                // tables even when the course has no buttons. Otherwise this line throws.
                List<ButtonDetail> objButtonDetailList = _baseDataAccessLayer.ConvertDataTableToList<ButtonDetail>(dataSet.Tables[1]);
                List<CourseStatusButton> objCourseStatusButtons = _baseDataAccessLayer.ConvertDataTableToList<CourseStatusButton>(dataSet.Tables[0]);
                // Only the first status row is kept. If Tables[0] is empty, the buttons read from
                // Tables[1] are dropped and the empty default from above is returned. For example,
                // zero status rows and three button rows give a result with no buttons.
                if (objCourseStatusButtons.Count() > 0)
                {
                    objCourseStatusButton = objCourseStatusButtons.FirstOrDefault();
                    objCourseStatusButton.objButtonDetailList = objButtonDetailList;
                }
                return objCourseStatusButton;
            }
            catch { throw; }
        }
        #endregion
        #region Video Theme for Course

        /// <summary>
        /// Lists the video theme options for a domain as id and name pairs, read from the OptionId
        /// and Name columns.
        /// </summary>
        public async Task<List<VideoThemeVO>> GetVideoTheme(long Ref_Domain_Id)
        {
            try
            {
                var ThemeOptions = new List<VideoThemeVO>();
                var paramCol = new DBParameterCollection();
                var _Ref_Domain_Id = new DBParameter("@Ref_Domain_Id", Ref_Domain_Id, DbType.Int64);
                paramCol.Add(_Ref_Domain_Id);
                // This local helper shadows the shared objDBHelper field, so the call runs on a
                // helper created from _configuration for this request only.
                var objDBHelper = new MSSqlDBHelper(_configuration);
                // Field<long>("OptionId") throws if the column is DBNull or is not a bigint, so
                // every row must carry a non-null OptionId. A null Name becomes null.
                return (await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[USP_GetCourseVideoOption]", paramCol, CommandType.StoredProcedure)))
                  .AsEnumerable()
                  .Select(row => new VideoThemeVO
                  {
                      Option_Id = row.Field<long>("OptionId"),
                      Name = row.Field<string>("Name"),
                  }).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        #endregion
        #region Course Resume Options for Course

        /// <summary>
        /// Same pattern as GetVideoTheme for course resume options: one domain parameter, a fresh
        /// helper, and an id and name mapping for each row.
        /// </summary>
        public async Task<List<CourseResumeOption>> GetCourseResumeOptions(long Ref_Domain_Id)
        {
            try
            {
                var ResumeOptions = new List<CourseResumeOption>();
                var paramCol = new DBParameterCollection();
                var _Ref_Domain_Id = new DBParameter("@Ref_Domain_Id", Ref_Domain_Id, DbType.Int64);
                paramCol.Add(_Ref_Domain_Id);
                // Also shadows the shared objDBHelper with a helper built from _configuration.
                var objDBHelper = new MSSqlDBHelper(_configuration);

                return (await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[USP_GetCourseResumeOptions]", paramCol, CommandType.StoredProcedure)))
                  .AsEnumerable()
                  .Select(row => new CourseResumeOption
                  {
                      Option_Id = row.Field<long>("OptionId"),
                      Name = row.Field<string>("Name"),
                  }).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        #endregion
        #region "Course Language"
        /// <summary>
        /// Returns the languages set up for a course, including the launch and loading texts and
        /// whether each language is the default.
        /// </summary>
        public async Task<List<CourseLanguage>> GetCourseLanguages(CourseAuthorityRequest objRequestInfo)
        {
            List<CourseLanguage> objCourseLanguages = new List<CourseLanguage>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                // A null LanguageCode is replaced with an empty string before it is sent. This
                // writes back into the caller's request object, so after the call the caller sees
                // "" instead of null.
                if (objRequestInfo.LanguageCode == null || objRequestInfo.LanguageCode == "")
                {
                    objRequestInfo.LanguageCode = "";
                }
                paramCol.Add(new DBParameter { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.CourseCode });
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                paramCol.Add(new DBParameter { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.LanguageCode });
                DataSet dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[CA].[GetCourseLanguages]", paramCol, CommandType.StoredProcedure));
                // A null DataSet or one with no tables leaves the empty list, so the caller gets
                // an empty list rather than null.
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    // Columns are read by name. A DBNull in CourseCode or IsDefault throws,
                    // because those fields use non-nullable types, while null text columns simply
                    // become null strings.
                    objCourseLanguages =
                    dataSet.Tables[0].AsEnumerable().Select(field => new CourseLanguage()
                    {
                        CourseCode = field.Field<Guid>("CourseCode"),
                        LanguageCode = field.Field<string>("LanguageCode"),
                        LanguageName = field.Field<string>("LanguageName"),
                        LocalLanguageName = field.Field<string>("LocalLanguageName"),
                        lunch_txt1 = field.Field<string>("lunch_txt1"),
                        lunch_txt2 = field.Field<string>("lunch_txt2"),
                        lunch_txt3 = field.Field<string>("lunch_txt3"),
                        lunch_txt_btn = field.Field<string>("lunch_txt_btn"),
                        loading_content = field.Field<string>("loading_content"),
                        IsDefault = field.Field<bool>("IsDefault")
                    }).ToList();
                }
            }
            catch { throw; }
            return objCourseLanguages;
        }
        #endregion
        #region "Course Section"
        /// <summary>
        /// Returns only the top-level sections of a course. The full section list and the course's
        /// pages are passed to BindCourseSubSections for each of them, so the result depends on
        /// both procedure calls succeeding.
        /// </summary>
        public async Task<List<CourseSection>> GetCourseSections(CourseSectionRequest objRequestInfo)
        {
            List<CourseSection> objCourseParentSectionList = new List<CourseSection>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.CourseCode });
                // SectionId is sent as DbType.String here, whereas GetCoursePages sends the same
                // name as Int64. The value goes to a different procedure, ManageCourseSections.
                paramCol.Add(new DBParameter { Name = "@SectionId", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.SectionId });
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                paramCol.Add(new DBParameter { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.LanguageCode });
                // "S" makes ManageCourseSections return section rows. The same procedure is called
                // with "A" or "D" by the ManageCourseSections method below.
                paramCol.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "S" });
                // One flat table holds every section, and parent links are carried in
                // SectionParentId rather than in nested results.
                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[ManageCourseSections]", paramCol, CommandType.StoredProcedure));
                List<CourseSection> objCourseSectionList = new List<CourseSection>();
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    objCourseSectionList =
                    dataTable.AsEnumerable().Select(row => new CourseSection()
                    {
                        CourseCode = row.Field<Guid>("CourseCode"),
                        SectionId = row.Field<long>("SectionId"),
                        SectionName = row.Field<string>("SectionName"),
                        SectionParentId = row.Field<long>("SectionParentId"),
                        SectionSequence = row.Field<string>("SectionSequence"),
                        IsActive = row.Field<bool>("IsActive"),
                        Type = row.Field<string>("Type")
                    }).ToList();
                }
                // A parent id of 0 marks a top-level section. For example, with rows (1, parent
                // 0), (2, parent 1) and (3, parent 0), only sections 1 and 3 go into the returned
                // list. Section 2 stays available in objCourseSectionList for the binding step.
                objCourseParentSectionList.AddRange(objCourseSectionList.Where(x => x.SectionParentId == 0));
                List<CourseSection.CoursePage> objCoursePageList = new List<CourseSection.CoursePage>();
                // Only course, language and domain are copied. PageCode, SectionId, UserCode,
                // RoleCodes and InitUserCode keep their defaults on the new request, and
                // GetCoursePages sends those defaults as they are.
                CoursePageRequest objPageRequestInfo = new CoursePageRequest
                {
                    CourseCode = objRequestInfo.CourseCode,
                    LanguageCode = objRequestInfo.LanguageCode,
                    Ref_Domain_ID = objRequestInfo.Ref_Domain_ID
                };
                // Pages are fetched once for the whole course and shared across every call to
                // BindCourseSubSections below, so no extra database round trip is made per
                // section.
                objCoursePageList = await GetCoursePages(objPageRequestInfo);
                // Runs only after both lists are loaded. With no top-level sections the loop does
                // nothing, and the empty list is returned.
                foreach (var parentSection in objCourseParentSectionList)
                {
                    BindCourseSubSections(parentSection, objCourseSectionList, objCoursePageList);
                }
            }
            catch { throw; }
            return objCourseParentSectionList;
        }
        /// <summary>
        /// Applies an action to a set of sections identified by selectedCodes. The result is the
        /// helper's ExecuteNonQuery value.
        /// </summary>
        public async Task<int> ManageCourseSections(Galravia.API.Entity.Admin.Attribute.ManageActionRequest objRequestInfo)
        {
            int result = 0;
            DBParameterCollection paramCol = new DBParameterCollection();
            try
            {
                paramCol.Add(new DBParameter { Name = "@selectedCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCodes });
                paramCol.Add(new DBParameter { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                // The match is exact and case-sensitive: only "DELETE" sends "D", and every other
                // key, including "delete" or null, sends "A" together with the key itself.
                if (objRequestInfo.actionKey != "DELETE")
                {
                    paramCol.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "A" });
                }
                else
                {
                    paramCol.Add(new DBParameter { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "D" });
                }
                // The same procedure that GetCourseSections reads with "S" is used here for
                // writes, and @dbOperation chooses the branch.
                result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[CA].[ManageCourseSections]", paramCol, CommandType.StoredProcedure));
            }
            catch { throw; }
            return result;
        }
        #endregion
        #region "Course Page"
        /// <summary>
        /// Reads course pages, optionally narrowed by page, section, user and roles, and maps each
        /// row onto CourseSection.CoursePage, including video theme and resume settings.
        /// </summary>
        public async Task<List<CourseSection.CoursePage>> GetCoursePages(CoursePageRequest objRequestInfo)
        {
            List<CourseSection.CoursePage> objCoursePageList = new List<CourseSection.CoursePage>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                paramCol.Add(new DBParameter { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.CourseCode });
                paramCol.Add(new DBParameter { Name = "@PageCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.PageCode });
                paramCol.Add(new DBParameter { Name = "@SectionId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.SectionId });
                paramCol.Add(new DBParameter { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.LanguageCode });
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                paramCol.Add(new DBParameter { Name = "@RoleCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.RoleCodes });
                paramCol.Add(new DBParameter { Name = "@InitUserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.InitUserCode });
                // Returns a single table. A null or empty table leaves the empty list, so callers
                // such as GetCourseSections always receive a list.
                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[GetCoursePages]", paramCol, CommandType.StoredProcedure));
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    objCoursePageList =
                    (from p in dataTable.AsEnumerable()
                     select new CourseSection.CoursePage
                     {
                         // A null LayoutCode becomes Guid.Empty. IsCopied is null when
                         // OriginalPageCode is null, false when it equals PageCode, and true
                         // otherwise. For example, a page whose OriginalPageCode is another page's
                         // code reports IsCopied true, with CopiedPageCode set to that code.
                         PageCode = p.Field<Guid>("PageCode"),
                         PageTitle = p.Field<string>("PageTitle"),
                         PageSequence = p.Field<int>("PageSequence"),
                         LayoutCode = p.IsNull("LayoutCode") ? Guid.Empty : p.Field<Guid>("LayoutCode"),
                         SectionId = p.Field<long>("SectionId"),
                         IsActive = p.Field<bool>("IsActive"),
                         EnquiryCode = p.Field<Guid?>("EnquiryCode"),
                         TocLevel = p.Field<long>("TocLevel"),
                         ParentSectionName = p.Field<string>("ParentSectionName"),
                         HasVideoTheme = p.Field<bool?>("HasVideoTheme"),
                         VideoThemeTitle = p.Field<string>("VideoThemeTitle"),
                         VideoThemeUrl = p.Field<string>("VideoThemeUrl"),
                         VideoThemeOptionId = p.Field<long?>("VideoThemeOptionId"),
                         CourseResumeOptionId = p.Field<int?>("CourseResumeOptionId"),
                         CourseResumeStatic = p.Field<bool?>("CourseResumeStatic"),
                         CourseResumeDependent = p.Field<bool?>("CourseResumeDependent"),
                         CopiedPageCode = p.Field<Guid?>("OriginalPageCode"),
                         IsCopied =p.IsNull("OriginalPageCode")? (bool?)null : (p.Field<Guid?>("OriginalPageCode") != p.Field<Guid>("PageCode"))

                     }).ToList<CourseSection.CoursePage>();
                }
            }
            catch { throw; }
            return objCoursePageList;
        }

        /// <summary>
        /// Same procedure and mapping as GetCoursePages, plus an optional FormData column that is
        /// parsed into a dictionary of string keys and string values.
        /// </summary>
        public async Task<List<CourseSection.CoursePage>> GetCoursePagesWithFormData(CoursePageRequest objRequestInfo)
        {
            List<CourseSection.CoursePage> objCoursePageList = new List<CourseSection.CoursePage>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                paramCol.Add(new DBParameter { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                paramCol.Add(new DBParameter { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.CourseCode });
                paramCol.Add(new DBParameter { Name = "@PageCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.PageCode });
                paramCol.Add(new DBParameter { Name = "@SectionId", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.SectionId });
                paramCol.Add(new DBParameter { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.LanguageCode });
                paramCol.Add(new DBParameter { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                paramCol.Add(new DBParameter { Name = "@RoleCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.RoleCodes });
                paramCol.Add(new DBParameter { Name = "@InitUserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.InitUserCode });

                // The same procedure as GetCoursePages is called. FormData is read only if the
                // returned table contains that column.
                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[CA].[GetCoursePages]", paramCol, CommandType.StoredProcedure));
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    objCoursePageList = (from p in dataTable.AsEnumerable()
                                         select new CourseSection.CoursePage
                                         {
                                             // Columns.Contains lets the mapping work whether or
                                             // not the procedure returns FormData. A missing
                                             // column or a DBNull value gives null. Non-null text
                                             // must be a flat JSON object of string values, or
                                             // DeserializeObject throws and the catch rethrows.
                                             PageCode = p.Field<Guid>("PageCode"),
                                             PageTitle = p.Field<string>("PageTitle"),
                                             PageSequence = p.Field<int>("PageSequence"),
                                             LayoutCode = p.IsNull("LayoutCode") ? Guid.Empty : p.Field<Guid>("LayoutCode"),
                                             SectionId = p.Field<long>("SectionId"),
                                             IsActive = p.Field<bool>("IsActive"),
                                             EnquiryCode = p.Field<Guid?>("EnquiryCode"),
                                             TocLevel = p.Field<long>("TocLevel"),
                                             ParentSectionName = p.Field<string>("ParentSectionName"),
                                             HasVideoTheme = p.Field<bool?>("HasVideoTheme"),
                                             VideoThemeTitle = p.Field<string>("VideoThemeTitle"),
                                             VideoThemeUrl = p.Field<string>("VideoThemeUrl"),
                                             VideoThemeOptionId = p.Field<long?>("VideoThemeOptionId"),
                                             CourseResumeOptionId = p.Field<int?>("CourseResumeOptionId"),
                                             CourseResumeStatic = p.Field<bool?>("CourseResumeStatic"),
                                             CourseResumeDependent = p.Field<bool?>("CourseResumeDependent"),
                                             CopiedPageCode = p.Field<Guid?>("OriginalPageCode"),
                                             IsCopied = p.IsNull("OriginalPageCode") ? (bool?)null : (p.Field<Guid?>("OriginalPageCode") != p.Field<Guid>("PageCode")),
                                             FormData = dataTable.Columns.Contains("FormData") && !p.IsNull("FormData")
                                                 ? Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(p.Field<string>("FormData")!)
                                                 : null!
                                         }).ToList<CourseSection.CoursePage>();
                }
            }
            catch { throw; }
            // An empty or null table returns an empty list, never null.
            return objCoursePageList;
        }

        #endregion
    }

}
