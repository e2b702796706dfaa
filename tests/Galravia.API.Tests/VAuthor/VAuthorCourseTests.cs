/*
 * Drives the authoring-tool data-access layer through its course, review, section and page calls,
 * and checks each call in both directions. Each step queues result sets for a stored procedure
 * with Answer, calls the DAL, then asserts on the mapped entities and on the parameters that Sent
 * reports for that procedure. Column lists use the Rows format and are filled with its type
 * defaults, so expected values such as 1L, Day or a column's own name come from Fill and not from
 * the DAL. When a later step calls the same procedure again, the test answers that procedure again
 * before the call.
 */
using System.Data;
using Galravia.API.DataAccessLayer.Admin.VAuthor;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Attribute;
using Galravia.API.Entity.Admin.VAuthor;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.VAuthor.Rows;

namespace Galravia.API.Tests.VAuthor
{
    /// <summary>
    /// Authoring-tool courses, their review, sections and pages.
    /// </summary>
    public class VAuthorCourseTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets its own DAL
        /// from Create.
        /// </summary>
        private readonly VAuthorDataAccessLayer dal = Create<VAuthorDataAccessLayer>();

        /// <summary>
        /// Holds every column the course reader maps, in the Rows format where an untyped name is
        /// nvarchar. Only CourseTemplateCode and CourseTime are overridden below, so the rest of
        /// the row comes from the defaults: CourseId is 1L, CreatedOn is Day, and CourseCode is
        /// G(1). That CourseCode is what links the course to its language rows.
        /// </summary>
        private const string CourseColumns = "CourseCode:uniqueidentifier, CourseId:bigint, CourseName, LanguageCourseName, CourseTemplateCode:uniqueidentifier, CourseTemplateName, TemplateIdentifier, CourseTypeCode:uniqueidentifier, CourseTypeName, CourseTypeIdentifier, CurrentStep:int, CourseTopic, AssessmentTime, QuestionTime, IsTimeQuestionWise:bit, PersonalisedIntroVideoId:int, ThemeVideoId:int, IsRequireGameVideo:bit, PersonalisedIntoVideoPath, ThemeVideoPath, GameVideoPath, IsGlossaryDataRequired:bit, GlossaryDataExcelPath, IsResourceFileRequired:bit, CourseTime:float, TemplateThumbnailImage, OptionRandomize:bit, PassingScore:int, QuestionBank, QuestionRandomize:bit, QuestionRequired, CoursePreviewLink, CourseZipLink, PublishedOn, Ref_Course_ID:bigint, Ref_Topic_ID:bigint, Ref_Category_ID:bigint, Ref_Course_Type_ID:bigint, IsCourseInEditMode:bit, IsReviewer:bit, Course_Path, StatusMark, CourseStatusCode:uniqueidentifier, PackageSize, StatusIdentifier, StatusName, DownloadPkgReqCount:bigint, IsPublished:bit, IsAssigned:bit, AssignedUserCount:int, CourseSPPreviewLink, LanguageCode, DefaultLanguageCode, AudioSettingCode:uniqueidentifier, CommonSettingCode:uniqueidentifier, CourseBackgroundColor, CourseLogoPath, CourseAudioPath, HeaderBand:bit, IsSystemCheck:bit, IsDisclaimerRequired:bit, ProvideClosingStatement, PlayerType, IsHeadsetRequired:bit, Orientation:bit, ShowMenu:bit, IsColorSchemeRequired:bit, NavigationBtnColor, NavigationBgColor, TextScalling:bit, AudioEndNext:bit, PageAutoNext:bit, CourseResumeOptionId:int, HeadsetStatement, DisclaimerStatement, HeadsetTxtAudio, DisclaimerAudio, UseDefaultCourseLogo:bit, DisclaimerAudioCode:uniqueidentifier, HeadsetTxtAudioCode:uniqueidentifier, IsIntroScreenRequired:bit, IntroScreenStatement, IntroScreenImage, IntroScreenAudio, IsExploreScreenRequired:bit, ExploreScreenStatement, ExploreScreenImage, ExploreScreenAudio, CourseGUITemplateCode:uniqueidentifier, GuiIdentifier, GuiName, IsActive:bit, CreatedBy, CreatedOn:datetime, ModifiedOn:datetime, ReviewAssessment:bit, isMobile:bit, isOffline:bit, LearningStandard";
        /// <summary>
        /// Internal so that VAuthorSetupTests can build its template result sets from the same
        /// column list.
        /// </summary>
        internal const string TemplateColumns = "CourseTemplateCode:uniqueidentifier, TemplateName, TemplateDescription, TemplateIdentifier, TemplateThumbnailImage, TemplateMobileCompatibility:bit, TemplatePackagePath, LayoutImagePath, FolderName, CourseTemplateId:bigint, IsActive:bit, IsHorizontalTemplate:bit, IsVerticalTemplate:bit, DisplaySequence:int, TemplateType";
        /// <summary>
        /// ImageType decides whether the DAL puts a row in a template's horizontal image list or
        /// its vertical one.
        /// </summary>
        internal const string ImageColumns = "CourseTemplateCode:uniqueidentifier, ImageType, TemplateImagePath, TemplateImageName";
        /// <summary>
        /// Columns of the first of the eight result sets that GetCourseDetails reads. The other
        /// seven are written inline at the call.
        /// </summary>
        private const string CourseDetailColumns = "Ref_Course_ID:bigint, Ref_Course_Type_ID:bigint, Ref_Category_ID:bigint, Ref_Topic_ID:bigint, Ref_FF_ID:bigint, Ref_Rating_ID:bigint, Ref_Training_ID:bigint, Ref_CourseLevel_ID:bigint, Ref_Language_ID:bigint, Ref_Author_ID:bigint, Ref_ScormItem_ID:bigint, Ref_Certificate_ID:bigint, PreAssessmentID:bigint, MidAssessmentID:bigint, PostAssessmentID:bigint, Ref_Provider_ID:bigint, Course_Name, Course_ID, ExternalID, Course_Path, Course_StartFile, Course_Description, ShortDescription, Big_Image, Thumb_Image, Demo_Video, ToolName, singleCourseFilePath, Course_Width:int, Course_Height:int, Course_Keyword, CourseStartDate, CourseEndDate, UserCourseExpiryDate, UserCourseDueDate, Course_Time:float, ManDays:decimal, IsScorm:int, IsVisible:bit, IsCatalogue:bit, IsMobile:bit, IsOffline:bit, Certificate:bit, CourseMandatory:int, WorkPlace:int, CourseOrientations:int, IsRating:int, IsRatingMandatory:bit, RatingAppearInPopUp:bit, IsFeedback:int, IsFeedBackMandatory:bit, IsFeedBackInPopUp:bit, AssignedUserCount:int, IsLaunchInNewWindow:bit, IsParentCourse:bit, CompletionPoint:int, PointSendByCourse:bit, BadgeSendByCourse:bit, ShowLeaderboard:bit, IsFeatured:bit, IsSuggestionRequired:bit, IsAskToExpert:bit, ExpertEmailIds, LockAfterCompleted:bit, MandatoryAttempts:int";
        /// <summary>
        /// Page columns shared by the tree, copy-mark and form-data tests. The form-data test
        /// appends FormData to this list.
        /// </summary>
        private const string PageColumns = "PageCode:uniqueidentifier, PageTitle, PageSequence:int, LayoutCode:uniqueidentifier, SectionId:bigint, IsActive:bit, EnquiryCode:uniqueidentifier, TocLevel:bigint, ParentSectionName, HasVideoTheme:bit, VideoThemeTitle, VideoThemeUrl, VideoThemeOptionId:bigint, CourseResumeOptionId:int, CourseResumeStatic:bit, CourseResumeDependent:bit, OriginalPageCode:uniqueidentifier";
        /// <summary>
        /// SectionParentId 0 marks a root section in the tree test. SectionSequence has no type and
        /// so is text.
        /// </summary>
        private const string SectionColumns = "CourseCode:uniqueidentifier, SectionId:bigint, SectionName, SectionParentId:bigint, SectionSequence, IsActive:bit, Type";
        /// <summary>
        /// EnquiryCode links each content row to the page whose EnquiryCode matches it.
        /// </summary>
        private const string LayoutContentColumns = "ControlTypeName, EnquiryFieldValue, EnquiryFieldValue2, EnquiryCode:uniqueidentifier, FormCreatorFieldCode:uniqueidentifier, FormFieldVersionCode:uniqueidentifier, FormCreatorFieldName, AreaType, Height:int, ImageX:int, ImageY:int, Width:int";

        [Fact]
        public async Task CoursesAreListedWithLanguagesAndTemplatesThenSavedManagedDetailedCopiedAndPublished()
        {
            // Queues two result sets for the template procedure: one template G(5), and one
            // horizontal image row for that same template.
            Answer("CA.ManageCourseTemplates", One(TemplateColumns, ("CourseTemplateCode", G(5))),
                Many(ImageColumns, Fill(ImageColumns, ("CourseTemplateCode", G(5)), ("ImageType", "HorizontalImage"), ("TemplateImagePath", "h.png"))));
            // The course row points at template G(5). Its CourseTime is given as the double 2.5.
            // The second result set holds two language rows: one for course G(1), the default
            // course code, and one for G(2).
            Answer("CA.ManageCourses", One(CourseColumns, ("CourseTemplateCode", G(5)), ("CourseTime", 2.5)),
                Many("CourseCode:uniqueidentifier, LanguageCode, LanguageName, LocalLanguageName, IsDefault:bit",
                    new object[] { G(1), "en", "English", "English", true }, new object[] { G(2), "fr", "French", "Français", false }));
            // The request supplies only a domain and a user, and so GetCourses has to call both
            // the course and the template procedures to build this single course.
            var course = Assert.Single(await dal.GetCourses(new CourseAuthorityRequest { Ref_Domain_ID = 3, UserCode = "u1" }));
            // CourseName is the column's own name and CourseId is the bigint default 1L. The
            // double 2.5 comes back as the float 2.5f, and CreatedOn is Day.
            Assert.Equal(("CourseName", 1L, 2.5f, Day), (course.CourseName, course.CourseId, course.CourseTime, course.CreatedOn));
            // Only the "en" row, whose CourseCode G(1) matches the course, is attached. The "fr"
            // row belongs to G(2) and is dropped.
            Assert.Equal("en", Assert.Single(course.objCourseLanguages).LanguageCode);
            // The image row's ImageType is "HorizontalImage", so it lands in the horizontal list
            // and the vertical list stays empty.
            Assert.Equal("h.png", Assert.Single(course.objCourseTemplate.TemplateHorizontalImagePath).TemplateImagePath);
            Assert.Empty(course.objCourseTemplate.TemplateVerticalImagePath);
            // GetCourses sends an empty @LanguageCode when none is given, and reads with
            // dbOperation "S".
            Assert.Equal(("", "S", "u1"), (Sent("CA.ManageCourses")["@LanguageCode"], Sent("CA.ManageCourses")["@dbOperation"], Sent("CA.ManageCourses")["@UserCode"]));
            // The int domain id 3 reaches the template procedure as the long 3L.
            Assert.Equal(3L, Sent("CA.ManageCourseTemplates")["@Ref_Domain_ID"]);

            // An Answer with no result set makes the write report -1 rows. The DAL hands that
            // count back unchanged, so -1 here means success.
            Answer("CA.ManageCourses");
            var save = new CourseAuthorityRequest { Ref_Domain_ID = 3, UserCode = "u1", objCourseAuthority = new CourseAuthority { CourseCode = G(1), CourseName = "Safety", PassingScore = 60, QuestionRandomize = true } };
            // SaveCourse takes the dbOperation as its second argument and passes it through as
            // @dbOperation.
            Assert.Equal(-1, await dal.SaveCourse(save, "I"));
            Assert.Equal(("Safety", 60, true, "I"), (Sent("CA.ManageCourses")["@CourseName"], Sent("CA.ManageCourses")["@PassingScore"], Sent("CA.ManageCourses")["@QuestionRandomize"], Sent("CA.ManageCourses")["@dbOperation"]));

            Answer("CA.ManageCourses");
            // PUBLISH is a manage action, and the DAL sends it with dbOperation "A". The delete
            // test shows that DELETE gets "D" instead.
            Assert.Equal(-1, await dal.ManageCourses(new ManageActionRequest { selectedCodes = "c1,c2", actionKey = "PUBLISH", actionValue = "1", Ref_Domain_ID = 3 }));
            Assert.Equal(("c1,c2", "1", "A"), (Sent("CA.ManageCourses")["@selectedCodes"], Sent("CA.ManageCourses")["@actionValue"], Sent("CA.ManageCourses")["@dbOperation"]));

            // GetCourseDetails reads eight result sets in order: the course details, the manager
            // feedback, competencies, equivalence, parameters, templates, questions and files.
            // Each of the last six holds one default row.
            Answer("API.GetCourseDetails", One(CourseDetailColumns, ("Course_Name", "Safety"), ("Course_Time", 1.25)), One("Ref_FF_ID:bigint, Period:int", ("Period", 30)),
                One("Competency_Type, CompetencyCode, Competency_Name, ProficiencyCode, Proficiency_Name"),
                One("Ref_EquivalentModule_ID:bigint, EquivalentModuleCode, EquivalenceApproch, ModuleApplicableFromDate, ModuleApplicableToDate, ApplicableFromDate, ApplicableToDate, ApplicableOnUsers, IsMailSendOn:bit, EquivalentToElearn:bit, EquivalentToAssessment:bit, EquivalentToLearningPath:bit, EquivalentToTrainingBatch:bit"),
                One("ObjectParameterCode:uniqueidentifier, ObjectParameterDataCode:uniqueidentifier, FieldValue, FieldValue1"),
                One("ConfigureFrom, EventType, ObjectType, ObjectID, EventCode:uniqueidentifier, EventName, TemplateCode:uniqueidentifier, TemplateName, ReferencePoint, AbsoluteDate, DaysFormDate:int"),
                One("Ref_Question_ID:bigint, TimeSpent, Interactive:bit"), One("Ref_File_ID:bigint, FileName, FileType, FileUrl"));
            // The int arguments are the domain 3 and the course 42.
            var detail = Assert.Single(await dal.GetCourseDetails("u1", 3, 42));
            // Course_Time 1.25 given as a double comes back as 1.25f. ManDays is the decimal
            // default 2.5m.
            Assert.Equal(("Safety", 1.25f, 2.5m), (detail.courseName, detail.courseTime, detail.manDays));
            // The Period column of the second result set becomes ManagerFeedBackPeriod, so the
            // value 30 shows the renamed mapping.
            Assert.Equal(30, Assert.Single(detail.ManagerFeedBack).ManagerFeedBackPeriod);
            // Each expected string is the column's own name, which shows that the third through
            // eighth result sets each reach the matching list on the detail.
            Assert.Equal(("Competency_Name", "EquivalentModuleCode", "FieldValue", "EventName", "TimeSpent", "FileUrl"), (detail.ModuleCompetency[0].CompetencyName, detail.equivalence[0].equivalentModuleCode,
                detail.parametersMapping[0].FieldValue, detail.templateMapping[0].EventName, detail.questionMapping[0].TimeSpent, detail.fileMapping[0].FileUrl));
            // Both int arguments go out as longs, named @DomainID and @Ref_Course_ID.
            Assert.Equal((3L, 42L), (Sent("API.GetCourseDetails")["@DomainID"], Sent("API.GetCourseDetails")["@Ref_Course_ID"]));

            Answer("CA.USP_GetCourseListByTemplateCode", One("CourseCode:uniqueidentifier, CourseName, CourseTemplateCode:uniqueidentifier, CourseTypeCode:uniqueidentifier", ("CourseTemplateCode", G(5))));
            var byTemplate = await dal.GetCourseListByTemplateCode(new CourseTemplateRequest { Ref_Domain_ID = 3, objCourseTemplate = new CourseTemplate { CourseTemplateCode = G(5) } });
            Assert.Equal(("CourseName", G(5)), (byTemplate[0].CourseName, byTemplate[0].CourseTemplateCode));
            Assert.Equal(G(5), Sent("CA.USP_GetCourseListByTemplateCode")["@CourseTemplateCode"]);

            // CopyCourse returns the CourseCode text from the first row as its result.
            Answer("CA.USP_CopyCourses", One("CourseCode", ("CourseCode", "C-2")));
            Assert.Equal("C-2", await dal.CopyCourse("u1", new CopyCourseVO { CourseCode = G(1), Ref_Domain_Id = 3, CourseName = "Safety copy", LanguageCode = "en" }));
            Assert.Equal(("Safety copy", "en"), (Sent("CA.USP_CopyCourses")["@CourseName"], Sent("CA.USP_CopyCourses")["@LanguageCode"]));

            Answer("CA.USP_UpdateCoursePackagePublishOn");
            // The course id is passed as the string "42" and reaches the procedure as the long
            // 42L.
            Assert.Equal(-1, await dal.UpdateCoursePackagePublishOn(3, "42", "u1"));
            Assert.Equal(42L, Sent("CA.USP_UpdateCoursePackagePublishOn")["@CourseId"]);
        }

        [Fact]
        public async Task ACourseIsReviewedThroughStatusesHistoryCountsButtonsAndReviewers()
        {
            // UpdateCourseStatus returns the Response column of the first row unchanged.
            Answer("CA.USP_UpdateCourseStatus", One("Response", ("Response", "STATUSUPDATED")));
            Assert.Equal("STATUSUPDATED", await dal.UpdateCourseStatus(new CourseStatusRequestInfo { CourseCode = G(1), Status_Identifier = "REVIEW", Event_Identifier = "SUBMIT", UserCode = "u1", Ref_Domain_ID = 3 }));
            Assert.Equal(("REVIEW", "SUBMIT"), (Sent("CA.USP_UpdateCourseStatus")["@Status_Identifier"], Sent("CA.USP_UpdateCourseStatus")["@Event_Identifier"]));

            // Each of the two history rows becomes one list entry.
            Answer("CA.CourseStatusActionHistory", Many("Action", new object[] { "SUBMIT" }, new object[] { "APPROVE" }));
            Assert.Equal(2, (await dal.GetCourseStatusActionHistory(new CourseActionHistoryRequestInfo { CourseCode = G(1), Ref_Domain_ID = 3, UserCode = "u1" })).Count);
            Assert.Equal(G(1), Sent("CA.CourseStatusActionHistory")["@CourseCode"]);

            // A single StatusCount row gives a single-item list.
            Answer("CA.GetCourseStatusCount", One("StatusCount:int"));
            Assert.Single(await dal.GetCourseStatusCount(new RequestInfo { Ref_Domain_ID = 3, UserCode = "u1" }));
            Assert.Equal("u1", Sent("CA.GetCourseStatusCount")["@UserCode"]);

            // The first result set carries the status. The two rows of the second become
            // objButtonDetailList.
            Answer("CA.GetCourseStatusButtons", One("StatusName"), Many("ButtonName", new object[] { "Approve" }, new object[] { "Reject" }));
            Assert.Equal(2, (await dal.ManageCourseButtons(new CourseAuthorityRequest { CourseCode = G(1), Ref_Domain_ID = 3, UserCode = "u1" })).objButtonDetailList.Count);
            Assert.Equal(G(1), Sent("CA.GetCourseStatusButtons")["@CourseCode"]);

            Answer("CA.USP_InsertCourseReviewers", One("Response", ("Response", "REVIEWERADDED")));
            Assert.Equal("REVIEWERADDED", await dal.InsertCourseReviewers(new CourseReviewersInfo { CourseCode = G(1), Reviewer_Id = "r1,r2", User_Code = "u1", Ref_Domain_ID = 3 }));
            Assert.Equal("r1,r2", Sent("CA.USP_InsertCourseReviewers")["@Reviewer_Id"]);
        }

        [Fact]
        public async Task SectionsAreSavedManagedAndDuplicated()
        {
            // SaveCourseSection returns the SectionId of the first row, 12L, as its result.
            Answer("CA.ManageCourseSections", One("SectionId:bigint", ("SectionId", 12L)));
            var section = new CourseSectionRequest { Ref_Domain_ID = 3, UserCode = "u1", LanguageCode = "en", objCourseSection = new CourseSection { CourseCode = G(1), SectionName = "Intro", SectionParentId = 4 } };
            Assert.Equal(12L, await dal.SaveCourseSection(section, "I"));
            // SectionParentId set as 4 on the entity is sent as 4L, and @LanguageCode comes from
            // the request.
            Assert.Equal(("Intro", 4L, "I", "en"), (Sent("CA.ManageCourseSections")["@SectionName"], Sent("CA.ManageCourseSections")["@SectionParentId"], Sent("CA.ManageCourseSections")["@dbOperation"], Sent("CA.ManageCourseSections")["@LanguageCode"]));

            Answer("CA.ManageCourseSections");
            // ACTIVATE, like PUBLISH, goes out with dbOperation "A".
            Assert.Equal(-1, await dal.ManageCourseSections(new ManageActionRequest { selectedCodes = "12", actionKey = "ACTIVATE", Ref_Domain_ID = 3 }));
            Assert.Equal(("ACTIVATE", "A"), (Sent("CA.ManageCourseSections")["@actionKey"], Sent("CA.ManageCourseSections")["@dbOperation"]));

            // DuplicateSectionPages returns the Result column of the first row.
            Answer("CA.USP_CopySectionPages", One("Result", ("Result", "COPIED")));
            Assert.Equal("COPIED", await dal.DuplicateSectionPages("u1", new DuplicateSectionPagesVO { SectionId = 12, PageCode = G(7), actionType = "SECTION", Ref_Domain_Id = 3, LanguageCode = "en" }));
            // SectionId 12 goes out as 12L, together with the page code and the action type.
            Assert.Equal((12L, G(7), "SECTION"), (Sent("CA.USP_CopySectionPages")["@SectionId"], Sent("CA.USP_CopySectionPages")["@PageCode"], Sent("CA.USP_CopySectionPages")["@actionType"]));
        }

        [Fact]
        public async Task SectionsComeBackAsATreeWithEachPageUnderItsOwnSection()
        {
            // Sections 1 and 4 are roots with parent 0. Section 2 sits under 1, and section 3 sits
            // under 2, giving a three-level chain.
            Answer("CA.ManageCourseSections", Many(SectionColumns,
                Fill(SectionColumns, ("SectionId", 1L), ("SectionParentId", 0L)), Fill(SectionColumns, ("SectionId", 2L), ("SectionParentId", 1L)),
                Fill(SectionColumns, ("SectionId", 3L), ("SectionParentId", 2L)), Fill(SectionColumns, ("SectionId", 4L), ("SectionParentId", 0L))));
            // Page G(21) belongs to section 2 and G(22) to section 3. G(23) points at section 99,
            // which no section row has, so the asserts below find it nowhere in the tree.
            Answer("CA.GetCoursePages", Many(PageColumns, Fill(PageColumns, ("PageCode", G(21)), ("SectionId", 2L)),
                Fill(PageColumns, ("PageCode", G(22)), ("SectionId", 3L)), Fill(PageColumns, ("PageCode", G(23)), ("SectionId", 99L))));
            // SectionId "0" asks for the whole tree. The DAL reads the sections and then the
            // course's pages in one further call.
            var roots = await dal.GetCourseSections(new CourseSectionRequest { CourseCode = G(1), SectionId = "0", Ref_Domain_ID = 3, LanguageCode = "en" });

            // Roots keep their row order, 1 then 4.
            Assert.Equal(new[] { 1L, 4L }, roots.Select(s => s.SectionId));
            var second = Assert.Single(roots[0].objCourseSectionChildList);
            // Pages attach only to their own section, so root 1 has none even though its child
            // sections do.
            Assert.Empty(roots[0].objCourseSubSectionPageList);
            Assert.Equal(G(21), Assert.Single(second.objCourseSubSectionPageList).PageCode);
            var third = Assert.Single(second.objCourseSectionChildList);
            Assert.Equal(G(22), Assert.Single(third.objCourseSubSectionPageList).PageCode);
            Assert.Empty(third.objCourseSectionChildList);
            Assert.Empty(roots[1].objCourseSectionChildList);
            Assert.Empty(roots[1].objCourseSubSectionPageList);
            Assert.Equal(("0", "S"), (Sent("CA.ManageCourseSections")["@SectionId"], Sent("CA.ManageCourseSections")["@dbOperation"]));
            // The page call is made once for the whole course, with SectionId 0L and an empty page
            // code, and not once per section.
            Assert.Equal((G(1), "en", 0L, Guid.Empty), (Sent("CA.GetCoursePages")["@CourseCode"], Sent("CA.GetCoursePages")["@LanguageCode"], Sent("CA.GetCoursePages")["@SectionId"], Sent("CA.GetCoursePages")["@PageCode"]));
        }

        [Fact]
        public async Task PagesAreSavedManagedCopiedValidatedAndMarked()
        {
            // CourseCode comes from the request, not from the page entity.
            Answer("CA.ManageCoursePages");
            var page = new CoursePageRequest { CourseCode = G(1), Ref_Domain_ID = 3, UserCode = "u1", LanguageCode = "en", objCoursePage = new CoursePage { SectionId = 12, PageCode = G(21), PageTitle = "Welcome", PageSequence = 2 } };
            Assert.Equal(-1, await dal.SaveCoursePage(page, "I"));
            Assert.Equal((12L, "Welcome", 2, G(1)), (Sent("CA.ManageCoursePages")["@SectionId"], Sent("CA.ManageCoursePages")["@PageTitle"], Sent("CA.ManageCoursePages")["@PageSequence"], Sent("CA.ManageCoursePages")["@CourseCode"]));

            Answer("CA.ManageCoursePages");
            Assert.Equal(-1, await dal.ManageCoursePages(new ManageActionRequest { selectedCodes = "p1", actionKey = "ACTIVATE", Ref_Domain_ID = 3 }));
            Assert.Equal("A", Sent("CA.ManageCoursePages")["@dbOperation"]);

            // SaveCoursePagesData returns the whole DataSet, so both result sets show up as
            // tables.
            Answer("CA.USP_CopyPagesData", One("PageCode:uniqueidentifier"), One("Field"));
            Assert.Equal(2, (await dal.SaveCoursePagesData(G(1), "fr", 3, "u1")).Tables.Count);
            // The int domain is sent as 3L under @Ref_Domain_Id.
            Assert.Equal(("fr", 3L), (Sent("CA.USP_CopyPagesData")["@LanguageCode"], Sent("CA.USP_CopyPagesData")["@Ref_Domain_Id"]));

            Answer("CA.USP_SavePageFormData");
            // SavePageFormData is async void and cannot be awaited. Until polls Db.Calls every 50
            // ms, up to 100 times, so it returns after about five seconds at most, and it does not
            // fail the test on its own when the call never arrives.
            dal.SavePageFormData(new TranslationPages { EnquiryFieldDataCode = G(9), Content = "Bonjour" });
            await Until("CA.USP_SavePageFormData");
            Assert.Equal((G(9), "Bonjour"), (Sent("CA.USP_SavePageFormData")["@EnquiryFieldDataCode"], Sent("CA.USP_SavePageFormData")["@Content"]));

            // The three result sets fill, in order, the form content list, the image missing area
            // list (left empty here) and the other-language list.
            Answer("CA.USP_ValidateCoursePagesFormData", One("SectionName, PageTitle", ("PageTitle", "Empty page")), Many("SectionName, PageTitle"), One("LanguageCode, LanguageName, LocalLanguage", ("LanguageCode", "fr")));
            var validation = await dal.ValidateCoursePagesFormData(new CoursePageRequest { CourseCode = G(1), Ref_Domain_ID = 3, LanguageCode = "en" });
            Assert.Equal("Empty page", Assert.Single(validation.objCoursePageFormContentList).PageTitle);
            Assert.Empty(validation.objCoursePageImageMissingAreaList);
            Assert.Equal("fr", Assert.Single(validation.objCoursePageOtherFormContentList).LanguageCode);
            Assert.Equal("en", Sent("CA.USP_ValidateCoursePagesFormData")["@LanguageCode"]);

            Answer("CA.USP_ManageAreaCoordinates");
            // The area coordinate values are copied one for one into the procedure's parameters.
            var area = new AreaCoordinateRequest { Ref_Domain_ID = 3, objAreaCoordinate = new AreaCoordinate { AreaType = "rect", Height = 40, Width = 80, ImageX = 5, ImageY = 6, EnquiryAttachment_Code = G(8) } };
            Assert.Equal(-1, await dal.SaveAreaCoordinate(area));
            Assert.Equal(("rect", 40, 5, G(8)), (Sent("CA.USP_ManageAreaCoordinates")["@AreaType"], Sent("CA.USP_ManageAreaCoordinates")["@Height"], Sent("CA.USP_ManageAreaCoordinates")["@ImageX"], Sent("CA.USP_ManageAreaCoordinates")["@EnquiryAttachment_Code"]));
        }

        [Fact]
        public async Task PagesAreReadWithCopyMarksLayoutContentPropertiesAndEngineData()
        {
            // Page G(21) carries the OriginalPageCode G(20) and page G(22) has a null one. That
            // difference drives the IsCopied mark.
            Answer("CA.GetCoursePages", Many(PageColumns, Fill(PageColumns, ("PageCode", G(21)), ("OriginalPageCode", G(20))), Fill(PageColumns, ("PageCode", G(22)), ("OriginalPageCode", null))));
            var pages = await dal.GetCoursePages(new CoursePageRequest { CourseCode = G(1), SectionId = 12, Ref_Domain_ID = 3, UserCode = "u1", RoleCodes = "r1" });
            // A non-null OriginalPageCode sets IsCopied to true and becomes CopiedPageCode.
            // TocLevel is the bigint default 1L.
            Assert.Equal((true, G(20), 1L), (pages[0].IsCopied, pages[0].CopiedPageCode, pages[0].TocLevel));
            // A null OriginalPageCode leaves IsCopied null rather than false.
            Assert.Null(pages[1].IsCopied);
            Assert.Equal((12L, "r1"), (Sent("CA.GetCoursePages")["@SectionId"], Sent("CA.GetCoursePages")["@RoleCodes"]));

            // This procedure name has no schema prefix. PageId is text, so "P-1" maps through
            // unchanged.
            Answer("USP_VAUTHOR_GET_SECTIONPAGE", One("PageCode:uniqueidentifier, SectionId:bigint, PageTitle, LayoutCode:uniqueidentifier, EnquiryCode:uniqueidentifier, PageSequence:int, LayoutIdentifier, IsActive:bit, Type, PageId", ("PageId", "P-1")));
            var one = Assert.Single(await dal.GetCoursePage(new CoursePageRequest { CourseCode = G(1), PageCode = G(21), SectionId = 12, Ref_Domain_ID = 3, LanguageCode = "en" }));
            Assert.Equal(("P-1", "LayoutIdentifier"), (one.PageId, one.LayoutIdentifier));
            Assert.Equal((G(21), "S"), (Sent("USP_VAUTHOR_GET_SECTIONPAGE")["@PageCode"], Sent("USP_VAUTHOR_GET_SECTIONPAGE")["@dbOperation"]));

            const string layoutPage = "PageCode:uniqueidentifier, SectionId:bigint, PageTitle, LayoutCode:uniqueidentifier, EnquiryCode:uniqueidentifier, PageSequence:int, LayoutIdentifier, SectionName, SubSectionName, IsActive:bit";
            const string property = "JsonPropertyCode:uniqueidentifier, LayoutCode:uniqueidentifier, LayoutIdentifier, EnquiryCode:uniqueidentifier, FormCreatorFieldCode:uniqueidentifier, FormFieldVersionCode:uniqueidentifier, LayoutName, PageCode:uniqueidentifier, PageId, PropertyName";
            // Page EnquiryCodes are G(31) and G(32). G(31) has two content rows, the first with
            // Width 300. The content row for G(33) matches no page. The single property row
            // belongs to G(32).
            Answer("USP_VAUTHOR_GET_SECTIONPAGELAYOUTCONTENT",
                Many(layoutPage, Fill(layoutPage, ("EnquiryCode", G(31))), Fill(layoutPage, ("EnquiryCode", G(32)))),
                Many(LayoutContentColumns, Fill(LayoutContentColumns, ("EnquiryCode", G(31)), ("Width", 300)), Fill(LayoutContentColumns, ("EnquiryCode", G(31))), Fill(LayoutContentColumns, ("EnquiryCode", G(33)))),
                Many(property, Fill(property, ("EnquiryCode", G(32)), ("PropertyName", "color"))));
            var layouts = await dal.GetCoursePageLayoutInfoByCourse(new CoursePageRequest { CourseCode = G(1), Ref_Domain_ID = 3, LanguageCode = "en" });
            // The first page gets both G(31) content rows, with Width 300 first, and no
            // properties.
            Assert.Equal((2, 300, 0), (layouts[0].objCoursePageLayoutContentList.Count, layouts[0].objCoursePageLayoutContentList[0].Width, layouts[0].objCoursePageLayoutPropertyList.Count));
            Assert.Equal("color", Assert.Single(layouts[1].objCoursePageLayoutPropertyList).PropertyName);
            Assert.Empty(layouts[1].objCoursePageLayoutContentList);
            Assert.Equal(G(1), Sent("USP_VAUTHOR_GET_SECTIONPAGELAYOUTCONTENT")["@CourseCode"]);

            const string jsonPage = "PageCode:uniqueidentifier, SectionId:bigint, PageTitle, LayoutCode:uniqueidentifier, EnquiryCode:uniqueidentifier, PageSequence:int, LayoutIdentifier, LayoutGroupName, gamePath, SectionName, SubSectionName, IsActive:bit";
            // GetCoursePageJsonData calls the tooltip procedure as well, and the orientation text
            // it checks comes from there.
            Answer("CA.SP_GetEngineTooltipPropertyData", One("Orientation"), One("Hover"), One("Heading"));
            // Five result sets: pages, layout content, JS files, JSON objects (one named "quiz")
            // and one row of dynamic property data.
            Answer("CA.USP_GetCoursePageJsonData", One(jsonPage, ("EnquiryCode", G(31)), ("gamePath", "game/1")), One(LayoutContentColumns, ("EnquiryCode", G(31))),
                One("JsFileCode:uniqueidentifier, JsFileName, JsFilePath, IsDynamic:bit"),
                One("JsFileCode:uniqueidentifier, JsonFileCode:uniqueidentifier, JsonFileParentCode:uniqueidentifier, JsonFileName, VariableName, IsVariableObject:bit", ("JsonFileName", "quiz")),
                One("Question, Answer"));
            var json = await dal.GetCoursePageJsonData(new CoursePageRequest { CourseCode = G(1), Ref_Domain_ID = 3, LanguageCode = "fr" });
            Assert.Equal(("game/1", 1), (json.objCoursePageList[0].gamePath, json.objCoursePageList[0].objCoursePageLayoutContentList.Count));
            Assert.Equal(("JsFileName", "quiz"), (Assert.Single(json.objJSFileList).jsFileName, Assert.Single(json.objJSONObjectList).JsonFileName));
            // The fifth result set is stored in dsDynamicPropertyData under a table named after
            // the JSON object's JsonFileName, "quiz".
            Assert.Equal("Question", Assert.Single(json.dsDynamicPropertyData.Tables.Cast<DataTable>().Where(t => t.TableName == "quiz")).Rows[0]["Question"]);
            Assert.NotNull(json.objOrientationTxt);
            Assert.Equal("fr", Sent("CA.SP_GetEngineTooltipPropertyData")["@LanguageCode"]);
            // Both procedures receive the request's language "fr".
            Assert.Equal("fr", Sent("CA.USP_GetCoursePageJsonData")["@LanguageCode"]);
        }

        [Fact]
        public async Task PagesWithFormDataParseTheFormDataColumnAsJson()
        {
            // FormData is added without a type, so it is nvarchar and holds JSON text.
            const string withForm = PageColumns + ", FormData";
            // The first page's FormData is a JSON object with two string fields. The second page's
            // FormData is null.
            Answer("CA.GetCoursePages", Many(withForm, Fill(withForm, ("PageCode", G(21)), ("FormData", "{\"title\":\"Hello\",\"body\":\"Text\"}")), Fill(withForm, ("PageCode", G(22)), ("FormData", null))));
            var pages = await dal.GetCoursePagesWithFormData(new CoursePageRequest { CourseCode = G(1), Ref_Domain_ID = 3, LanguageCode = "en" });
            // The JSON text is parsed into a string dictionary with one entry per field.
            Assert.Equal(new Dictionary<string, string> { ["title"] = "Hello", ["body"] = "Text" }, pages[0].FormData);
            // A null FormData value stays null and is not parsed.
            Assert.Null(pages[1].FormData);
            Assert.Equal("en", Sent("CA.GetCoursePages")["@LanguageCode"]);

            // This result set has no FormData column at all, and the request carries only a course
            // code. The page still maps, with FormData null.
            Answer("CA.GetCoursePages", One(PageColumns));
            Assert.Null(Assert.Single(await dal.GetCoursePagesWithFormData(new CoursePageRequest { CourseCode = G(1) })).FormData);
        }
    }
}
