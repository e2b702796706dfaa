/*
 * Tests the learner and admin feedback DAL classes against the stubbed SQL Server. Each test
 * primes a procedure's result sets, calls a DAL method, then checks the mapped entities and the
 * parameters Sent reports for the procedure's last call. Column lists use the name:type form, and
 * untyped columns are nvarchar. Fill gives every value not named a default of its column's type,
 * so several assertions check those defaults rather than given values. The server and its call log
 * are shared by the whole run, which is why each test begins by priming through Answer, which
 * clears the log.
 */
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Feedback;
using Galravia.API.Entity.Admin.Shared;
using Galravia.API.Entity.Feedback;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.VAuthor.Rows;
using AdminFeedback = Galravia.API.DataAccessLayer.Admin.Feedback.FeedbackDataAccessLayer;
using LearnerFeedback = Galravia.API.DataAccessLayer.Feedback.FeedbackDataAccessLayer;

namespace Galravia.API.Tests.Training
{
    /// <summary>
    /// Feedback forms and ratings: the learner fills them in, the admin builds types, categories, forms, questions and rating scales.
    /// </summary>
    public class FeedbackTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own pair of DAL
        /// objects. Create also calls Use, so the helpers read the in-memory configuration before
        /// any query runs.
        /// </summary>
        private readonly LearnerFeedback learner = Create<LearnerFeedback>();
        private readonly AdminFeedback admin = Create<AdminFeedback>();

        /// <summary>
        /// For an untyped column, Fill puts the column's own name unless a value is given. That is
        /// why the form test expects QuestionType to equal "FBORenderControl_Name".
        /// </summary>
        private const string Question = "Ref_FC_ID:bigint, Ref_FF_ID:bigint, Ref_FQ_ID:bigint, Ref_CQM_ID:bigint, CategoryType, Feedback_CategoryName, Feedback_Question, FeedBack_FormIndicator, FBORenderControl_Name, Category_SequenceNo:int, FQuestion_SequenceNo:int, CategoryViewOnFeedback:bit, IsMandatory:bit";
        private const string FormRating = "Ref_FQ_ID:bigint, Ref_Rating_ID:bigint, Ref_RatingOption_ID:bigint, RatingShape, RatingOption, RatingIconCode, RatingOptionSequence:int, RatingOptionValue:int";
        private const string Option = "Ref_Rating_ID:bigint, Ref_RatingOption_ID:bigint, Ref_UserOption_ID:bigint, ObjectType, RatingName, RatingShape, RatingOption, RatingIconCode, RatingOptionValue:int, RatingOptionSequence:int, UserCount:int";
        /// <summary>
        /// Ref_Language_ID defaults to 1L in Fill. ObjectCodeOrID ties a translation row to the
        /// saved object it belongs to.
        /// </summary>
        private const string Translation = "Ref_Language_ID:bigint, ObjectType, ObjectCodeOrID, ObjectName, Description";
        private const string Category = "Ref_FC_ID:bigint, Ref_CT_ID:bigint, Feedback_CategoryName, Feedback_CategoryDescription, IsActive:bit, Response";
        private const string Form = "Ref_FF_ID:bigint, Ref_FT_ID:bigint, FeedBack_FormName, Feedback_TypeName, FeedBack_FormDescription, DisplayType, PreLogin:bit, appearAfter:int, disappearAfter:int, allAudience:bit, IsActive:bit, Response";
        private const string AdminQuestion = "Ref_FQ_ID:bigint, Ref_FC_ID:bigint, Ref_FF_ID:bigint, Ref_Rating_ID:bigint, Ref_QuestionTyp_ID:bigint, Feedback_Question, FeedbackName, CategoryName, Feedback_QuestionDescription, Category_SequenceNo:int, IsMandatory:bit, IsNegativeRatingScale:bit, IsScoreCalculate:bit, IsActive:bit, Response";
        private const string Mapping = "API.AddModifyObjectLanguageMapping";

        /// <summary>
        /// Expression-bodied, so each use builds a fresh one-item list (language 2, type "FR") and
        /// no test shares another's list.
        /// </summary>
        private static List<ClsObjectLanguageMapping> French => new() { new ClsObjectLanguageMapping { LanguageID = 2, ObjectType = "FR", ObjectName = "Nom" } };

        [Fact]
        public async Task LearnersSeePendingFormsCheckThemFillThemInAndSeeTheirAssignedForms()
        {
            // Only the trainer ID and AppearAfter are given. IsFeedBackInPopUp is a bit column
            // that Fill defaults to true, so the popup flag checked below comes from that default.
            Answer("API.GetUserPendingFeedback", One("Feedback_FromID:bigint, ManagerFeedBackID:bigint, Ref_Trainer_ID:bigint, Ref_VenueDetail_ID:bigint, Ref_Session_ID:bigint, Ref_Module_ID:bigint, FeedbackType, ModuleType, TopicName, CategoryName, ModuleName, DisplayType, Period, UserCode, UserName, UserType, TrainingName, SessionName, VenueName, IsMandatory:int, AppearAfter:int, DisappearAfter:int, IsFeedBackInPopUp:bit, FeedbackDateTime", ("Ref_Trainer_ID", 4L), ("AppearAfter", 5)));
            var pending = Assert.Single(await learner.GetUserPendingFeedback(3, "u1", "Training"));
            Assert.Equal((4L, 5, true), (pending.trainerID, pending.appearAfter, pending.feedBackInPopUp));
            // The module type passed as the third argument must reach the procedure as
            // @ModuleType.
            Assert.Equal("Training", Sent("API.GetUserPendingFeedback")["@ModuleType"]);

            Answer("API.CheckUserFeedbackStatus", Table("Status:nvarchar", new object[] { "PENDING" }));
            Assert.Equal("PENDING", await learner.CheckUserFeedbackStatus(3, "u1", "Course", 8));
            // The module ID passed as int 8 is expected as a boxed long 8L. Assert.Equal on
            // objects also compares the type, so an int parameter would not match.
            Assert.Equal(8L, Sent("API.CheckUserFeedbackStatus")["@ModuleID"]);

            // Two result sets, the questions and then the rating options. Both option rows belong
            // to question 30 and come in value order 5, then 1.
            Answer("API.GetUserFeedbackForm", Many(Question, Fill(Question, ("Ref_FQ_ID", 30L), ("FQuestion_SequenceNo", 2))),
                Many(FormRating, Fill(FormRating, ("Ref_FQ_ID", 30L), ("RatingOptionValue", 5)), Fill(FormRating, ("Ref_FQ_ID", 30L), ("RatingOptionValue", 1))));
            // Both sets fold into a single form entry that holds the question list and the rating
            // list.
            var form = Assert.Single(await learner.GetUserFeedbackForm(3, "u1", 21));
            Assert.Equal((30L, 2, "FBORenderControl_Name"), (Assert.Single(form.FeedbackForm).Ref_FQ_ID, form.FeedbackForm[0].FQuestion_SequenceNo, form.FeedbackForm[0].QuestionType));
            // The ratings keep the row order of the answer and are not sorted by value.
            Assert.Equal(new[] { 5, 1 }, form.FeedbackRating.Select(r => r.RatingOptionValue));
            Assert.Equal(21L, Sent("API.GetUserFeedbackForm")["@FeedbackID"]);

            Answer("API.PostUserFeedBackForm", Table("Result:nvarchar", new object[] { "SAVED" }));
            Assert.Equal("SAVED", await learner.PostUserFeedBackForm("u1", new ClsUserFeedBack { domainID = 3, feedBackID = 21, moduleID = 8, ratingValue = "5", answerText = "Good", feedbackOnUserCode = "trainer1" }));
            // The user code comes from the first argument, not from the entity, and is sent as
            // @UserCode beside the rating, the answer text and the user the feedback is about.
            Assert.Equal(("5", "Good", "trainer1", "u1"), (Sent("API.PostUserFeedBackForm")["@RatingValue"], Sent("API.PostUserFeedBackForm")["@AnswerText"], Sent("API.PostUserFeedBackForm")["@FeedbackOnUserCode"], Sent("API.PostUserFeedBackForm")["@UserCode"]));

            // Datetime columns default to Day in Fill, so the DueDate checked below is that
            // default.
            const string assigned = "EnquiryCode:uniqueidentifier, FormCode:uniqueidentifier, FormName, AssignmentDateTime:datetime, StartDateTime:datetime, ExpiryDateTime:datetime, DueDate:datetime, DeepLink:uniqueidentifier, IsMailSend:bit, SurveyStatus, SurveyFormStatus, SurveyThumbnailImage, SurveyDescription, AssignmentId:bigint, FormTypeCode:uniqueidentifier, FormTypeName, LeftMenuName, LeftMenuURL";
            const string type = "FormTypeCode:uniqueidentifier, FormTypeName, LeftMenuName, LeftMenuURL";
            // The assigned row gives a null form type code and assignment 6. The type set has a
            // Survey row whose code defaults to G(1), and a Quiz row with G(4), which is the code
            // the request asks for.
            Answer("DBO.GetUserAssignedForms", One(assigned, ("FormTypeCode", null), ("AssignmentId", 6L)), Many(type, Fill(type, ("FormTypeName", "Survey")), Fill(type, ("FormTypeCode", G(4)), ("FormTypeName", "Quiz"))));
            var forms = await learner.GetUserAssignedForms(new RequestInfo { UserCode = "u1", Ref_Domain_ID = 3, FormTypeCode = G(4), IsSurveyList = true });
            // The null code in the row arrives on the entity as null, not as a default GUID.
            Assert.Equal((6L, null, Day), (Assert.Single(forms.objUserAssignedFormList).AssignmentID, forms.objUserAssignedFormList[0].FormTypeCode, forms.objUserAssignedFormList[0].DueDate));
            // The expected single form type is the Quiz row, the one carrying the requested G(4).
            Assert.Equal((G(4), "Quiz"), (forms.objFormType.FormTypeCode, forms.objFormType.FormTypeName));
            Assert.Equal((G(4), true), (Sent("DBO.GetUserAssignedForms")["@FormTypeCode"], Sent("DBO.GetUserAssignedForms")["@IsSurveyList"]));
            // No form type (null through the route) reaches the procedure as NULL.
            await Post("Feedback/FeedbackDataAccessLayer/GetUserAssignedForms", "{\"objRequestInfo\":{\"UserCode\":\"u1\",\"Ref_Domain_ID\":3,\"FormTypeCode\":null}}");
            // Through the web host, a JSON null form type reaches the procedure as DBNull.Value,
            // served by the answer primed above. Post fails the test first if the route answers
            // with an error status.
            Assert.Equal(DBNull.Value, Sent("DBO.GetUserAssignedForms")["@FormTypeCode"]);
        }

        [Fact]
        public async Task LearnersSeePendingRatingsRateAndSeeTheirOwnAndTheAverageRating()
        {
            // There are two modules, but option rows exist only for rating 1. Options attach by
            // Ref_Rating_ID, so rating 2 gets an empty list rather than null.
            Answer("API.GetUserPendingRatings", Many("Ref_Rating_ID:bigint, Ref_Module_ID:bigint, ModuleName, ModuleType, IsMandatory:int", new object[] { 1L, 8L, "Excel", "Course", 1 }, new object[] { 2L, 9L, "Word", "Course", 0 }),
                Many(Option, Fill(Option, ("Ref_Rating_ID", 1L), ("RatingOption", "Good")), Fill(Option, ("Ref_Rating_ID", 1L), ("RatingOption", "Bad"))));
            var pending = await learner.GetUserPendingRatings(3, "u1", "Course");
            Assert.Equal(new[] { "Good", "Bad" }, pending[0].RatingOption.Select(o => o.RatingOption));
            Assert.Empty(pending[1].RatingOption);
            // These parameter keys end in a space, exactly as recorded. Sent looks them up by
            // exact key, so the space must stay.
            Assert.Equal(("Course", "u1"), (Sent("API.GetUserPendingRatings")["@ModuleType "], Sent("API.GetUserPendingRatings")["@UserCode "]));

            Answer("API.GetObjectRatingOption", One(Option, ("ObjectType", "Course"), ("RatingOptionSequence", 3)));
            // This method is synchronous and returns the list directly.
            var option = Assert.Single(learner.GetObjectRatingOption(3));
            Assert.Equal(("Course", 3), (option.ObjectType, option.RatingOptionSequence));

            Answer("API.SetUserModuleRating", One("Counts:int, Rating:int, Total_Votes:int, AVGRating:decimal, Response", ("Total_Votes", 10), ("AVGRating", 4.2m), ("Response", "RATED")));
            var rated = Assert.Single(await learner.SetUserModuleRating("u1", new ClsUserRating { DomainID = 3, ModuleID = 8, ModuleType = "Course", OptionID = 40, Mode = "ADD", Count = 1 }));
            Assert.Equal((10, 4.2m, "RATED"), (rated.Total_Votes, rated.AVGRating, rated.Response));
            // OptionID 40 and Count 1 are expected as longs, 40L and 1L.
            Assert.Equal((40L, "ADD", 1L), (Sent("API.SetUserModuleRating")["@OptionID"], Sent("API.SetUserModuleRating")["@Mode"], Sent("API.SetUserModuleRating")["@Count"]));

            Answer("API.GetUserObjectRating", One(Option, ("Ref_UserOption_ID", 40L)));
            // UserOptionID is read from the Ref_UserOption_ID column.
            Assert.Equal(40L, Assert.Single(await learner.GetUserObjectRating(3, 11, "Course", 8)).UserOptionID);
            // As with pending ratings, these keys carry a trailing space. User 11 and object 8 are
            // sent as longs.
            Assert.Equal((11L, 8L), (Sent("API.GetUserObjectRating")["@Ref_User_ID "], Sent("API.GetUserObjectRating")["@ObjectID "]));

            // The average comes from the first set's single int column. The second set supplies
            // per-option user counts, kept in row order.
            Answer("API.GetObjectAvgRating", Many("AvgRating:int", new object[] { 4 }), Many(Option, Fill(Option, ("UserCount", 7)), Fill(Option, ("UserCount", 2))));
            var average = Assert.Single(await learner.GetObjectAvgRating(3, 11, "Course", 8));
            Assert.Equal(4, average.AvgRating);
            Assert.Equal(new[] { 7, 2 }, average.RatingOption.Select(o => o.UserCount));
        }

        [Fact]
        public async Task TheFeedbackOnAnObjectIsAFormWithItsRatingOptions()
        {
            // This rating layout has no RatingOptionValue column, so the mapped option keeps int's
            // default 0, which the next assertion checks.
            const string rating = "Ref_FQ_ID:bigint, Ref_Rating_ID:bigint, Ref_RatingOption_ID:bigint, RatingShape, RatingOption, RatingIconCode, RatingOptionSequence:int";
            Answer("API.GetUserObjectFeedback", One(Question, ("Feedback_Question", "Was it useful?")), One(rating, ("RatingOption", "Yes"), ("RatingOptionSequence", 1)));
            var form = Assert.Single(await learner.GetUserObjectFeedback(3, "Course"));
            Assert.Equal(("Was it useful?", "Yes", 0), (Assert.Single(form.FeedbackForm).Feedback_Question, Assert.Single(form.FeedbackRating).RatingOption, form.FeedbackRating[0].RatingOptionValue));
            Assert.Equal("Course", Sent("API.GetUserObjectFeedback")["@ObjectType"]);

            // With no rows the form is still one empty entry.
            Answer("API.GetUserObjectFeedback", Many(Question), Many(rating));
            var empty = Assert.Single(await learner.GetUserObjectFeedback(3, "Course"));
            Assert.Equal((null, null), (empty.FeedbackForm, empty.FeedbackRating));
        }

        [Fact]
        public async Task FeedbackTypesAreReadAndSaved()
        {
            // The type save is a single call, and the row's ID and Response map to feedBackTypeID
            // and response.
            Answer("API.GetFeedbackFormType", One("Ref_FT_ID:bigint, Feedback_TypeName, Feedback_TypeDescription, IsActive:bit, Response", ("Ref_FT_ID", 2L), ("Response", "FEEDBACKTYPEADDED")));
            var saved = Assert.Single(await admin.GetSetFeedbackType("admin", new ClsFeedbackType { domainID = 3, name = "Trainer" }));
            Assert.Equal((2L, "FEEDBACKTYPEADDED"), (saved.feedBackTypeID, saved.response));
            // No type ID is set on the entity, so it is sent as @FeedBackTypeID 0L.
            Assert.Equal(("Trainer", 0L), (Sent("API.GetFeedbackFormType")["@FeedbackTypeName"], Sent("API.GetFeedbackFormType")["@FeedBackTypeID"]));
        }

        [Fact]
        public async Task CategoriesFormsAndQuestionsAreSavedWithTranslationsAndListedWithTheirOwn()
        {
            // The translation procedure is answered with no result set, which is enough for each
            // mapping write to complete.
            Db.SetAnswer(Mapping, new StubAnswer());
            // There are two translation rows, for objects "12" and "99". Only the row matching the
            // saved ID 12 is expected on the result, so the "99" row is left out.
            var translations = Many(Translation, Fill(Translation, ("ObjectCodeOrID", "12"), ("ObjectName", "Nom")), Fill(Translation, ("ObjectCodeOrID", "99")));
            // Answer clears the call log here. The read procedures after it are primed with
            // Db.SetAnswer, which does not clear it, so every call of the save stays visible to
            // Sent.
            Answer("API.AddModifyFeedbackCategory", Table("ID:bigint", new object[] { 12L }));
            Db.SetAnswer("API.GetFeedbackCategory", new StubAnswer().Add(One(Category, ("Ref_FC_ID", 12L), ("Response", "FEEDBACKCATEGORYADDED"))).Add(translations));
            var category = Assert.Single(await admin.GetSetFeedbackCategory("admin", new ClsFeedbackCategory { domainID = 3, categoryTypeID = 1, name = "Content", multilingual = French }));
            Assert.Equal(("FEEDBACKCATEGORYADDED", "Nom"), (category.response, Assert.Single(category.multilingual).ObjectName));
            // A returned ID of 12 with no category ID given makes the save pass
            // "FEEDBACKCATEGORYADDED" to the read as @Response.
            Assert.Equal(("Content", "FEEDBACKCATEGORYADDED"), (Sent("API.AddModifyFeedbackCategory")["@CategoryName"], Sent("API.GetFeedbackCategory")["@Response"]));
            // Exactly one mapping call is expected. It carries the returned ID as the text "12",
            // the language as 2L, and the saving user's code.
            Assert.Equal(("12", 2L, "FR", "admin"), Assess.AssessData.AllSent(Mapping).Select(p => (p["@ObjectCodeOrID"], p["@Ref_Language_ID"], p["@ObjectType"], p["@UserCode"])).Single());

            Answer("API.GetSetFeedback", Table("ID:bigint", new object[] { 12L }));
            Db.SetAnswer("API.GetFeedbackFormList", new StubAnswer().Add(One(Form, ("Ref_FF_ID", 12L), ("appearAfter", 3))).Add(translations));
            // Form ID 12 with a returned ID of 12 is an update, so the read receives
            // "FEEDBACKUPDATED".
            var form = Assert.Single(await admin.GetSetFeedback("admin", new ClsFeedback { domainID = 3, feedbackID = 12, name = "End of course", preLogin = true, appearAfter = 3 }));
            Assert.Equal((3, true, "Nom"), (form.appearAfter, form.preLogin, Assert.Single(form.multilingual).ObjectName));
            // PreLogin and AppearAfter reach the save procedure as the strings "True" and "3".
            Assert.Equal(("True", "3", "FEEDBACKUPDATED"), (Sent("API.GetSetFeedback")["@PreLogin"], Sent("API.GetSetFeedback")["@AppearAfter"], Sent("API.GetFeedbackFormList")["@Response"]));

            Answer("API.AddModifyFeedbackQuestion", Table("ID:bigint", new object[] { 12L }));
            Db.SetAnswer("API.GetFeedbackQuestionList", new StubAnswer().Add(One(AdminQuestion, ("Ref_FQ_ID", 12L), ("Category_SequenceNo", 2))).Add(translations));
            // The translation carries only an image URL, which shows that ImageUrl is passed on to
            // the mapping call.
            var question = Assert.Single(await admin.AddModifyFeedbackQuestion("admin", new ClsFeedbackQuestion { domainID = 3, categoryID = 12, question = "Clear?", multilingual = new() { new ClsObjectLanguageMapping { LanguageID = 2, ImageUrl = "fr.png" } } }));
            Assert.Equal((12L, 2, "Nom"), (question.questionID, question.categorySequence, Assert.Single(question.multilingual).ObjectName));
            // With no question ID given, 0L is sent, and the returned 12 makes the read's response
            // "FEEDBACKQUESTIONADDED".
            Assert.Equal((0L, "FEEDBACKQUESTIONADDED"), (Sent("API.AddModifyFeedbackQuestion")["@QuestionID"], Sent("API.GetFeedbackQuestionList")["@Response"]));
            // The log was cleared when the question save was primed, so only this save's mapping
            // call is expected.
            Assert.Equal("fr.png", Assess.AssessData.AllSent(Mapping).Single()["@ImageUrl"]);

            // The mapping now answers with an error. The three save procedures still return 12
            // from their earlier answers, so each save reaches the mapping step.
            Db.SetAnswer(Mapping, new StubAnswer { Error = 547 });
            // Each save lets the mapping error escape as an exception instead of returning a
            // result.
            await Assert.ThrowsAnyAsync<Exception>(() => admin.GetSetFeedbackCategory("admin", new ClsFeedbackCategory { domainID = 3, multilingual = French }));
            await Assert.ThrowsAnyAsync<Exception>(() => admin.GetSetFeedback("admin", new ClsFeedback { domainID = 3, multilingual = French }));
            await Assert.ThrowsAnyAsync<Exception>(() => admin.AddModifyFeedbackQuestion("admin", new ClsFeedbackQuestion { domainID = 3, multilingual = French }));
        }

        /// <summary>
        /// Each row gives a returned ID, a given ID and an outcome. A positive returned ID means
        /// ADDED when no ID was given and UPDATED otherwise; 0, -1 and -2 select the other
        /// outcomes.
        /// </summary>
        [Theory]
        [InlineData(12L, 0L, "ADDED")]
        [InlineData(12L, 5L, "UPDATED")]
        [InlineData(0L, 0L, "SELECT")]
        [InlineData(-1L, 5L, "EXISTS")]
        [InlineData(-2L, 5L, "GIVEN")]
        public async Task ASaveAnswersByTheReturnedIdAndTranslatesOnlyWhenSaved(long returned, long id, string outcome)
        {
            // Builds the expected response for each save. For example, returned -2 with ID 5 gives
            // "FEEDBACKCATEGORYEXISTS", "FEEDBACKEXISTS" and "FEEDBACKGIVEN", while returned 0
            // gives a bare "SELECT" for all three.
            string Expected(string prefix) => outcome == "SELECT" ? "SELECT" : outcome == "GIVEN" ? (prefix == "FEEDBACKQUESTION" ? "FEEDBACKGIVEN" : prefix + "EXISTS") : prefix + outcome;
            foreach (var procedure in new[] { "API.AddModifyFeedbackCategory", "API.GetSetFeedback", "API.AddModifyFeedbackQuestion" })
                Db.SetAnswer(procedure, new StubAnswer().Add(Table("ID:bigint", new object[] { returned })));
            // Each read answers one empty set, so every save returns an empty list whatever the
            // outcome.
            foreach (var procedure in new[] { "API.GetFeedbackCategory", "API.GetFeedbackFormList", "API.GetFeedbackQuestionList" })
                Db.SetAnswer(procedure, new StubAnswer().Add(Many("Ref_FC_ID:bigint")));
            // Answering the mapping with no sets also clears the shared log, so the counts below
            // see only this test's calls.
            Answer(Mapping);

            Assert.Empty(await admin.GetSetFeedbackCategory("admin", new ClsFeedbackCategory { categoryID = id, multilingual = French }));
            Assert.Empty(await admin.GetSetFeedback("admin", new ClsFeedback { feedbackID = id, multilingual = French }));
            // The question ID is nullable, and 0 is passed as null. A null ID still yields ADDED,
            // like the zero IDs of the other saves.
            Assert.Empty(await admin.AddModifyFeedbackQuestion("admin", new ClsFeedbackQuestion { questionID = id == 0 ? null : id, multilingual = French }));
            Assert.Equal((Expected("FEEDBACKCATEGORY"), Expected("FEEDBACK"), Expected("FEEDBACKQUESTION")),
                (Sent("API.GetFeedbackCategory")["@Response"], Sent("API.GetFeedbackFormList")["@Response"], Sent("API.GetFeedbackQuestionList")["@Response"]));
            var mappings = Assess.AssessData.AllSent(Mapping);
            // Translations are written only after a positive returned ID, one per save and three
            // in all. Returns of 0, -1 and -2 write none.
            Assert.Equal(returned > 0 ? 3 : 0, mappings.Count);
            // Each mapping is keyed by the returned ID as text, for example "12".
            Assert.All(mappings, m => Assert.Equal(returned.ToString(), m["@ObjectCodeOrID"]));
        }

        [Fact]
        public async Task ObjectsForFeedbackAreListedAndManagedThroughTheProcedureOfTheirType()
        {
            // The first set lists the objects. The second holds manager feedback rows, here only
            // one, for object 8.
            Answer("API.GetObjectListForFeedBack", Many("ObjectID:bigint, Ref_FF_ID:bigint, ObjectName, ObjectType", new object[] { 8L, 21L, "Excel", "Course" }, new object[] { 9L, 21L, "Word", "Course" }),
                Many("ObjectID:bigint, ManagerFeedBackID:bigint, Ref_FF_ID:bigint, Period", new object[] { 8L, 30L, 21L, "30 days" }));
            var objects = await admin.GetObjectListForFeedBack("admin", 3, "Manager");
            // Manager rows attach by ObjectID: object 8 gets the "30 days" row and object 9 an
            // empty list.
            Assert.Equal("30 days", Assert.Single(objects[0].ManagerFeedBack).Period);
            Assert.Empty(objects[1].ManagerFeedBack);
            Assert.Equal("Manager", Sent("API.GetObjectListForFeedBack")["@FeedBackType"]);

            // Each object type selects its own procedure. The mixed casing ("feedbacktype",
            // "FEEDBACKCATEGORY") shows the type is matched without regard to case.
            foreach (var (type, procedure) in new[] { ("FeedbackForm", "API.ManageFeedbackForm"), ("feedbacktype", "API.ManageFeedbackType"), ("FEEDBACKCATEGORY", "API.ManageFeedbackCategory"), ("FeedbackQuestion", "API.ManageFeedbackQuestion"), ("FeedbackRating", "API.ManageFeedBackRating") })
            {
                Answer(procedure, Table("Response:nvarchar", new object[] { "DEACTIVATED" }));
                Assert.Equal("DEACTIVATED", Assert.Single(await admin.ManageFeedBackObjects("admin", new ClsManageFeedbackObject { DomainID = 3, ObjectIDs = "8,9", Action = "D", ObjectType = type })).Response);
                // Answer clears the log each round, so this single recorded call proves the method
                // calls only the procedure for this type.
                Assert.Equal(procedure, Assert.Single(Db.Calls).Procedure);
                // The comma-separated ID list is sent unchanged as @ObjectIDs.
                Assert.Equal("8,9", Sent(procedure)["@ObjectIDs"]);
            }
        }

        [Fact]
        public async Task ATranslationIsWritten()
        {
            Answer(Mapping, Table("Result:nvarchar", new object[] { "MAPPED" }));
            // The mapping write returns the scalar text of its one-row answer.
            Assert.Equal("MAPPED", await admin.AddModifyObjectLanguageMapping("admin", new ClsObjectLanguageMapping { DomainID = 3, LanguageID = 2, ObjectType = "FR", ObjectCodeOrID = "12", ObjectName = "Nom", ImageUrl = "fr.png" }));
            Assert.Equal(("12", "Nom", "fr.png"), (Sent(Mapping)["@ObjectCodeOrID"], Sent(Mapping)["@ObjectName"], Sent(Mapping)["@ImageUrl"]));
        }

        [Fact]
        public async Task ARatingScaleIsSavedOptionByOptionAndReadBack()
        {
            const string scale = "Ref_Rating_ID:bigint, ObjectType, RatingName, RatingShape, RatingColor, IsActive:bit, Response";
            const string options = "Ref_Rating_ID:bigint, Ref_RatingOption_ID:bigint, RatingOption, RatingIconCode, RatingOptionValue:int, RatingOptionSequence:int";
            Answer("API.AddModifyRating", Table("ID:bigint", new object[] { 7L }));
            // AddModifyRatingOption is answered with the scale row and options for ratings 7 and
            // 8. Only the option of rating 7 is expected on the result.
            Db.SetAnswer("API.AddModifyRatingOption", new StubAnswer().Add(One(scale, ("Ref_Rating_ID", 7L), ("RatingName", "Stars"))).Add(Many(options, Fill(options, ("Ref_Rating_ID", 7L), ("RatingOptionValue", 5)), Fill(options, ("Ref_Rating_ID", 8L)))));
            // One new option and one existing option (ID 4), with option 3 listed for deletion.
            var rating = new ClsRating { DomainID = 3, Name = "Stars", Shape = "star", DeletedOptionIDs = "3", RatingOption = new() { new AdminClsRatingOption { Option = "Great", Value = 5, Sequence = 1 }, new AdminClsRatingOption { ID = 4, Option = "Poor", Value = 1, Sequence = 2 } } };
            var saved = Assert.Single(await admin.GetSetRating("admin", rating));
            Assert.Equal(("Stars", 5), (saved.Name, Assert.Single(saved.RatingOption).Value));
            // The deletion list goes to the scale save, not to the option calls.
            Assert.Equal("3", Sent("API.AddModifyRating")["@DeletedOptionIDs"]);
            var calls = Db.Calls.Where(c => c.Procedure == "API.AddModifyRatingOption").Select(c => c.Parameters).ToList();
            // Three calls in order: "Great", "Poor", then a call with no @Option, for which
            // GetValueOrDefault gives null. That last call is the read-back.
            Assert.Equal(new object[] { "Great", "Poor", null }, calls.Select(p => p.GetValueOrDefault("@Option")));
            // Both option writes and the read-back carry the returned scale ID 7.
            Assert.All(calls, p => Assert.Equal(7L, p["@Ref_Rating_ID"]));

            // A scale that is not saved writes no option and is still read back.
            Answer("API.AddModifyRating", Table("ID:bigint", new object[] { 0L }));
            Assert.Equal("Stars", Assert.Single(await admin.GetSetRating("admin", new ClsRating { DomainID = 3 })).Name);
            // Only the read-back call is made, with @Ref_Rating_ID 0. The answer primed earlier
            // still supplies the Stars row.
            Assert.Equal(0L, Assert.Single(Db.Calls, c => c.Procedure == "API.AddModifyRatingOption").Parameters["@Ref_Rating_ID"]);
        }
    }
}
