/*
 * Reads and writes course-authoring data: it builds a nested section tree in memory and calls
 * stored procedures for tooltip data, package zip requests, common settings, course languages and
 * audio settings. Each database method fills a DBParameterCollection, runs the helper's
 * synchronous call inside Task.Run, and maps the returned table rows onto entity objects. Most
 * methods share the inherited objDBHelper, but the zip request method builds its own MSSqlDBHelper
 * from _configuration. The common-setting read, save and manage methods all call one procedure,
 * and its @dbOperation value picks the action: "S" for the read, "D" for the manage call, and the
 * caller's Flag for the save.
 */
using DocumentFormat.OpenXml.Presentation;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Security.Policy;
using ClosedXML.Excel;

using Microsoft.Extensions.Configuration;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.VAuthor;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Attribute;

namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{
    public partial class VAuthorDataAccessLayer : BaseDataAccessLayer, IDisposable
    {

        /// <summary>
        /// Builds the tree recursively, so it works at any depth. For each section, it filters the
        /// full flat section list by SectionParentId and the flat page list by SectionId, then
        /// descends into each child. Example: A(id 1), B(id 2, parent 1), C(id 3, parent 2), and
        /// page p in section 2. Binding A gives A children [B] and no pages; B then gets [C] and
        /// [p]; C gets empty lists and the recursion ends. Every level rescans both flat lists. The
        /// parent links must form a tree, because recursion stops only at a section with no
        /// children.
        /// </summary>
        public void BindCourseSubSections(CourseSection objParentCourseSection, List<CourseSection> objCourseSectionList, List<CourseSection.CoursePage> objCoursePageList)
        {

            // Both lists are replaced, not appended to, so binding the same section twice does not
            // duplicate its children or pages.
            objParentCourseSection.objCourseSectionChildList = new List<CourseSection>();
            objParentCourseSection.objCourseSectionChildList.AddRange(objCourseSectionList.Where(x => x.SectionParentId == objParentCourseSection.SectionId));

            objParentCourseSection.objCourseSubSectionPageList = new List<CourseSection.CoursePage>();
            // A page is attached only to the section whose SectionId it holds directly. Pages in
            // deeper sections are reached through the child sections.
            objParentCourseSection.objCourseSubSectionPageList.AddRange(objCoursePageList.Where(x => x.SectionId == objParentCourseSection.SectionId));

            // Sections with no children end the recursion here. Their two lists stay empty rather
            // than null.
            if (objParentCourseSection.objCourseSectionChildList.Count > 0)
            {
                foreach (CourseSection objSubSection in objParentCourseSection.objCourseSectionChildList)
                {
                    BindCourseSubSections(objSubSection, objCourseSectionList, objCoursePageList);
                }
            }
        }

        /// <summary>
        /// Returns the procedure's raw DataSet without mapping it, so the caller must know the
        /// table and column layout the procedure produces.
        /// </summary>
        public async Task<DataSet> GetEngineTooltipPropertyData(string LanguageCode)
        {
            DBParameterCollection ObJParameterCOl;

            try
            {
                ObJParameterCOl = new DBParameterCollection();
                ObJParameterCOl.Add(new DBParameter() { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = LanguageCode });
                // Task.Run moves the blocking database call onto a thread-pool thread. The caller
                // can await it, but the database work itself stays synchronous.
                return await Task.Run(() => objDBHelper.ExecuteDataSet("[CA].[SP_GetEngineTooltipPropertyData]", ObJParameterCOl, CommandType.StoredProcedure));
            }
            catch { throw; }
        }
        /// <summary>
        /// Lists pending and finished zip-package requests for a domain, optionally narrowed to one
        /// course. The method returns an empty list, never null, when the dataset is null or its
        /// first table has no rows.
        /// </summary>
        public async Task<List<CoursePackageZipInfo>> GetCoursePackageZipRequests(Guid? CourseCode, long DomainID)
        {
            List<CoursePackageZipInfo> objCoursePackageZipInfoList = new List<CoursePackageZipInfo>();
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(param);

                // CourseCode may be null. It is passed as it is, and what a null means for the
                // filter is decided inside the procedure.
                param = new DBParameter("@CourseCode", CourseCode, DbType.Guid);
                paramCol.Add(param);

                // "S" selects the read branch of the shared zip-request procedure.
                param = new DBParameter("@dbOperation", "S", DbType.String);
                paramCol.Add(param);

                // This local helper hides the inherited objDBHelper field, so this call uses a
                // connection built from _configuration instead of the shared helper.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                DataSet ds = await Task.Run<DataSet>(() => objDBHelper.ExecuteDataSet("[CA].[spManageCoursePackageZipRequests]", paramCol, CommandType.StoredProcedure));

                if (ds != null)
                {
                    // Reading Tables[0] requires the procedure to return at least one result
                    // table. Unlike the common-settings read, there is no table-count check here.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Field<Guid>, Field<DateTime> and Field<bool> on non-nullable types throw
                        // if the column holds DBNull, so those columns must always have values.
                        // RequestCompletedOn is read as a string, so the procedure must return it
                        // in text form.
                        objCoursePackageZipInfoList = ds.Tables[0].AsEnumerable()
                                        .Select(row => new CoursePackageZipInfo
                                        {
                                            CourseCode = row.Field<Guid>("CourseCode"),
                                            RequestedBy = row.Field<string>("RequestedBy"),
                                            RequestedOn = row.Field<DateTime>("RequestedOn"),
                                            IsProcessed = row.Field<bool>("IsProcessed"),
                                            RequestCompletedOn = row.Field<string>("RequestCompletedOn"),
                                            RequestMessage = row.Field<string>("RequestMessage")
                                        }).ToList();
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }




            return objCoursePackageZipInfoList;
        }

        //Fetching the common setting property via language code basis
        public async Task<List<CourseCommonSetting>> GetCourseCommonSettings(CourseCommonSettingRequest objRequestInfo)
        {
            // Reads the common settings for one language, domain and user through the "S" branch
            // of ManageCourseCommonSettings.
            DBParameterCollection ObJParameterCOl;
            // Starts as an empty list, so a null dataset or a dataset with no tables returns an
            // empty list rather than null.
            List<CourseCommonSetting> objCourseSetting = new List<CourseCommonSetting>();
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                ObJParameterCOl.Add(new DBParameter() { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.CourseLanguageCode });
                ObJParameterCOl.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                ObJParameterCOl.Add(new DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                ObJParameterCOl.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "S" });

                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[CA].[ManageCourseCommonSettings]", ObJParameterCOl, CommandType.StoredProcedure));

                if (ds != null)
                {
                    // Guards against an empty dataset before Tables[0] is read. An empty first
                    // table still yields an empty list through Select.
                    if (ds.Tables.Count > 0)
                    {
                        // Each row becomes one setting. The value-type fields (the Guid codes, the
                        // bools and CourseResumeOptionId) throw if their column is DBNull, so the
                        // procedure must return non-null values for them. The string columns
                        // accept nulls.
                        objCourseSetting = ds.Tables[0].AsEnumerable().Select(row => new CourseCommonSetting
                        {
                            CommonSettingCode = row.Field<Guid>("CommonSettingCode"),
                            CommonSettingName = row.Field<string>("CommonSettingName"),
                            CourseLogoPath = row.Field<string>("CourseLogoPath"),
                            CourseAudioPath = row.Field<string>("CourseAudioPath"),
                            HeaderBand = (bool)row.Field<bool>("HeaderBand"),
                            IsDisclaimerRequired = (bool)row.Field<bool>("IsDisclaimerRequired"),
                            ProvideClosingStatement = row.Field<string>("ProvideClosingStatement"),
                            IsHeadsetRequired = (bool)row.Field<bool>("IsHeadsetRequired"),
                            Orientation = (bool)row.Field<bool>("Orientation"),
                            ShowMenu = (bool)row.Field<bool>("ShowMenu"),
                            IsColorSchemeRequired = (bool)row.Field<bool>("IsColorSchemeRequired"),
                            AudioEndNext = (bool)row.Field<bool>("AudioEndNext"),
                            PageAutoNext = (bool)row.Field<bool>("PageAutoNext"),
                            CourseResumeOptionId = (int)row.Field<int>("CourseResumeOptionId"),
                            HeadsetStatement = row.Field<string>("HeadsetStatement"),
                            DisclaimerStatement = row.Field<string>("DisclaimerStatement"),
                            HeadsetTxtAudio = row.Field<string>("HeadsetTxtAudio"),
                            DisclaimerAudio = row.Field<string>("DisclaimerAudio"),
                            HeadsetTxtAudioCode = row.Field<Guid>("HeadsetTxtAudioCode"),
                            DisclaimerAudioCode = row.Field<Guid>("DisclaimerAudioCode"),
                            NavigationBgColor = row.Field<string>("NavigationBgColor"),
                            NavigationBtnColor = row.Field<string>("NavigationBtnColor"),
                            CourseBackgroundColor = row.Field<string>("CourseBackgroundColor"),
                            UseDefaultCourseLogo = (bool)row.Field<bool>("UseDefaultCourseLogo"),
                            IsIntroScreenRequired = (bool)row.Field<bool>("IsIntroScreenRequired"),
                            IntroScreenStatement = row.Field<string>("IntroScreenStatement"),
                            IntroScreenImage = row.Field<string>("IntroScreenImage"),
                            IntroScreenAudio = row.Field<string>("IntroScreenAudio"),
                            IsExploreScreenRequired = (bool)row.Field<bool>("IsExploreScreenRequired"),
                            ExploreScreenStatement = row.Field<string>("ExploreScreenStatement"),
                            ExploreScreenImage = row.Field<string>("ExploreScreenImage"),
                            ExploreScreenAudio = row.Field<string>("ExploreScreenAudio"),

                        }).ToList();
                    }
                }
            }
            catch { throw; }
            return objCourseSetting;

        }

        public async Task<int> SaveCourseCommonSetting(CourseCommonSettingRequest objRequestInfo, string Flag)
        {
            DBParameterCollection ObJParameterCOl;
            // Stays 0 only if ExecuteNonQuery is never reached. Otherwise it holds the
            // affected-row count that ADO.NET reports, which is -1 when the procedure suppresses
            // row counts.
            int RowEffected = 0;
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                ObJParameterCOl.Add(new DBParameter() { Name = "@CommonSettingCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseCommonSetting.CommonSettingCode });
                ObJParameterCOl.Add(new DBParameter() { Name = "@CommonSettingName", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.CommonSettingName });
                ObJParameterCOl.Add(new DBParameter() { Name = "@LanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.LanguageCode });
                ObJParameterCOl.Add(new DBParameter() { Name = "@CourseLogoPath", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.CourseLogoPath });
                ObJParameterCOl.Add(new DBParameter() { Name = "@CourseAudioPath", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.CourseAudioPath });
                ObJParameterCOl.Add(new DBParameter() { Name = "@HeaderBand", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseCommonSetting.HeaderBand });
                ObJParameterCOl.Add(new DBParameter() { Name = "@IsDisclaimerRequired", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseCommonSetting.IsDisclaimerRequired });
                ObJParameterCOl.Add(new DBParameter() { Name = "@ProvideClosingStatement", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.ProvideClosingStatement });
                ObJParameterCOl.Add(new DBParameter() { Name = "@IsHeadsetRequired", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseCommonSetting.IsHeadsetRequired });
                ObJParameterCOl.Add(new DBParameter() { Name = "@Orientation", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseCommonSetting.Orientation });
                ObJParameterCOl.Add(new DBParameter() { Name = "@ShowMenu", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseCommonSetting.ShowMenu });
                ObJParameterCOl.Add(new DBParameter() { Name = "@IsColorSchemeRequired", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseCommonSetting.IsColorSchemeRequired });
                ObJParameterCOl.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                ObJParameterCOl.Add(new DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                ObJParameterCOl.Add(new DBParameter() { Name = "@AudioEndNext", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseCommonSetting.AudioEndNext });
                ObJParameterCOl.Add(new DBParameter() { Name = "@PageAutoNext", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseCommonSetting.PageAutoNext });
                ObJParameterCOl.Add(new DBParameter() { Name = "@CourseResumeOptionId", ParamDirection = ParameterDirection.Input, Type = DbType.Int32, Value = objRequestInfo.objCourseCommonSetting.CourseResumeOptionId });
                ObJParameterCOl.Add(new DBParameter() { Name = "@HeadsetStatement", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.HeadsetStatement });
                ObJParameterCOl.Add(new DBParameter() { Name = "@DisclaimerStatement", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.DisclaimerStatement });
                ObJParameterCOl.Add(new DBParameter() { Name = "@HeadsetTxtAudio", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.HeadsetTxtAudio });
                ObJParameterCOl.Add(new DBParameter() { Name = "@DisclaimerAudio", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.DisclaimerAudio });
                ObJParameterCOl.Add(new DBParameter() { Name = "@HeadsetTxtAudioCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseCommonSetting.HeadsetTxtAudioCode });
                ObJParameterCOl.Add(new DBParameter() { Name = "@DisclaimerAudioCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.objCourseCommonSetting.DisclaimerAudioCode });
                ObJParameterCOl.Add(new DBParameter() { Name = "@UseDefaultCourseLogo", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseCommonSetting.UseDefaultCourseLogo });
                ObJParameterCOl.Add(new DBParameter() { Name = "@NavigationBgColor", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.NavigationBgColor });
                ObJParameterCOl.Add(new DBParameter() { Name = "@NavigationBtnColor", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.NavigationBtnColor });
                ObJParameterCOl.Add(new DBParameter() { Name = "@CourseBackgroundColor", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.CourseBackgroundColor });
                // @dbOperation sits among the data parameters here. The procedure tells the
                // operations apart only by this value, so a Flag it does not recognise reaches no
                // branch the code can detect.
                ObJParameterCOl.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                ObJParameterCOl.Add(new DBParameter() { Name = "@IsIntroScreenRequired", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseCommonSetting.IsIntroScreenRequired });
                ObJParameterCOl.Add(new DBParameter() { Name = "@IntroScreenStatement", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.IntroScreenStatement });
                ObJParameterCOl.Add(new DBParameter() { Name = "@IntroScreenAudio", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.IntroScreenAudio });
                ObJParameterCOl.Add(new DBParameter() { Name = "@IntroScreenImage", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.IntroScreenImage });
                ObJParameterCOl.Add(new DBParameter() { Name = "@IsExploreScreenRequired", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.objCourseCommonSetting.IsExploreScreenRequired });
                ObJParameterCOl.Add(new DBParameter() { Name = "@ExploreScreenStatement", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.ExploreScreenStatement });
                ObJParameterCOl.Add(new DBParameter() { Name = "@ExploreScreenAudio", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.ExploreScreenAudio });
                ObJParameterCOl.Add(new DBParameter() { Name = "@ExploreScreenImage", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.objCourseCommonSetting.ExploreScreenImage });
                // The save uses ExecuteNonQuery, so any rows the procedure selects are discarded
                // and only the count comes back.
                RowEffected = await Task.Run(() => objDBHelper.ExecuteNonQuery("[CA].[ManageCourseCommonSettings]", ObJParameterCOl, CommandType.StoredProcedure));

            }
            catch { throw; }
            return RowEffected;
        }

        /// <summary>
        /// Applies an action, chosen by actionKey, to the settings listed in selectedCodes. Both
        /// are passed as strings, and any splitting of selectedCodes happens inside the procedure.
        /// The "D" branch of the shared procedure is used, and the outcome comes back as Status and
        /// Message in the first result row.
        /// </summary>
        public async Task<ResponseInfo> ManageCourseCommonSetting(ManageActionRequest objRequestInfo)
        {
            DBParameterCollection ObJParameterCOl;

            ResponseInfo objResponseInfo = new ResponseInfo();
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                ObJParameterCOl.Add(new DBParameter() { Name = "@selectedCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.selectedCodes });
                ObJParameterCOl.Add(new DBParameter() { Name = "@actionKey", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.actionKey });
                ObJParameterCOl.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                // The value is fixed as "D", so this method cannot reach the procedure's read or
                // save branches whatever actionKey holds.
                ObJParameterCOl.Add(new DBParameter() { Name = "@dbOperation", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = "D" });

                DataTable dt = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[CA].[ManageCourseCommonSettings]", ObJParameterCOl, CommandType.StoredProcedure);
                });

                // When the procedure returns no rows, the ResponseInfo is returned exactly as
                // constructed, with neither Status nor Message set here.
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Convert.ToInt32 throws InvalidCastException on DBNull, so the procedure must
                    // always return a Status value. Convert.ToString turns DBNull into an empty
                    // string.
                    objResponseInfo.Status = Convert.ToInt32(dt.Rows[0]["Status"]);
                    objResponseInfo.Message = Convert.ToString(dt.Rows[0]["Message"]);
                }
            }
            catch
            {
                throw;
            }
            return objResponseInfo;
        }

        /// <summary>
        /// Saves a course's language assignment with USP_SaveCourseLanguages. LanguageCodes is one
        /// string, possibly holding several codes, and the procedure parses it. IsDefault is passed
        /// alongside and applies to the whole call.
        /// </summary>
        public async Task<int> SaveCourseLanguage(ClsCourseLanguage objRequestInfo)
        {
            DBParameterCollection ObJParameterCOl;
            int RowEffected = 0;
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                ObJParameterCOl.Add(new DBParameter() { Name = "@CourseCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = objRequestInfo.CourseCode });
                ObJParameterCOl.Add(new DBParameter() { Name = "@LanguageCodes", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.LanguageCodes });
                ObJParameterCOl.Add(new DBParameter() { Name = "@IsDefault", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = objRequestInfo.IsDefault });
                ObJParameterCOl.Add(new DBParameter() { Name = "@Ref_Domain_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                ObJParameterCOl.Add(new DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });

                // Returns the affected-row count from ExecuteNonQuery. This is -1 if the procedure
                // suppresses counts, so callers should not treat it as a success flag without
                // knowing the procedure.
                RowEffected = await Task.Run(() => objDBHelper.ExecuteNonQuery("[CA].[USP_SaveCourseLanguages]", ObJParameterCOl, CommandType.StoredProcedure));

            }
            catch { throw; }
            return RowEffected;
        }

        public async Task<List<CourseAudioSettingInfo>> GetCourseAudioSettings(CourseAudioSettingRequestInfo objRequestInfo)
        {
            DBParameterCollection ObJParameterCOl;
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                ObJParameterCOl.Add(new DBParameter() { Name = "@CourseLanguageCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.CourseLanguageCode });
                ObJParameterCOl.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = objRequestInfo.Ref_Domain_ID });
                ObJParameterCOl.Add(new DBParameter() { Name = "@UserCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = objRequestInfo.UserCode });
                DataSet audioSettings = await Task.Run(() => objDBHelper.ExecuteDataSet("[CA].[ManageCourseAudioSettings]", ObJParameterCOl, CommandType.StoredProcedure));
                // Reads Tables[0] without a null or count check, so the procedure must return a
                // dataset with at least one table. The converter on _baseDataAccessLayer decides
                // how column names match the properties of CourseAudioSettingInfo.
                return _baseDataAccessLayer.ConvertDataTableToList<CourseAudioSettingInfo>(audioSettings.Tables[0]);
            }
            catch { throw; }
        }
    }
}
