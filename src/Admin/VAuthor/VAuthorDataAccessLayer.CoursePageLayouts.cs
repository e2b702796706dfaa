/*
 * Reads course page data for the authoring side from stored procedures and turns the result rows
 * into entity lists. GetCoursePage sends course, page, section, domain and language filters plus a
 * fixed operation flag, then maps one result table into CoursePage objects.
 * GetCoursePageLayoutInfoByCourse reads three result tables (pages, layout content and layout
 * properties) and attaches the content and property rows to each page whose EnquiryCode matches.
 * Both methods run the synchronous objDBHelper call on the thread pool through Task.Run and
 * rethrow any exception unchanged. When nothing comes back, the result is an empty list rather
 * than null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper;
using Galravia.API.Entity.Admin.VAuthor;
using Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Admin.VAuthor
{
    /// <summary>
    /// Represents the data access layer for Course related operations.
    /// </summary>
    public partial class VAuthorDataAccessLayer:BaseDataAccessLayer,IDisposable
    {
          /// <summary>
          /// Get CoursePage Details
          /// </summary>
          /// <param name="objRequestInfo">requestinfo</param>
          /// <returns>List of CoursePage</returns>
          public async Task<List<CoursePage>> GetCoursePage(CoursePageRequest objRequestInfo)
          {
               // Starts empty so that a null result table, or one with zero rows, makes the method
               // return an empty list instead of null.
               List<CoursePage> objCoursePageResult = new List<CoursePage>();
               // The catch only rethrows with a bare throw, which keeps the original stack trace,
               // so errors from parameter building, the database call or row mapping all reach the
               // caller unchanged.
               try
               {
                    DBParameterCollection dBParameterCollection = new DBParameterCollection();
                    dBParameterCollection.Add(new DBParameter()
                    {
                         Name = "@CourseCode",
                         ParamDirection = ParameterDirection.Input,
                         Type = DbType.Guid,
                         Value = objRequestInfo.CourseCode
                    });
                    dBParameterCollection.Add(new DBParameter()
                    {
                         Name = "@PageCode",
                         ParamDirection = ParameterDirection.Input,
                         Type = DbType.Guid,
                         Value = objRequestInfo.PageCode
                    });
                    // SectionId goes in as Int64, and the mapping below also reads the SectionId
                    // column as Int64, so the two types agree.
                    dBParameterCollection.Add(new DBParameter()
                    {
                         Name = "@SectionId",
                         ParamDirection = ParameterDirection.Input,
                         Type = DbType.Int64,
                         Value = objRequestInfo.SectionId
                    });	
                    dBParameterCollection.Add(new DBParameter()
                    {
                         Name = "@Ref_Domain_ID",
                         ParamDirection = ParameterDirection.Input,
                         Type = DbType.Int64,
                         Value = objRequestInfo.Ref_Domain_ID
                    });
                    dBParameterCollection.Add(new DBParameter()
                    {
                         Name = "@LanguageCode",
                         ParamDirection = ParameterDirection.Input,
                         Type = DbType.String,
                         Value = objRequestInfo.LanguageCode
                    });
                    // This method always sends the same literal operation value, so only this one
                    // mode of the procedure is ever used from here.
                    dBParameterCollection.Add(new DBParameter()
                    {
                         Name = "@dbOperation",
                         ParamDirection = ParameterDirection.Input,
                         Type = DbType.String,
                         Value = "S"
                    });
                    // Task.Run moves the blocking ExecuteDataTable call onto a thread pool thread,
                    // so the awaiting caller is not held up, but that pool thread stays busy until
                    // the database returns.
                    DataTable objSetData = await Task.Run(() => objDBHelper.ExecuteDataTable("USP_VAUTHOR_GET_SECTIONPAGE", dBParameterCollection, CommandType.StoredProcedure));
                    // A null table and an empty table are treated the same way: the list stays
                    // empty and no mapping runs.
                    if (objSetData != null && objSetData.Rows.Count > 0)
                    {
                        // The query is deferred and runs at ToList. Field<T> on a non-nullable
                        // type such as Guid, Int64, Int32 or bool throws if the column holds
                        // DBNull, and a missing column name throws too; string columns simply come
                        // back as null.
                        var results = from row in objSetData.AsEnumerable()
                                      select new CoursePage()
                                       {
                                           PageCode = row.Field<Guid>("PageCode"),
                                           SectionId = row.Field<Int64>("SectionId"),
                                           PageTitle = row.Field<string>("PageTitle"),
                                           LayoutCode = row.Field<Guid>("LayoutCode"),
                                           EnquiryCode = row.Field<Guid>("EnquiryCode"),
                                           PageSequence = row.Field<Int32>("PageSequence"),
                                           LayoutIdentifier = row.Field<string>("LayoutIdentifier"),
                                           IsActive = row.Field<bool>("IsActive"),
                                           Type = row.Field<string>("Type"),
                                           PageId = row.Field<string>("PageId"),
                                       };
                        // Exceptions from the mapping above surface at this line, because
                        // materialising the list is what runs the query.
                        objCoursePageResult = results.ToList();
                    }
               }
               catch
               {
                    throw;
               }
               return objCoursePageResult;
          }	

        /// <summary>
        /// Get CoursePageLayoutInfo Details
        /// </summary>
        /// <param name="objRequestInfo">requestinfo</param>
        /// <returns>List of CoursePage</returns>
        public async Task<List<CoursePage>> GetCoursePageLayoutInfoByCourse(CoursePageRequest objRequestInfo)
        {
            // Starts empty so a result set without page rows still returns an empty list and the
            // attach loop below has nothing to do.
            List<CoursePage> objCoursePageResult = new List<CoursePage>();
            // Starts empty so pages still get empty, non-null lists when the second table has no
            // rows.
            List<CoursePageLayoutContent> objCoursePageLayoutContent = new List<CoursePageLayoutContent>();
            List<CoursePageLayoutProperty> objCoursePageLayoutProperty = new List<CoursePageLayoutProperty>();
            try
            {
                DBParameterCollection dBParameterCollection = new DBParameterCollection();
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@CourseCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Guid,
                    Value = objRequestInfo.CourseCode
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                dBParameterCollection.Add(new DBParameter()
                {
                    Name = "@LanguageCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = DbType.String,
                    Value = objRequestInfo.LanguageCode
                });
                // The code that follows expects the data set to hold at least three tables in a
                // fixed order: pages, layout content, then layout properties.
                DataSet objSetData = await Task.Run(() => objDBHelper.ExecuteDataSet("USP_VAUTHOR_GET_SECTIONPAGELAYOUTCONTENT", dBParameterCollection, CommandType.StoredProcedure));
                // Only the data set itself is checked for null. Reading Tables[0], Tables[1] and
                // Tables[2] by index throws if fewer than three tables come back.
                if (objSetData != null)
                {
                    if(objSetData.Tables[0].Rows.Count > 0)
                    {
                        // Unlike GetCoursePage, this mapping fills SectionName and SubSectionName
                        // but does not set Type or PageId on the page objects.
                        var resultsPage = from row in objSetData.Tables[0].AsEnumerable()
                                          select new CoursePage()
                                          {
                                              PageCode = row.Field<Guid>("PageCode"),
                                              SectionId = row.Field<Int64>("SectionId"),
                                              PageTitle = row.Field<string>("PageTitle"),
                                              LayoutCode = row.Field<Guid>("LayoutCode"),
                                              EnquiryCode = row.Field<Guid>("EnquiryCode"),
                                              PageSequence = row.Field<Int32>("PageSequence"),
                                              LayoutIdentifier = row.Field<string>("LayoutIdentifier"),
                                              SectionName = row.Field<string>("SectionName"),
                                              SubSectionName = row.Field<string>("SubSectionName"),
                                              IsActive = row.Field<bool>("IsActive")
                                          };
                        objCoursePageResult = resultsPage.ToList();
                    }
                    // Content rows are kept in one flat list here and are only linked to pages
                    // later, by EnquiryCode.
                    if (objSetData.Tables[1].Rows.Count > 0)
                    {
                        var resultsLayoutContent = from row in objSetData.Tables[1].AsEnumerable()
                                          select new CoursePageLayoutContent()
                                          {
                                              ControlTypeName = row.Field<string>("ControlTypeName"),
                                              EnquiryFieldValue = row.Field<string>("EnquiryFieldValue"),
                                              EnquiryFieldValue2 = row.Field<string>("EnquiryFieldValue2"),
                                              EnquiryCode = row.Field<Guid>("EnquiryCode"),
                                              FormCreatorFieldCode = row.Field<Guid>("FormCreatorFieldCode"),
                                              FormFieldVersionCode = row.Field<Guid>("FormFieldVersionCode"),
                                              FormCreatorFieldName = row.Field<string>("FormCreatorFieldName"),
                                              AreaType = row.Field<string>("AreaType"),
                                              Height = row.Field<Int32>("Height"),
                                              ImageX = row.Field<Int32>("ImageX"),
                                              ImageY = row.Field<Int32>("ImageY"),
                                              Width = row.Field<Int32>("Width"),
                                          };
                        objCoursePageLayoutContent = resultsLayoutContent.ToList();
                    }
                    // Property rows carry their own PageCode and LayoutCode, but the loop below
                    // links them to pages by EnquiryCode only.
                    if (objSetData.Tables[2].Rows.Count > 0)
                    {
                        var resultsLayoutProperty = from row in objSetData.Tables[2].AsEnumerable()
                                                    select new CoursePageLayoutProperty()
                                                    {
                                                        JsonPropertyCode = row.Field<Guid>("JsonPropertyCode"),
                                                        LayoutCode = row.Field<Guid>("LayoutCode"),
                                                        LayoutIdentifier = row.Field<string>("LayoutIdentifier"),
                                                        EnquiryCode = row.Field<Guid>("EnquiryCode"),
                                                        FormCreatorFieldCode = row.Field<Guid>("FormCreatorFieldCode"),
                                                        FormFieldVersionCode = row.Field<Guid>("FormFieldVersionCode"),
                                                        LayoutName = row.Field<string>("LayoutName"),
                                                        PageCode = row.Field<Guid>("PageCode"),
                                                        PageId = row.Field<string>("PageId"),
                                                        PropertyName = row.Field<string>("PropertyName"),
                                                    };
                        objCoursePageLayoutProperty = resultsLayoutProperty.ToList();
                    }
                }
                // Each page gets fresh content and property lists, so every returned page has
                // non-null lists even when nothing matches. A row whose EnquiryCode is shared by
                // several pages is added to each of them. For example, with pages A (E1) and B
                // (E2) and content rows E1, E1, E2, page A gets two rows and B gets one. Rows
                // whose EnquiryCode matches no page are dropped, and each page scans both flat
                // lists in full.
                foreach (var objCoursePage in objCoursePageResult)
                {
                    objCoursePage.objCoursePageLayoutContentList = new List<CoursePageLayoutContent>();
                    // The Count() test only skips adding an empty sequence. AddRange with no
                    // matches would leave the list the same, so the result does not depend on this
                    // check.
                    if(objCoursePageLayoutContent.Where(x => x.EnquiryCode == objCoursePage.EnquiryCode).Count() > 0)
                    {
                        objCoursePage.objCoursePageLayoutContentList.AddRange(objCoursePageLayoutContent.Where(x => x.EnquiryCode == objCoursePage.EnquiryCode));
                    }
                    objCoursePage.objCoursePageLayoutPropertyList = new List<CoursePageLayoutProperty>();
                    if(objCoursePageLayoutProperty.Where(x => x.EnquiryCode == objCoursePage.EnquiryCode).Count() > 0)
                    {
                        objCoursePage.objCoursePageLayoutPropertyList.AddRange(objCoursePageLayoutProperty.Where(x => x.EnquiryCode == objCoursePage.EnquiryCode));
                    }
                }  
            }
            catch
            {
                throw;
            }
            // If the first table has no rows, this returns an empty list even when the content and
            // property tables have rows, because those rows are only reachable through pages.
            return objCoursePageResult;
        }	
	} 
}
