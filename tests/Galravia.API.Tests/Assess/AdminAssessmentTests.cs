/*
 * Exercises the admin assessment data-access layer against a scripted database. Each test queues
 * canned result sets for named stored procedures, calls one data-access method, then checks both
 * the objects it maps back and the parameters recorded for each procedure call. Answer and Set
 * queue replies. Sent and AllSent read back recorded parameters for a procedure, and Db.Calls
 * holds every recorded call. The Assessment, AnswerSave and BulkQuestion helpers build the inputs
 * and replies for the save paths. Covered are assessment saves with child rows, question-bank
 * validation and cache eviction, list and detail reads, bulk question upload as one batch or as a
 * segmented string, score types, and review of learners' answers.
 */
using System.Text;
using Galravia.API.DataAccessLayer;
using Galravia.API.DataAccessLayer.Admin.Assessment;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.AssignmentManagement;
using Galravia.API.Entity.Admin.Master;
using Galravia.API.Entity.Admin.Report;
using Galravia.API.Security;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.Assess.AssessData;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Assess
{
    /// <summary>
    /// Groups the tests for every admin assessment operation; xUnit builds a fresh instance of this
    /// class for each test, so instance state is not carried between tests.
    /// </summary>
    public class AdminAssessmentTests
    {
        /// <summary>
        /// Built through the shared Create helper, so each test's calls reach the scripted database
        /// whose calls the assertions inspect.
        /// </summary>
        private readonly AssessmentDataAccessLayer dal = Create<AssessmentDataAccessLayer>();

        /// <summary>
        /// Encodes text as Base64 over UTF-8. The first save test expects decoded text such as
        /// "About safety" in the saved parameters, which shows the data-access layer decodes these
        /// fields before sending them.
        /// </summary>
        private static string B64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// The eight procedures through which AddModifyAssessment writes child rows after the main
        /// save. AnswerSave gives each an empty reply so the save can call them.
        /// </summary>
        private static readonly string[] ChildProcedures =
        {
            "API.AddModifyAssessmentQuestions", "API.AddModifyLearningObjectImages", "API.AddModifyModuleCompetencyMapping", "API.AddModifyModuleEquivalenceMapping",
            "API.AddModifyObjectParameterDataMapping", "API.AddModifyObjectTemplateMapping", "API.AddAssessmentCategoryConfiguration", "API.AddAssessmentComplexityConfiguration",
        };

        /// <summary>
        /// Builds a domain-3 assessment with every Base64 field filled. The strategy decides
        /// whether the question-bank check runs: the "static" tests expect no call to
        /// API.ValidateAssessmentQuestionBank, while the "random" theory expects one.
        /// </summary>
        private static ClsAdminAssessment Assessment(int assessID, string strategy) => new ClsAdminAssessment
        {
            domainID = 3, assessID = assessID, name = "Safety", questionSelectionStrategy = strategy, isShowRank = true,
            description = B64("About safety"), report = B64("Report"), passFeedback = B64("Well done"), failFeedback = B64("Try again"), questionBankName = B64("Bank A"), instructions = B64("Read"),
        };

        /// <summary>Answers the save with the given ID and every child procedure with nothing; forgets earlier calls.</summary>
        private static void AnswerSave(object returnedID)
        {
            // Empty replies are enough here, because the tests only inspect what was sent to these
            // procedures.
            foreach (string procedure in ChildProcedures)
                Set(procedure);
            // The scalar is the assessment ID the save reports; child rows and the bank check are
            // keyed on it, not on the ID in the input.
            Answer("API.AddModifyAssessment", Scalar(returnedID));
        }

        [Fact]
        public async Task AnAssessmentIsSavedWithItsChildRowsUnderTheReturnedID()
        {
            // 501 is returned as a long, so every assertion below compares IDs against 501L, or
            // against the string "501" where a procedure takes text.
            AnswerSave(501L);
            // An input ID of 0 marks a new assessment, which the response reports as
            // ASSESSMENTADDED.
            ClsAdminAssessment input = Assessment(0, "static");
            input.questions = new List<Question> { new Question { questionsID = 71 } };
            // The multilingual row is also written through API.AddModifyAssessmentQuestions, as
            // the second recorded call to that procedure with the translated name.
            input.multilingual = new List<Multilingual> { new Multilingual { LanguageID = "2", Assessment_Name = "Sicherheit" } };
            input.multiImages = new List<MultiImage> { new MultiImage { ImageUrl = "a.png", ImagePixel = "64x64" } };
            input.assessmentCompetency = new List<ClsAssessmentCompetency> { new ClsAssessmentCompetency { competencyCode = "C1", proficiencyCode = "P1" } };
            // The second mapping has module ID 0. The assertion on the equivalence procedure
            // expects only the row for module 9, so zero-ID rows are not written.
            input.equivalence = new List<Equivalence> { new Equivalence { equivalentModuleID = 9, equivalentModuleCode = "M9" }, new Equivalence { equivalentModuleID = 0 } };
            input.parametersMapping = new List<ParametersMapping> { new ParametersMapping { ObjectType = "Assessment", FieldValue = "v" } };
            input.templateMapping = new List<TemplateMapping> { new TemplateMapping { DomainID = 4, EventType = "E" } };
            // One config with selection 2 holds a category with ID 5 and one with a null ID. Only
            // category 5 is expected to be written, carrying its parent's Selection value of 2.
            input.questionsConfig = new List<ClsQuestionsConfig> { new ClsQuestionsConfig { selection = 2, category = new List<ClsAssessmentCategory> { new ClsAssessmentCategory { categoryID = 5 }, new ClsAssessmentCategory { categoryID = null } }, complexity = new List<ClsAssessmentComplexity> { new ClsAssessmentComplexity { complexityID = 6 } } } };

            ClsAssessmentResponse response = await dal.AddModifyAssessment("u1", input);

            // The response text and the new ID are checked together; the ID must be the 501 from
            // the save, not the input's 0.
            Assert.Equal(("ASSESSMENTADDED", 501L), (response.Response, response.AssessmentID));
            var saved = Sent("API.AddModifyAssessment");
            // These values arrived Base64-encoded in the input, so matching plain text proves they
            // were decoded before the save.
            Assert.Equal(("About safety", "Bank A", "Read", true), (saved["@Description"], saved["@QuestionBankName"], saved["@Instructions"], saved["@IsShowRank"]));
            var questionRows = AllSent("API.AddModifyAssessmentQuestions");
            // Each question row is tied to 501, the returned ID.
            Assert.Equal((501L, 71L), (questionRows[0]["@AssessmentID"], questionRows[0]["@QuestionsID"]));
            Assert.Equal((501L, "Sicherheit"), (questionRows[1]["@AssessmentID"], questionRows[1]["@AssessmentName"]));
            var image = Sent("API.AddModifyLearningObjectImages");
            // The image row sends the object ID as text ("501") but takes the domain (3L) from the
            // assessment itself.
            Assert.Equal(("Assessment", "501", 3L, "a.png", "64x64"), (image["@ObjectType"], image["@ObjectID"], image["@DomainID"], image["@ImageUrl"], image["@ImagePixel"]));
            // The competency mapping carries the assessment ID in a module-ID parameter.
            Assert.Equal((501L, "C1"), (Sent("API.AddModifyModuleCompetencyMapping")["@Ref_Module_ID"], Sent("API.AddModifyModuleCompetencyMapping")["@CompetencyCode"]));
            Assert.Equal(9L, Assert.Single(AllSent("API.AddModifyModuleEquivalenceMapping"))["@Ref_EquivalentModule_ID"]);
            Assert.Equal("501", Sent("API.AddModifyObjectParameterDataMapping")["@ObjectCodeOrID"]);
            // The template row keeps its own DomainID of 4 rather than the assessment's domain 3.
            Assert.Equal(("501", 4L), (Sent("API.AddModifyObjectTemplateMapping")["@ObjectID"], Sent("API.AddModifyObjectTemplateMapping")["@DomainID"]));
            Assert.Equal((5L, 2), (Assert.Single(AllSent("API.AddAssessmentCategoryConfiguration"))["@CategoryID"], AllSent("API.AddAssessmentCategoryConfiguration")[0]["@Selection"]));
            Assert.Equal(6L, Sent("API.AddAssessmentComplexityConfiguration")["@ComplexityID"]);
            // A static assessment saves without the question-bank check.
            Assert.DoesNotContain(Db.Calls, c => c.Procedure == "API.ValidateAssessmentQuestionBank");
        }

        /// <summary>
        /// Rows: an existing assessment (40) with enough questions is reported as modified and its
        /// cache entry removed. The same assessment with a short bank gets INSUFFICIENTQUESTIONS
        /// and keeps its cache entry. A new save (input ID 0, returned 41) with a mixed-case
        /// "Available" reports ASSESSMENTADDED and leaves its cache entry in place.
        /// </summary>
        [Theory]
        [InlineData(40, 40L, "AVAILABLE", "ASSESSMENTMODIFIED", true)]
        [InlineData(40, 40L, "SHORT", "INSUFFICIENTQUESTIONS", false)]
        [InlineData(0, 41L, "Available", "ASSESSMENTADDED", false)]
        public async Task ARandomAssessmentIsCheckedAgainstItsQuestionBank(int assessID, long returned, string availability, string expected, bool evicted)
        {
            // Uses the real cache service; seeding "Assessment_" plus the returned ID lets the
            // test see whether the save evicted that entry.
            var cache = new RedisCacheService();
            cache.SetCache("Assessment_" + returned, "cached", TimeSpan.FromMinutes(1));
            AnswerSave(returned);
            // One validation row whose Response column carries the availability under test and
            // whose Question_Title is Q1.
            Set("API.ValidateAssessmentQuestionBank", One("Step, Question_Title, Category_Name, ComplexityName, Response", "Response", availability, "Question_Title", "Q1"));

            ClsAssessmentResponse response = await dal.AddModifyAssessment("u1", Assessment(assessID, "random"));

            Assert.Equal(expected, response.Response);
            // In every row the validation result is passed back as the question list, whether or
            // not the bank is sufficient.
            Assert.Equal("Q1", Assert.Single(response.QuestionList).Question);
            // The check uses the ID returned by the save, so the new-assessment row sends 41, not
            // 0.
            Assert.Equal(returned, Sent("API.ValidateAssessmentQuestionBank")["@AssessmentID"]);
            Assert.Equal(evicted, cache.GetCache("Assessment_" + returned) == null);
            // Removes the seeded entry so it cannot affect later runs that share the cache.
            cache.RemoveCache("Assessment_" + returned);
        }

        [Fact]
        public async Task ASaveWithoutAnIDWritesNoChildRowsAndReportsTheNameTaken()
        {
            // A returned ID of 0 means nothing was saved; the response reports that the name
            // already exists.
            AnswerSave(0L);
            ClsAdminAssessment input = Assessment(0, "static");
            input.questions = new List<Question> { new Question { questionsID = 71 } };
            Assert.Equal("ASSESSMENTNAMEALREADYEXISTS", (await dal.AddModifyAssessment("u1", input)).Response);
            // Only the main save is recorded, so no child rows or bank check follow a failed save,
            // even though a question was supplied.
            Assert.Equal("API.AddModifyAssessment", Assert.Single(Db.Calls).Procedure);
        }

        [Fact]
        public async Task AssessmentsAreListedAndDetailed()
        {
            // The assertions show how these helpers fill rows. Columns given a value take it,
            // "name:type" sets the column type, and string columns left out come back holding
            // their own column name, which is why the name reads "Assessment_Name".
            Answer("API.GetAssessmentNameList", One("Ref_Assestment_ID:bigint, Ref_Topic_ID:bigint, Assessment_Name, IsExpired:bit, IsActive:bit", "Ref_Assestment_ID", 8L, "IsExpired", false));
            var names = await dal.GetAssessmentNameList("u1", 3, 12);
            Assert.Equal((8L, "Assessment_Name", false), (names[0].assessmentID, names[0].name, names[0].IsExpired));
            // The third argument is passed as the topic filter.
            Assert.Equal(12L, Sent("API.GetAssessmentNameList")["@TopicID"]);

            Answer("API.GetAssessmentsList", One("Ref_Topic_ID:bigint, Ref_Assestment_ID:bigint, Assessment_Name, Topic_Name, AuthorName, ScoreDisplay_Text, NoOfQuestions:int, Assessment_Mastery_Score:int, Assessment_StartDateTime, Assessment_EndDateTime, Assessment_Duration:int, AssessmentLockOnAttempts:int, IsCategorize:bit, ACTIVE_FLAG:bit, UpdatedBy, UpdatedDate, UpdatedTime, CreatedBy, CreatedTime", "NoOfQuestions", 20));
            // Only some filter fields are set; the assertions check that the question bank and
            // minimum duration reach the procedure unchanged.
            var filtered = await dal.GetAssessmentsList("u1", new ClsQuizFilters { DomainID = 3, QuestionBank = "Bank A", DurationFrom = 10 });
            Assert.Equal((20, "AuthorName"), (filtered[0].noOfQuestions, filtered[0].AuthorName));
            Assert.Equal(("Bank A", 10), (Sent("API.GetAssessmentsList")["@QuestionBank"], Sent("API.GetAssessmentsList")["@DurationFrom"]));

            Answer("API.GetAssessmentList", One("Ref_Assestment_ID:bigint, Assessment_Name, Topic_Name, ScoreDisplay_Text, LinkCourse, Assessment_Description, NoOfQuestions:int, Assessment_Mastery_Score:int, Assessment_StartDateTime, Assessment_EndDateTime, Assessment_Duration:int, Sequence, AssessmentLockOnAttempts:int, IsCategorize:bit, ACTIVE_FLAG:bit", "LinkCourse", "Course 1"));
            // Uses the optional Name argument by name and leaves topic IDs unset.
            Assert.Equal("Course 1", Assert.Single(await dal.GetAssessmentList("u1", 3, Name: "Saf")).linkCourse);
            Assert.Equal("Saf", Sent("API.GetAssessmentList")["@Name"]);
            // An unset topic list is sent as DBNull rather than omitted.
            Assert.Equal(DBNull.Value, Sent("API.GetAssessmentList")["@TopicIDs"]);

            // Twelve result sets, read in this order. The detail method maps each set to a
            // different part of the result: main row, competencies, equivalences, questions,
            // selection conditions, categories, complexities, an unused set, parameters, manager
            // feedback, templates and images. Sets with no rows yield empty lists.
            Answer("API.GetIndividualAssessmentDetails",
                One("Ref_Assessment_ID:bigint, Ref_Topic_ID:bigint, Ref_Category_ID:bigint, Ref_Training_ID:bigint, Ref_Template_ID:bigint, Ref_Certificate_ID:bigint, Ref_FF_ID:bigint, Ref_Author_ID:bigint, Level_Name, Assessment_Name, Assessment_Description, Assessment_Duration:int, ManDays:decimal, R_image, ImageName, Assessment_StartDateTime, Assessment_EndDateTime, NoOfQuestions:int, AssessmentLockOnAttempts:int, ScoreDisplay_Text, ScoreCalculationType_Text, Assessment_Mastery_Score:int, Assessment_Pass_feedback, Assessment_Fail_feedback, DisplayShowReport, QuestionSelectionStrategy, Instructions, AssignedUserCount:int, LinearMode:bit, IsCompetencyBasedQuestion:bit, DisplayResultType, ResultDateAndTime, IsMailSend:bit, TimeBaseAssessment, QuestionTime:bigint, CoolingPeriod:int, CategoryGrouping:bit, ShowCategory:bit, ShowComplexity:bit, ShowCategoryCutOff:bit, LockAfterPassed:bit, SkipQuestions:bit, HasCertificate:bit, IsMandatory:bit, IsQuesRandomize:bit, Randomize_Options:bit, IsRepeatAllowed:bit, CameraEnable:bit, CaptureContinuous:bit, CaptureType, CaptureTiming:int, ResolutionValue:int, ImageCaptureInterval:int, VideoCaptureInterval:int, IsFeedBackMandatory:bit, IsFeedBackInPopUp:bit, ACTIVE_FLAG:bit, IsVisible:bit, IsPreview:bit, IsResume:bit, IsShowRank:bit, IsVisibleInCatalogue:bit, IsShowReport:bit",
                    "Ref_Assessment_ID", 40L, "QuestionTime", 90L, "IsShowRank", true),
                One("CompetencyCode, Competency_Name, competencyTypeCode, Competency_Type, ProficiencyCode, Proficiency_Name", "CompetencyCode", "C1"),
                Many("Ref_EquivalentModule_ID:bigint, EquivalentModuleCode, EquivalenceApproch, ModuleApplicableFromDate, ModuleApplicableToDate, ApplicableFromDate, ApplicableToDate, ApplicableOnUsers, IsMailSendOn:bit, EquivalentToElearn:bit, EquivalentToAssessment:bit, EquivalentToLearningPath:bit, EquivalentToTrainingBatch:bit"),
                One("Ref_QuestionsBank_ID:bigint, Question_Title, QuestionBankName, Category_Name, ComplexityName", "Ref_QuestionsBank_ID", 71L),
                Many("Selection:int, Condition, LeftCondition", new object[] { "Selection", 1 }, new object[] { "Selection", 2 }),
                Many("Selection:int, Ref_Category_ID:bigint, QuestionBankName, NoOfQuestions:int, CategorySequence:int, CategoryCutOff:int", new object[] { "Selection", 2, "Ref_Category_ID", 5L }),
                Many("Selection:int, Ref_Complexity_ID:bigint, QuestionBankName, NoOfQuestions:int"),
                Many("Unused:int"),
                Many("ObjectParameterCode:uniqueidentifier, ObjectParameterDataCode:uniqueidentifier, FieldValue, FieldValue1"),
                One("Ref_FF_ID:bigint, Period:int", "Period", 30),
                Many("ConfigureFrom, EventType, ObjectType, ObjectID, EventCode:uniqueidentifier, EventName, TemplateCode:uniqueidentifier, TemplateName, ReferencePoint, AbsoluteDate, DaysFormDate:int"),
                One("ObjectType, ObjectID, ImageUrl, ImagePixel", "ImageUrl", "a.png"));
            // Exactly one detail object is expected for assessment 40.
            AdminClsAssessment details = Assert.Single(await dal.GetAssessmentDetails("u1", 3, 40));
            // Checks one value from each of the main, competency, question, feedback and image
            // sets; the feedback Period column becomes ManagerFeedBackPeriod.
            Assert.Equal((40L, 90L, true, "C1", 71L, 30, "a.png"), (details.assessID, details.QuestionTime, details.isShowRank, details.assessmentCompetency[0].competencyCode, details.questions[0].questionsID, details.ManagerFeedBack[0].ManagerFeedBackPeriod, details.multiImages[0].ImageUrl));
            // Categories are grouped under the config with the same Selection. Config 1 has none,
            // and config 2 gets category 5, as the next line shows.
            Assert.Empty(details.questionsConfig[0].category);
            Assert.Equal(5L, Assert.Single(details.questionsConfig[1].category).categoryID);
            Assert.Equal(40L, Sent("API.GetIndividualAssessmentDetails")["@AssessmentID"]);
        }

        [Fact]
        public async Task AssessmentsAreSwitched()
        {
            Answer("API.ActiveDeactiveAssessment", One("Response", "Response", "DEACTIVATED"));
            // IDs travel as one comma-separated string, with a one-letter action code.
            var switched = await dal.ManageAssessment("u1", new ClsManageAssessment { domainID = 3, assessmentIDs = "40,41", action = "D" });
            Assert.Equal("DEACTIVATED", Assert.Single(switched).response);
            Assert.Equal(("40,41", "D"), (Sent("API.ActiveDeactiveAssessment")["@AssessmentIDs"], Sent("API.ActiveDeactiveAssessment")["@Action"]));
        }

        [Fact]
        public async Task QuestionBanksAndQuestionsAreListedDetailedAndManaged()
        {
            // Five sets: banks, categories, complexities (with no rows), competencies and
            // proficiencies.
            Answer("API.GetQuestionBankList", One("QuestionBankName", "QuestionBankName", "Bank A"), One("Category_Name"), Many("ComplexityName"), One("CompetencyCode"), One("ProficiencyCode"));
            ClsQuestionBank banks = await dal.GetQuestionBankList(3, "u1", "Bank");
            Assert.Equal("Bank A", (string)JArray.Parse(banks.QuestionBank)[0]["QuestionBankName"]);
            // Non-empty sets come back as JSON array text, but the empty complexity set gives null
            // rather than an empty array.
            Assert.Equal(("Category_Name", null), ((string)JArray.Parse(banks.Category)[0]["Category_Name"], banks.Complexity));
            // The search text is sent as the question-bank filter.
            Assert.Equal("Bank", Sent("API.GetQuestionBankList")["@QuestionBank"]);

            Answer("API.ManageQuestionBank", One("QuestionBankName, Action", "Action", "RENAMED"));
            // Returns the rows from the procedure; the Action column carries the outcome.
            Assert.Equal("RENAMED", Assert.Single(await dal.ManageQuestionBank("u1", new ClsAssessmentQuestionBank { DomainID = 3, QuestionBankName = "Bank B", Action = "R" })).Action);
            Assert.Equal("Bank B", Sent("API.ManageQuestionBank")["@QuestionBankName"]);

            Answer("API.GetQuestionsList", One("Ref_QuestionBank_ID:bigint, Ref_AssCategory_ID:bigint, Category_Name, Ref_Complexity_ID:bigint, ComplexityName, CompetencyCode, Competency_Name, ProficiencyCode, Proficiency_Name, QuestionBankName, Topic_Name, Question, QuestionType, Question_time:bigint, Question_Marks:bigint", "Ref_QuestionBank_ID", 71L, "Question_Marks", 4L));
            var questions = await dal.GetQuestionsList("u1", new ClsAssessmentQuestionBank { DomainID = 3, QuestionBankName = "Bank A" });
            // The bank ID column is mapped to QuestionID and Question_Marks to QuestionMarks.
            Assert.Equal((71L, 4L, "Question"), (questions[0].QuestionID, questions[0].QuestionMarks, questions[0].Question));

            // Five sets: the question, its categories, its options, the match pairs for options
            // and its attachments. The match set has one row, for option 1.
            Answer("API.GetQuestionDetails",
                One("Ref_QuestionBank_ID:bigint, Ref_Topic_ID:bigint, QuestionBankName, Question_Title, Question_Image, Question_Instruction, Correctly_answered_feedback, Incorrectly_answered_feedback, ComplexityName, QuestionTags, Question_Marks, QuestionType_Name, MtcType, WPM:int, Accuracy:int, Randomize_Options, Question_maxLength:int, Question_minLength:int, Question_time:int, AlternateText", "Ref_QuestionBank_ID", 71L, "WPM", 40),
                One("Ref_AssCategory_ID:bigint", "Ref_AssCategory_ID", 5L),
                Many("Ref_AssQOption_ID:bigint, Question_Option, OptionsFeedback, Question_OptionImgPath, RightAnswer:bit, IsLeftOption:bit, AlternateText", new object[] { "Ref_AssQOption_ID", 1L, "Question_Option", "Left" }, new object[] { "Ref_AssQOption_ID", 2L, "Question_Option", "Other" }),
                One("Ref_AssQOption_ID:bigint, Question_Option, OptionsFeedback, Question_OptionImgPath, RightAnswer:bit, AlternateText", "Ref_AssQOption_ID", 1L, "Question_Option", "Right"),
                One("Attachment_Title, FilePath", "FilePath", "f.pdf"));
            ClsQuestionsAndQuestionBank question = Assert.Single(await dal.GetQuestionDetails("u1", 3, 71));
            // The WPM column becomes questionWPM and FilePath becomes attachmentImage.
            Assert.Equal((71L, 40, 5L, "f.pdf"), (question.questionID, question.questionWPM, question.category[0].categoryID, question.attachment[0].attachmentImage));
            // Match rows are attached by option ID. Option 1 gets "Right", and option 2, with no
            // match row, gets an empty list.
            Assert.Equal("Right", Assert.Single(question.options[0].matchTheOption).option);
            Assert.Empty(question.options[1].matchTheOption);
            Assert.Equal(71L, Sent("API.GetQuestionDetails")["@QuestionID"]);
        }

        /// <summary>
        /// The text fields are URL-encoded ("%20", "%3F") and the marks are a string. Each question
        /// has exactly one option with one match, one category, one competency and one attachment,
        /// which yields six EXEC statements in the batch.
        /// </summary>
        private static Question BulkQuestion(long questionID) => new Question
        {
            domainID = 3, questionID = questionID, questionBankName = "Bank%20A", question = "Who's%20first%3F", questionType = "MCQ", questionMarks = "2.5", questionMaxLength = 100,
            options = new List<ClsOptions> { new ClsOptions { option = "Yes", rightanswer = true, matchTheOption = new List<ClsMatchTheOption> { new ClsMatchTheOption { option = "Match" } } } },
            category = new List<ClsCategory> { new ClsCategory { pearntCategoryName = "Root", categoryName = "Safety", isQuestionCategory = "1" } },
            competency = new List<ClsQuestionCompetency> { new ClsQuestionCompetency { pearntCompetencyName = "Skills", competencyName = "Fire", isQuestionCompetency = "1" } },
            attachment = new List<ClsAttachment> { new ClsAttachment { attachmentTitle = "Guide", attachmentImage = "g.pdf" } },
        };

        [Fact]
        public async Task UpToTwoHundredQuestionsRunAsOneBatchThenTheUploadMailIsTriggered()
        {
            // Only the mail trigger needs a reply; the question batch is recorded as a separate
            // batch call.
            Answer("API.UploadQuestionBankEmailTrigger");
            // A single question stays within the 200 limit, so it is saved at once and reports
            // QUESTIONADDED.
            Assert.Equal("QUESTIONADDED", await dal.AddModifyQuestionsAndQuestionBank("u1", new ClsQuestionsList { questions = new List<Question> { BulkQuestion(0) } }));

            // Exactly one recorded call is a raw SQL batch; its text is split and checked piece by
            // piece.
            var batch = Assert.Single(Db.Calls, c => c.IsBatch).Text;
            // Statements are separated by two spaces and "EXEC", so piece 0 is the variable
            // declaration and the pieces that follow are the procedure calls in order.
            string[] statements = batch.Split("  EXEC ");
            Assert.Equal("DECLARE @Ref_Question_ID BIGINT, @Ref_Option_ID BIGINT, @Option_ID BIGINT", statements[0].Trim());
            // The bank name and question text are URL-decoded. The text goes in as an N-prefixed
            // literal with its apostrophe doubled, so "Who's first?" stays one SQL string.
            Assert.StartsWith("[API].[AddModifyQuestionsAndQuestionBank] 'Bank A',0,0,N'Who''s first?'", statements[1]);
            Assert.Contains(",2.5,'',100,null,null,False,", statements[1]);
            // The new question ID is captured into @Ref_Question_ID, which every later statement
            // in the batch passes as its first argument.
            Assert.EndsWith(",'u1',3,@Ref_Question_ID OUTPUT", statements[1]);
            Assert.StartsWith("[API].[AddModifyQuestionsOptions] @Ref_Question_ID,0,N'Yes'", statements[2]);
            // The match option passes @Ref_Option_ID, so it has to follow the option statement in
            // the batch.
            Assert.StartsWith("[API].[AddModifyQuestionsOptions] @Ref_Question_ID,@Ref_Option_ID,N'Match'", statements[3]);
            Assert.EndsWith(",'u1',@Option_ID OUTPUT", statements[3]);
            Assert.StartsWith("[API].[AddModifyQuestionsCategory] @Ref_Question_ID,'Root','Safety',1,3", statements[4]);
            Assert.StartsWith("[API].[AddModifyQuestionsCompetency] @Ref_Question_ID,'Skills','Fire',1,3", statements[5]);
            Assert.StartsWith("[API].[AddModifyQuestionsAttachment] @Ref_Question_ID,'Guide','g.pdf',3", statements[6]);
            // The mail trigger gets the bank name still URL-encoded, together with the question's
            // domain.
            Assert.Equal(("Bank%20A", 3L), (Sent("API.UploadQuestionBankEmailTrigger")["@QuestionBankName"], Sent("API.UploadQuestionBankEmailTrigger")["@DomainID"]));

            Answer("API.AMS_ModifyQuestionAlertLog", One("AssessmentName", "AssessmentName", "Safety"));
            Assert.Equal("Safety", Assert.Single(await dal.GetAssessmentlistAlertlog("Bank A", 3, "Q", "Safety")).AssessmentName);
            // The alert log sends the domain under @Ref_Domain_ID.
            Assert.Equal(("Bank A", 3L), (Sent("API.AMS_ModifyQuestionAlertLog")["@QuestionBankName"], Sent("API.AMS_ModifyQuestionAlertLog")["@Ref_Domain_ID"]));
        }

        /// <summary>
        /// With 201 questions the batch path is not used; everything goes to one procedure as a
        /// single delimited string.
        /// </summary>
        [Fact]
        public async Task MoreThanTwoHundredQuestionsAreHandedToTheProcedureInMarkedSegments()
        {
            Answer("API.AddModifyQuestionOptionString");
            var questions = Enumerable.Range(1, 201).Select(i => BulkQuestion(i)).ToList();
            // The reply says the upload runs later rather than reporting the questions as added.
            Assert.Equal("ITWILLTAKESOMETIME", await dal.AddModifyQuestionsAndQuestionBank("u1", new ClsQuestionsList { questions = questions }));

            // Only one call is recorded here, so this path sends neither the batch nor the upload
            // mail.
            var sent = Assert.Single(Db.Calls).Parameters;
            Assert.Equal((201, "Bank%20A", 3L), (sent["@AllQuestionCount"], sent["@QuestionBankName"], sent["@DomainID"]));
            // Splitting into 202 pieces means the string holds 201 " ~# " separators for the 201
            // questions.
            Assert.Equal(202, ((string)sent["@QuestionOptionString"]).Split(" ~# ").Length);
        }

        [Fact]
        public async Task CategoriesAreSavedAndSwitched()
        {
            Answer("API.AddModifyAssessmentCategory", One("Ref_Category_ID:bigint, Parent_ID:bigint, Category_Name, Category_Description, Response", "Ref_Category_ID", 5L, "Response", "ADDED"));
            // The category name and ID are left unset on the input.
            var saved = Assert.Single(await dal.AddModifyCategory("u1", new ClsAssessCategory { domainID = 3, parent_ID = 1, description = "d" }));
            Assert.Equal((5L, "ADDED"), (saved.categoryID, saved.response));
            // Unset fields go out as 0 and an empty string, not null.
            Assert.Equal((0L, ""), (Sent("API.AddModifyAssessmentCategory")["@CategoryID"], Sent("API.AddModifyAssessmentCategory")["@CategoryName"]));

            Answer("API.ActiveDeactiveAssessCategories", One("Response", "Response", "ACTIVATED"));
            Assert.Equal("ACTIVATED", Assert.Single(await dal.ActiveDeactiveCategories("u1", new ClsManageCategories { domainID = 3, categoryIDs = "5", Action = "A" })).response);
            Assert.Equal("5", Sent("API.ActiveDeactiveAssessCategories")["@CategoryIDs"]);
        }

        [Fact]
        public async Task ComplexitiesAreSavedListedAndSwitched()
        {
            Answer("API.AddModifyComplexity", One("Ref_Complexity_ID:bigint, ComplexityName, ComplexityDescription, Response", "Ref_Complexity_ID", 6L, "Response", "ADDED"));
            // ContinueWith turns the first returned row into an ID and response pair for a single
            // comparison.
            Assert.Equal((6L, "ADDED"), await dal.AddModifyComplexity("u1", new ClsAssessComplexity { domainID = 3, name = "Hard" }).ContinueWith(t => (t.Result[0].complexityID, t.Result[0].response)));
            Assert.Equal("Hard", Sent("API.AddModifyComplexity")["@ComplexityName"]);

            Answer("API.GetComplexityList", One("Ref_Complexity_ID:bigint, ComplexityName, ComplexityDescription, ACTIVE_FLAG:bit", "ComplexityName", "Hard", "ACTIVE_FLAG", false));
            var list = await dal.GetComplexityList("u1", 3, "Ha");
            // The ACTIVE_FLAG bit is mapped to active_flag.
            Assert.Equal(("Hard", false), (list[0].name, list[0].active_flag));
            Assert.Equal("Ha", Sent("API.GetComplexityList")["@ComplexityName"]);

            Answer("API.ActiveDeactiveComplexity", One("Response", "Response", "DEACTIVATED"));
            Assert.Equal("DEACTIVATED", Assert.Single(await dal.ActiveDeactiveComplexity("u1", new ClsManageComplexity { domainID = 3, complexityIDs = "6", Action = "D" })).response);
        }

        [Fact]
        public async Task CameraCapturesAreListedDetailedAndReviewed()
        {
            Answer("API.GetUserAssessmentCameraCaptureList", One("UserName, Captures:int", "UserName", "Ann", "Captures", 3));
            // The capture list comes back as JSON text, which is parsed here.
            var list = JArray.Parse(await dal.GetUserAssessmentCameraCaptureList("u1", new ClsAssessmentFilters { DomainID = 3, SearchBy = "Name", AssessmentIDs = "40" }));
            Assert.Equal(("Ann", 3), ((string)list[0]["UserName"], (int)list[0]["Captures"]));
            Assert.Equal(("Name", "40"), (Sent("API.GetUserAssessmentCameraCaptureList")["@SearchBy"], Sent("API.GetUserAssessmentCameraCaptureList")["@AssessmentIDs"]));

            Answer("API.GetUserCameraCaptureAttempts", One("AttemptID:bigint", "AttemptID", 9L));
            Assert.Equal(9, (int)JArray.Parse(await dal.GetUserCameraCaptureAttempts("u1", 3, 77, 40))[0]["AttemptID"]);
            // The user and assessment IDs are passed as ints but sent as strings.
            Assert.Equal(("77", "40"), (Sent("API.GetUserCameraCaptureAttempts")["@UserID"], Sent("API.GetUserCameraCaptureAttempts")["@AssessmentID"]));

            Answer("API.GetUserAssessmentCameraCaptureDetails", One("CaptureUrl", "CaptureUrl", "c.jpg"));
            Assert.Equal("c.jpg", (string)JArray.Parse(await dal.GetUserAssessmentCameraCaptureDetails("u1", 3, 9))[0]["CaptureUrl"]);
            // The attempt ID is sent as @Ref_AttemptLog_ID.
            Assert.Equal(9L, Sent("API.GetUserAssessmentCameraCaptureDetails")["@Ref_AttemptLog_ID"]);

            Answer("API.SetUserCameraCaptureStatus", One("Response", "Response", "UPDATED"));
            // The first row's Response value is returned as a plain string.
            Assert.Equal("UPDATED", await dal.SetUserCameraCaptureStatus("u1", new ClsUserCaptureStatus { DomainID = 3, AttemptID = 9, FlagIDs = "1,2", Status = "SUSPICIOUS", Remark = "two faces" }));
            Assert.Equal(("1,2", "SUSPICIOUS", "two faces"), (Sent("API.SetUserCameraCaptureStatus")["@FlagIDs"], Sent("API.SetUserCameraCaptureStatus")["@Status"], Sent("API.SetUserCameraCaptureStatus")["@Remark"]));
        }

        [Fact]
        public async Task AssessmentYearsAreListedInsertedAndUpdated()
        {
            // A fresh GUID lets the test check that the code round-trips unchanged.
            Guid code = Guid.NewGuid();
            Answer("SP_Gen_Assessment_Year", One("Ref_AssessmentYear_ID:bigint, Assessment_Year:bigint, Assessment_Code:uniqueidentifier, Is_Active:bit", "Assessment_Year", 2025L, "Assessment_Code", code));
            var years = await dal.GetAssessmentYearListDAL(3);
            Assert.Equal((2025L, code), (years[0].Assessment_Year, years[0].Assessment_Code));
            Assert.Equal("S", Sent("SP_Gen_Assessment_Year")["@Task"]);

            // A new reply replaces the list result; insert and update return the scalar as their
            // message.
            Answer("SP_Gen_Assessment_Year", Scalar("INSERTED"));
            Assert.Equal("INSERTED", await dal.InsertAssessmentYearDAL(new AssessmentYear { Ref_Domain_ID = 3, Assessment_Year = 2026, Is_Active = true }));
            Assert.Equal(("I", 2026L), (Sent("SP_Gen_Assessment_Year")["@Task"], Sent("SP_Gen_Assessment_Year")["@Assessment_Year"]));

            Answer("SP_Gen_Assessment_Year", Scalar("UPDATED"));
            Assert.Equal("UPDATED", await dal.UpdateAssessmentYearDAL(new AssessmentYear { Ref_Domain_ID = 3, Assessment_Year = 2026, Assessment_Code = code }));
            Assert.Equal(("U", code), (Sent("SP_Gen_Assessment_Year")["@Task"], Sent("SP_Gen_Assessment_Year")["@Assessment_Code"]));
        }

        [Fact]
        public async Task ScoreTypesAreSavedReadAndManaged()
        {
            Answer("API.AssessmentScoreType", Scalar("SCORETYPEADDED"));
            // The user code is passed as the string "1001" and sent as the number 1001.
            var saved = await dal.AssessmentScoreType("1001", new ClsAssessmentScoreType { Ref_Domain_ID = 3, Name = "Negative", Deduction = 0.25m });
            // A successful save gives Status 1, with the scalar as the message.
            Assert.Equal((1, "SCORETYPEADDED"), (saved.Status, saved.Message));
            Assert.Equal((1001L, 0.25m), (Sent("API.AssessmentScoreType")["@UserCode"], Sent("API.AssessmentScoreType")["@Deduction"]));

            Answer("API.GetAssessmentScoreType", One("Ref_Domain_ID:bigint, ID:bigint, Name, Description, Marking_Type, Deduction:decimal, IsActive:bit", "ID", 2L, "Name", "Negative"));
            var read = await dal.GetAssessmentScoreType(3, 2);
            Assert.Equal("DATAFOUND", read.Message);
            // Data holds the rows as JSON text.
            Assert.Equal("Negative", (string)JArray.Parse(read.Data)[0]["Name"]);
            Answer("API.GetAssessmentScoreType", Many("ID:bigint"));
            // With no rows, the message is NODATAFOUND and Data stays null.
            Assert.Equal(("NODATAFOUND", null), await dal.GetAssessmentScoreType(3, null).ContinueWith(t => (t.Result.Message, t.Result.Data)));
            // A null ID is sent as DBNull.
            Assert.Equal(DBNull.Value, Sent("API.GetAssessmentScoreType")["@ID"]);

            Answer("API.ManageAssessmentScoreType");
            // With an empty reply the result is Status 2 and this fixed message string.
            Assert.Equal((2, "SOMETHINGWENTWORONG"), await dal.ManageAssessmentScoreType("1001", new ClsManageAssessmentScoreType { Ref_Domain_ID = 3, ScoreTypeIDs = "2", Action = "D" }).ContinueWith(t => (t.Result.Status, t.Result.Message)));
            Assert.Equal("2", Sent("API.ManageAssessmentScoreType")["@ScoreTypeIDs"]);
        }

        [Fact]
        public async Task SubjectiveAnswersAreLoadedForReviewScoredAndSubmitted()
        {
            // Nine sets, several using the shared Player column lists. The eighth set links
            // question 71 to option 5 as its right answer.
            Answer("API.GetAssessmentQuestionOptionForAdminReview",
                One(PlayerAssessment, "Ref_Assestment_ID", 40L, "Assessment_Name", "Safety"), One(PlayerConfig, "duration", 30), One(PlayerAttempts, "Assesment_Mark", "7"),
                One(PlayerQuestions, "Ref_QuestionBank_ID", 71L), One(PlayerAttachments, "Ref_QuestionBank_ID", 71L), One("Ref_QuestionBank_ID:bigint, Ref_AssQuestionType_ID:bigint, QuestionType_Name, Answer_Type", "Ref_QuestionBank_ID", 71L, "Answer_Type", "TEXT"),
                One(PlayerOptions, "Ref_QuestionBank_ID", 71L, "Ref_AssQOption_ID", 5L), One("Ref_QuestionBank_ID:bigint, Ref_AssQOption_ID:bigint", "Ref_QuestionBank_ID", 71L, "Ref_AssQOption_ID", 5L), One(PlayerCategories, "Name", "Fire"));
            // The review comes back as an encrypted string, not as an object.
            string encrypted = await dal.GetAssessmentQuestionOptionForAdminReview(3, "u1", 40, "ALL");
            // The first 16 characters of the key string are used to decrypt the review into JSON.
            JObject review = JObject.Parse(ClsEncryption.JSDecryptStringAES(encrypted, "ENCRYPTION_KEY_PLACEHOLDER".Substring(0, 16)));
            // The attempt's Assesment_Mark becomes attemptHistory[0].score, and category names sit
            // under config.categories.
            Assert.Equal(("Safety", 30, "7", "Fire"), ((string)review["name"], (int)review["config"]["duration"], (string)review["config"]["attemptHistory"][0]["score"], (string)review["config"]["categories"][0]["name"]));
            // Answer types are nested under each question, and right-option IDs under each
            // option's answerList.
            Assert.Equal(("TEXT", 5L), ((string)review["questions"][0]["questionType"][0]["answerType"], (long)review["questions"][0]["options"][0]["answerList"][0]["rightOptionId"]));
            Assert.Equal("ALL", Sent("API.GetAssessmentQuestionOptionForAdminReview")["@ViewType"]);

            // Six sets. The option set has answers for attempts 9 and 8 on the same question, and
            // only the row for attempt 9 should be placed under attempt 9.
            Answer("API.GetUserAssessmentQuestionOptionForReview",
                One("Ref_UserAssAttLog_ID:bigint, Assessment_Name, AssesmentLock:bit, AssesmentAttempt:int, AssesmentMark, AssesmentStatus, ReviewStatus, ReviewDate", "Ref_UserAssAttLog_ID", 9L, "ReviewStatus", "PENDING"),
                One("Ref_UserAssAttLog_ID:bigint, Ref_QuestionBank_ID:bigint, Ref_AssQuestionType_ID:bigint, Question_Title, Question_Image, Question_Description, Question_Instruction, Noof_Options:int, NoofRight_Options:int, Randomize_Options:bit, Question_Marks:int, columnType, Question_time:int, Question_maxLength:int, Question_minLength:int, ReviewerScore", "Ref_UserAssAttLog_ID", 9L, "Ref_QuestionBank_ID", 71L),
                Many(PlayerAttachments), One("Ref_QuestionBank_ID:bigint, Ref_AssQuestionType_ID:bigint, QuestionType_Name, Answer_Type", "Ref_QuestionBank_ID", 71L),
                Many("Ref_UserAssAttLog_ID:bigint, Ref_AssQOption_ID:bigint, Ref_QuestionBank_ID:bigint, Question_Option, isLeft:bit, imgUrl, isAnswer:bit, Assessment_Answer", new object[] { "Ref_UserAssAttLog_ID", 9L, "Ref_QuestionBank_ID", 71L, "Assessment_Answer", "Use water" }, new object[] { "Ref_UserAssAttLog_ID", 8L, "Ref_QuestionBank_ID", 71L }),
                Many("Ref_QuestionBank_ID:bigint, Ref_AssQOption_ID:bigint"));
            var attempts = await dal.GetUserAssessmentQuestionOptionForReview(3, "u1", 77, 40);
            // The row belonging to attempt 8 is left out, so attempt 9's question has one option,
            // carrying its written answer.
            Assert.Equal(("PENDING", "Use water"), (attempts[0].reviewStatus, Assert.Single(attempts[0].questions[0].options).assessmentAnswer));
            Assert.Equal(77L, Sent("API.GetUserAssessmentQuestionOptionForReview")["@UserID"]);

            Answer("API.SaveAssessmentReviewData");
            await dal.SaveReviewScore(new ClsSaveAssessmentReviewData { Ref_Domain_ID = 3, QuestionID = 71, Ref_User_ID = 77, score = 1.5m, AttemptID = 9 });
            // The review parameters are sent with upper-case names.
            Assert.Equal((71L, 1.5m, 9L), (Sent("API.SaveAssessmentReviewData")["@QUESTIONBANKID"], Sent("API.SaveAssessmentReviewData")["@SCORE"], Sent("API.SaveAssessmentReviewData")["@ATTEMPTID"]));

            Answer("API.SetUserAssessmentStatus_Subjective");
            await dal.SubmitReview(new ClsSaveAssessmentFinalReviewData { Ref_Domain_ID = 3, UserCode = "learner", score = 7, OutOfscore = 10, Ref_Assessment_ID = 40, ReviewBy = "u1", AttemptID = 9 });
            // The int OutOfscore of 10 is sent as a decimal (10m).
            Assert.Equal(("learner", 10m, "u1"), (Sent("API.SetUserAssessmentStatus_Subjective")["@UserCode"], Sent("API.SetUserAssessmentStatus_Subjective")["@OutOfMark"], Sent("API.SetUserAssessmentStatus_Subjective")["@ReviewBy"]));

            // A null reply for the review save makes SaveReviewScore return the string "0".
            Db.SetAnswer("API.SaveAssessmentReviewData", null);
            Assert.Equal("0", await dal.SaveReviewScore(new ClsSaveAssessmentReviewData()));
        }
    }
}
