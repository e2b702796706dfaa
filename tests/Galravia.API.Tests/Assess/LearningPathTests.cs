using Galravia.API.DataAccessLayer;
using Galravia.API.DataAccessLayer.Admin.LearningPath;
using Galravia.API.Entity.Admin.Assessment;
using Galravia.API.Entity.Admin.AssignmentManagement;
using Galravia.API.Entity.Admin.LearningPath;
using Galravia.API.Entity.Admin.Shared;
using Galravia.API.Entity.Training;
using Newtonsoft.Json.Linq;
using SqlServerStub;
using static Galravia.API.Tests.Assess.AssessData;
using static Galravia.API.Tests.TestConfig;
using LearningPathCompetency = Galravia.API.Entity.Admin.LearningPath.Competency;

namespace Galravia.API.Tests.Assess
{
    public class LearningPathTests
    {
        /// <summary>
        /// xUnit creates a new instance of the test class for each test, so each test gets its own
        /// layer from Create. What it reads comes from the answers that test sets first.
        /// </summary>
        private readonly LearningPathDataAccessLayer dal = Create<LearningPathDataAccessLayer>();

        /// <summary>
        /// These are the ten child procedures a plain path save may call after the parent save.
        /// Each gets an empty answer: no result sets and no error, so a call to it succeeds and
        /// returns nothing.
        /// </summary>
        private static readonly string[] ChildProcedures =
        {
            "API.AddModifyLearningPathDetails", "API.AddModifyObjectCompetency", "API.AddModifyObjectEquivalence", "API.ManageObjectDocuments", "API.AddModifyRetainAndReset",
            "API.AddModifyObjectLanguageMapping", "API.AddModifyObjectParametersMapping", "API.AddModifyObjectTemplateMapping", "API.AddModifyMultiImageSettings", "API.AddModifyObjectAskToExpertMapping",
        };

        /// <summary>
        /// Prepares a full save. The children get empty answers through Set, and the parent is
        /// answered last with Answer, so the recorded calls start empty for the save under test.
        /// returnedID is the value the parent save hands back: the path ID on success, or 0 in the
        /// name-exists case of the theory below.
        /// </summary>
        private static void AnswerSave(long returnedID)
        {
            foreach (string procedure in ChildProcedures)
                Set(procedure);
            Answer("API.AddModifyLearningPath", Scalar(returnedID));
        }

        [Fact]
        public void ANewPathSavesEveryChildRowUnderTheIDTheSaveReturns()
        {
            // The parent answers 88, so every child row checked below must carry 88 rather than
            // the request's own id of 0.
            AnswerSave(88);
            // Each child list holds exactly one item, so each child procedure is expected to be
            // called once, and its parameters are read from that call.
            var path = new ClsLearningPathDetails
            {
                id = 0, domainID = 3, name = "Onboarding", description = "Week%201+plan", userCode = "owner", ExpertEmailIds = "e@x", activityTime = new DateTime(2025, 1, 2),
                stepDetails = new List<ClsLearningPathStepDetails> { new ClsLearningPathStepDetails { assignObjectType = "COURSE", assignObjectID = 12, sequence = 1 } },
                competency = new List<LearningPathCompetency> { new LearningPathCompetency { competencyID = 5, levelID = 2 } },
                equivalence = new List<ClsObjectEquivalence> { new ClsObjectEquivalence { equivalenceID = 6 } },
                documents = new List<ClsDocument> { new ClsDocument { DocPath = "d.pdf", DocumentLinkID = 4 } },
                retainAndReset = new List<RetainAndReset> { new RetainAndReset { Retain = true, ResetOption = "ALL" } },
                multilingual = new List<Multilingual> { new Multilingual { LanguageID = "2", childLPID = 89 } },
                parametersMapping = new List<ParametersMapping> { new ParametersMapping { ParameterID = 7, ParameterValue = "v" } },
                templateMapping = new List<TemplateMapping> { new TemplateMapping { TemplateID = 8 } },
                multiImages = new List<MultiImage> { new MultiImage { MediaTypeID = 1, ImageName = "i.png" } },
            };

            // A new path (id 0) whose parent save returns a non-zero ID reports LEARNINGPATHADDED.
            Assert.Equal("LEARNINGPATHADDED", dal.AddModifyLearningPath("u1", path));

            // The description is sent URL-decoded, where "%20" and "+" both become spaces, so
            // "Week%201+plan" arrives as "Week 1 plan". @Ref_LP_ID carries the request's own id,
            // which is 0 for a new path.
            Assert.Equal(("Week 1 plan", 0L), (Sent("API.AddModifyLearningPath")["@Description"], Sent("API.AddModifyLearningPath")["@Ref_LP_ID"]));
            // The step row is linked to the returned 88, and the assigned course 12 is passed
            // through. Both arrive as longs.
            Assert.Equal((88L, 12L), (Sent("API.AddModifyLearningPathDetails")["@LP_ID"], Sent("API.AddModifyLearningPathDetails")["@AssignObjectID"]));
            Assert.Equal(88L, Sent("API.AddModifyObjectCompetency")["@Ref_Object_ID"]);
            Assert.Equal(88L, Sent("API.AddModifyObjectEquivalence")["@Ref_Object_ID"]);
            Assert.Equal((88L, "d.pdf"), (Sent("API.ManageObjectDocuments")["@ObjectID"], Sent("API.ManageObjectDocuments")["@DocPath"]));
            // Retain and reset rows are tagged with object type "L" next to the path ID.
            Assert.Equal((88L, "L"), (Sent("API.AddModifyRetainAndReset")["@ObjectID"], Sent("API.AddModifyRetainAndReset")["@ObjectType"]));
            // The multilingual mapping links the saved path 88 to the child path 89 given in the
            // request.
            Assert.Equal((88L, 89L), (Sent("API.AddModifyObjectLanguageMapping")["@ObjectID"], Sent("API.AddModifyObjectLanguageMapping")["@ChildObjectID"]));
            Assert.Equal((88L, 7L), (Sent("API.AddModifyObjectParametersMapping")["@ObjectID"], Sent("API.AddModifyObjectParametersMapping")["@Ref_ParameterID"]));
            // The template mapping sends the path ID under @Ref_Category_ID and the template 8
            // under @Ref_Template_ID.
            Assert.Equal((88L, 8L), (Sent("API.AddModifyObjectTemplateMapping")["@Ref_Category_ID"], Sent("API.AddModifyObjectTemplateMapping")["@Ref_Template_ID"]));
            Assert.Equal((88L, "i.png"), (Sent("API.AddModifyMultiImageSettings")["@ObjectID"], Sent("API.AddModifyMultiImageSettings")["@FileName "]));
            // The ask-to-expert mapping is sent with the path's userCode, "owner", not with the
            // caller "u1".
            Assert.Equal((88L, "owner"), (Sent("API.AddModifyObjectAskToExpertMapping")["@ObjectID"], Sent("API.AddModifyObjectAskToExpertMapping")["@UserCode"]));
        }

        /// <summary>
        /// Covers two outcomes of a save with one empty step. In the first, path 61 is modified and
        /// the save answers 61. In the second, the save answers 0, which the layer reports as
        /// LEARNINGPATHNAMEALREADYEXISTS.
        /// </summary>
        [Theory]
        [InlineData(61, 61L, "LEARNINGPATHMODIFIED", true)]
        [InlineData(0, 0L, "LEARNINGPATHNAMEALREADYEXISTS", false)]
        public void AModifiedPathClearsItsCacheAndAPathNotSavedWritesNothingElse(long id, long returned, string expected, bool evicted)
        {
            // A cache entry is placed under "LearningPath_" plus the id, so the test can see
            // whether the save removes it.
            var cache = new RedisCacheService();
            cache.SetCache("LearningPath_" + id, "cached", TimeSpan.FromMinutes(1));
            AnswerSave(returned);
            var path = new ClsLearningPathDetails { id = id, domainID = 3, activityTime = DateTime.Today, stepDetails = new List<ClsLearningPathStepDetails> { new ClsLearningPathStepDetails() } };
            Assert.Equal(expected, dal.AddModifyLearningPath("u1", path));
            // Only the successful modify clears the cached entry. When the save returns 0, the
            // entry is still there.
            Assert.Equal(evicted, cache.GetCache("LearningPath_" + id) == null);
            // Calls are counted from the Answer in AnswerSave. A returned 0 leaves only the parent
            // call, so no child row is written. The modify makes two more calls after the parent.
            Assert.Equal(evicted ? 3 : 1, Db.Calls.Count);
            // The entry is removed at the end so that the entry kept in the name-exists case does
            // not outlive this test.
            cache.RemoveCache("LearningPath_" + id);
        }

        /// <summary>
        /// These column lists are for the read tests. Any column not named in a row gets a plain
        /// value: for example, a bit column holds true and an int column holds 1.
        /// </summary>
        private const string StepColumns = "LP_StepNo:int, LP_Step, Condition, Ref_Topic_ID:bigint, Ref_Object_ID:bigint, Ref_TBTiming_ID:bigint, StepObjectCode, StepObjectVersionCode, StepWorkflowVersionCode, IsLinear:bit, IsTemporaryLock:bit, AboveAllCompleted:bit, Skip_If_Expire:bit, Skip_If_Locked:bit, AddSkipStepPercentage:bit, StepVisibleDate:datetime, stepVisibleAfterDays:int, StepVisibleCondition, StepNotStartedImage, StepInProgressImage, StepCompletedImage";
        private const string StepAssessmentColumns = "Ref_Assessment_ID:bigint, Ref_Topic_ID:bigint, Condition, R_image, ImageName, IsPreview:bit, HasCertificate:bit, Assessment_Duration:int, Assessment_Description, Assessment_Noof_Questions:int, AssessmentLockOnAttempts:int, ScoreDisplayType, Assessment_Mastery_Score:int, Assessment_Pass_feedback, Assessment_Fail_feedback, IsRepeatAllowed:bit, IsShowReport:bit, DisplayShowReport, IsCompetencyBasedQuestion:bit";
        private const string QuestionColumns = "Ref_Assessment_ID:bigint, Ref_QuestionsBank_ID:bigint, Question_Title, QuestionBankName, Category_Name, ComplexityName";
        private const string EquivalenceColumns = "Ref_EquivalentModule_ID:bigint, EquivalentModuleCode, EquivalenceApproch, ModuleApplicableFromDate, ModuleApplicableToDate, ApplicableFromDate, ApplicableToDate, ApplicableOnUsers, IsMailSendOn:bit, EquivalentToElearn:bit, EquivalentToAssessment:bit, EquivalentToLearningPath:bit, EquivalentToTrainingBatch:bit";
        private const string PathColumns = "Ref_LP_ID:bigint, Ref_Category_ID:bigint, Ref_Training_ID:bigint, Ref_Topic_ID:bigint, Ref_Level_ID:bigint, Ref_Rating_ID:bigint, Ref_FF_ID:bigint, Ref_Template_ID:bigint, Ref_Language_ID:bigint, LearningPath_Name, Description, ImagePath, LP_ImageName, IsCertificate:bit, ExpiryDate, DisplayType, ManDays:decimal, IsFeedbackMandatory:bit, FeedbackAppearInPopUp:bit, VisibleInCatelogue:bit, IsAutoPlayOn:bit, IsDirectLaunch:bit, IsAssign, IsRatingMandatory:bit, RatingAppearInPopUp:bit, Search_Keywords";

        /// <summary>Two steps on assessments 42 and 43, each assessment with its own question, selection rule and category.</summary>
        private static StubResultSet[] TwoAssessmentSteps(string stepColumns) => new[]
        {
            Many(stepColumns, new object[] { "LP_StepNo", 2, "Ref_Object_ID", 42L, "StepVisibleDate", null }, new object[] { "LP_StepNo", 3, "Ref_Object_ID", 43L }),
            Many(StepAssessmentColumns, new object[] { "Ref_Assessment_ID", 42L }, new object[] { "Ref_Assessment_ID", 43L }),
            Many(QuestionColumns, new object[] { "Ref_Assessment_ID", 42L, "Ref_QuestionsBank_ID", 71L }, new object[] { "Ref_Assessment_ID", 43L, "Ref_QuestionsBank_ID", 72L }),
            Many("Ref_Assessment_ID:bigint, Selection:int, Condition, LeftCondition", new object[] { "Ref_Assessment_ID", 42L }, new object[] { "Ref_Assessment_ID", 43L }),
            Many("Ref_Assestment_ID:bigint, Selection:int, Ref_Category_ID:bigint, QuestionBankName, NoOfQuestions:int", new object[] { "Ref_Assestment_ID", 42L, "Ref_Category_ID", 5L }, new object[] { "Ref_Assestment_ID", 43L, "Ref_Category_ID", 6L }),
            Many("Ref_Assestment_ID:bigint, Selection:int, Ref_Complexity_ID:bigint, QuestionBankName, NoOfQuestions:int"),
        };

        /// <summary>
        /// Checks the two steps built from TwoAssessmentSteps. Each step must hold exactly one
        /// assessment, with one question and one category config, giving (42, 71, 5) for step 2 and
        /// (43, 72, 6) for step 3. The assessment, question and category sets each hold two rows,
        /// so a loader that attached every row to every step would fail an Assert.Single.
        /// </summary>
        private static void EachStepHoldsOnlyItsOwnAssessment(List<ClsMasterLearningPathStepDetails> steps) =>
            Assert.Equal(new (long, long, long?)[] { (42L, 71L, 5L), (43L, 72L, 6L) }, steps.Select(step => Assert.Single(step.assessment))
                .Select(a => (a.assessID, Assert.Single(a.questions).questionsID, Assert.Single(Assert.Single(a.assessmentConfig).category).categoryID)));

        [Fact]
        public async Task MasterPathsAreSavedWithTheirStepsAndRead()
        {
            // The four child procedures get empty answers. The parent is answered last with the ID
            // 90, which every child row must then carry.
            foreach (string procedure in new[] { "Callaria.API_AddModifyLearningPathSteps", "Callaria.API_AddModifyLearningPathCompetency", "Callaria.API_AddModifyLearningPathEquivalence", "Callaria.API_AddModifyLearningPathDocument" })
                Set(procedure);
            Answer("Callaria.API_AddModifyLearningPath", Scalar(90L));
            var master = new ClsMasterLearningPathDetails
            {
                userCode = "u1", domainID = 3, learningPathType = "Sequential", description = "A%2BB",
                stepDetails = new List<ClsMasterLearningPathStepDetails> { new ClsMasterLearningPathStepDetails { stepNo = 2, objectID = 42, isAssessment = true, assessCategory = "FINAL" }, new ClsMasterLearningPathStepDetails { stepNo = 3, objectID = 43, isQuiz = true } },
                competency = new List<ClsLearningPathCompetency> { new ClsLearningPathCompetency { ID = 5 } },
                equivalence = new List<ClsLearningPathEquivalence> { new ClsLearningPathEquivalence { equivalentModuleID = 6 } },
                documents = new List<ClsLearningPathDocuments> { new ClsLearningPathDocuments { name = "d.pdf", isPrimary = true } },
            };
            Assert.Equal("LEARNINGPATHADDED", await dal.AddModifyMasterLearningPath(master));
            // "A%2BB" decodes to "A+B". An encoded plus stays a plus, unlike the raw "+" in the
            // first test, which became a space.
            Assert.Equal("A+B", Sent("Callaria.API_AddModifyLearningPath")["@Description"]);
            var steps = AllSent("Callaria.API_AddModifyLearningPathSteps");
            // The assessment step (isAssessment) sends object 42 as the assessment, DBNull for the
            // quiz, its category "FINAL", and its step number 2 as a long.
            Assert.Equal((90L, 42L, DBNull.Value, "FINAL", 2L), (steps[0]["@Ref_LP_ID"], steps[0]["@Ref_Assesment_ID"], steps[0]["@Ref_Quiz_ID"], steps[0]["@AssessmentCategory"], steps[0]["@LP_StepNo"]));
            // The quiz step swaps the two: 43 goes in @Ref_Quiz_ID. Because it has no category,
            // the category parameter is DBNull.
            Assert.Equal((DBNull.Value, 43L, DBNull.Value), (steps[1]["@Ref_Assesment_ID"], steps[1]["@Ref_Quiz_ID"], steps[1]["@AssessmentCategory"]));
            Assert.Equal((90L, 5L), (Sent("Callaria.API_AddModifyLearningPathCompetency")["@Ref_LP_ID"], Sent("Callaria.API_AddModifyLearningPathCompetency")["@Ref_Competency_ID"]));
            Assert.Equal(6L, Sent("Callaria.API_AddModifyLearningPathEquivalence")["@Ref_EquivalentModule_ID"]);
            Assert.Equal((90L, "d.pdf"), (Sent("Callaria.API_AddModifyLearningPathDocument")["@Ref_LP_ID"], Sent("Callaria.API_AddModifyLearningPathDocument")["@FileName"]));

            // The read answer is built by concatenation. It holds the path row (ManDays 1.5), the
            // six step sets, and then the feedback, equivalence, multilingual, competency and
            // document sets. Only the multilingual and document rows carry named values that are
            // checked below.
            Answer("API.GetMasterLearningPathDetails", new[] { One(PathColumns, "Ref_LP_ID", 90L, "ManDays", 1.5m) }.Concat(TwoAssessmentSteps(StepColumns)).Concat(new[] {
                One("Ref_FF_ID:bigint, Period:int"), Many(EquivalenceColumns), One("Ref_Language_ID:bigint, ObjectType, ObjectCodeOrID, ObjectName, Description, ImageUrl", "ObjectName", "Einarbeitung"),
                Many("Competency_Type, CompetencyCode, Competency_Name, ProficiencyCode, Proficiency_Name"), One("Step, StepNo:int, DocumentID:bigint, DocumentVersionID:bigint, DocumentUrl", "DocumentUrl", "d.pdf") }).ToArray());
            ClsMasterLearningPathDetails read = Assert.Single(await dal.GetMasterLearningPathDetails("u1", 3, 90));
            // stepNo 2 and the null visible date come from the first step row, which sets
            // StepVisibleDate to null. The second step row keeps the plain date.
            Assert.Equal((90L, 1.5m, 2, null), (read.id, read.manDays, read.stepDetails[0].stepNo, read.stepDetails[0].stepVisibleDate));
            // The single multilingual row and the single document row both appear on the first
            // step.
            Assert.Equal(("Einarbeitung", "d.pdf"), (read.stepDetails[0].multilingual[0].ObjectName, read.stepDetails[0].documents[0].DocumentUrl));
            EachStepHoldsOnlyItsOwnAssessment(read.stepDetails);
            Assert.Equal(90L, Sent("API.GetMasterLearningPathDetails")["@LearningPathID"]);
        }

        /// <summary>
        /// Builds an assessment-driven path with one assessment, 40. It holds question 71 and one
        /// config: selection 2, with category 5 and complexity 6. lpStrategy, steps and strategy
        /// differ between the add and the modify.
        /// </summary>
        private static ClsAssessmentLearningPath DrivenPath(long id, string lpStrategy, int steps, string strategy) => new ClsAssessmentLearningPath
        {
            id = id, domainID = 3, name = "Driven", lpCreationStrategy = lpStrategy, noOfSteps = steps, creationStrategy = strategy,
            assessment = new List<ClsLearningPathAssessment>
            {
                new ClsLearningPathAssessment
                {
                    // The report text is URL-encoded here and must arrive decoded as "Show all".
                    assessID = 40, report = "Show%20all", questionBankName = "Bank A",
                    questions = new List<ClsAssessmentQuestion> { new ClsAssessmentQuestion { questionsID = 71 } },
                    assessmentConfig = new List<ClsQuestionsConfig> { new ClsQuestionsConfig { selection = 2, category = new List<ClsAssessmentCategory> { new ClsAssessmentCategory { categoryID = 5 } }, complexity = new List<ClsAssessmentComplexity> { new ClsAssessmentComplexity { complexityID = 6 } } } },
                },
            },
        };

        [Fact]
        public async Task AssessmentDrivenPathsSaveStepsByStrategyAndAreRead()
        {
            // The config and question procedures get empty answers. Each step save answers 301,
            // the ID that configs and questions are then filed under.
            foreach (string procedure in new[] { "API.AddModifyAssessmentQuestions", "API.AddAssessmentCategoryConfiguration", "API.AddAssessmentComplexityConfiguration" })
                Set(procedure);
            Set("API.AddModifyStepForAssessDrivenLearningPath", Scalar(301L));
            // The validation answers one row with Response "available". Its Question_Title column
            // holds its own name, which is what QuestionList shows at the first assertion.
            Set("API.ValidateAssessmentDrivenLearningPath", One("Step, Question_Title, Category_Name, ComplexityName, Response", "Response", "available"));
            // The parent is answered last, with 95, so the recorded calls start with the add.
            Answer("API.AddModifyAssessmentDrivenLearningPath", Scalar(95L));

            // An add (id 0) with GLOBAL creation, two steps and Random questions.
            var added = await dal.AssessmentDrivenLearningPath("u1", DrivenPath(0, "GLOBAL", 2, "Random"));
            Assert.Equal(("LEARNINGPATHADDED", "Question_Title"), (added.Response, Assert.Single(added.QuestionList).Question));
            var steps = AllSent("API.AddModifyStepForAssessDrivenLearningPath");
            // There are two step saves, matching noOfSteps 2 under GLOBAL.
            Assert.Equal(2, steps.Count);
            Assert.Equal((95L, "Show all", "Bank A"), (steps[0]["@Ref_LP_ID"], steps[0]["@Report"], steps[0]["@QuestionBankName"]));
            // The second category config call is filed under step ID 301 with category 5 and
            // selection 2. Index 1 exists only because a config is saved for each of the two
            // steps.
            Assert.Equal((301L, 5L, 2), (AllSent("API.AddAssessmentCategoryConfiguration")[1]["@AssessmentID"], AllSent("API.AddAssessmentCategoryConfiguration")[1]["@CategoryID"], AllSent("API.AddAssessmentCategoryConfiguration")[1]["@Selection"]));
            // Complexity configs are also saved once per step.
            Assert.Equal(2, AllSent("API.AddAssessmentComplexityConfiguration").Count);
            // With the Random strategy, no fixed questions are saved.
            Assert.Empty(AllSent("API.AddModifyAssessmentQuestions"));
            // The validation runs against the saved path 95.
            Assert.Equal(95L, Sent("API.ValidateAssessmentDrivenLearningPath")["@Ref_LP_ID"]);

            // The calls are cleared so the counts below see only the modify. The answers set above
            // still apply, as the step ID 301 checked below shows.
            Db.ClearCalls();
            // A modify of path 95 with LOCAL creation, three steps and FIXED questions.
            var modified = await dal.AssessmentDrivenLearningPath("u1", DrivenPath(95, "LOCAL", 3, "FIXED"));
            Assert.Equal("LEARNINGPATHMODIFIED", modified.Response);
            // LOCAL saves a single step even though noOfSteps is 3.
            Assert.Single(AllSent("API.AddModifyStepForAssessDrivenLearningPath"));
            // FIXED saves question 71 under step ID 301.
            Assert.Equal((301L, 71L), (Sent("API.AddModifyAssessmentQuestions")["@AssessmentID"], Sent("API.AddModifyAssessmentQuestions")["@QuestionsID"]));
            // The modify neither validates the path nor saves category configs.
            Assert.DoesNotContain(Db.Calls, c => c.Procedure == "API.ValidateAssessmentDrivenLearningPath" || c.Procedure == "API.AddAssessmentCategoryConfiguration");

            // The read answer holds step rows for paths 95 and 96. Only the row for 95 must be
            // kept.
            Answer("API.GetAssessmentDrivenLearningPath",
                One("Ref_LP_ID:bigint, Ref_Domain_ID:bigint, LearningPath_Name, Description, NoOfSteps:int, LearningPathType, QuestionsStrategy, CreationStrategy, ImagePath, IsCertificate:bit, IsDirectLaunch:bit, ExpiryDate, IsAssign, Search_Keywords", "Ref_LP_ID", 95L, "NoOfSteps", 2),
                Many(StepAssessmentColumns + ", Ref_LP_ID:bigint", new object[] { "Ref_LP_ID", 95L, "Ref_Assessment_ID", 40L }, new object[] { "Ref_LP_ID", 96L, "Ref_Assessment_ID", 41L }),
                One(QuestionColumns, "Ref_Assessment_ID", 40L, "Ref_QuestionsBank_ID", 71L),
                One("Ref_Assessment_ID:bigint, Selection:int, Condition, LeftCondition", "Ref_Assessment_ID", 40L, "Selection", 2),
                One("Ref_Assestment_ID:bigint, Selection:int, Ref_Category_ID:bigint, QuestionBankName, NoOfQuestions:int", "Ref_Assestment_ID", 40L, "Selection", 2, "Ref_Category_ID", 5L),
                Many("Ref_Assestment_ID:bigint, Selection:int, Ref_Complexity_ID:bigint, QuestionBankName, NoOfQuestions:int"));
            ClsAssessmentLearningPath driven = Assert.Single(await dal.GetAssessmentDrivenLearningPath("u1", 3, 95));
            ClsLearningPathAssessment step = Assert.Single(driven.assessment);
            // noOfSteps 2 comes from the path row. The assessment, question and category come from
            // the rows for assessment 40.
            Assert.Equal((2, 40L, 71L, 5L), (driven.noOfSteps, step.assessID, step.questions[0].questionsID, step.assessmentConfig[0].category[0].categoryID));
        }

        [Fact]
        public async Task PathsAreListedDetailedAndTheirStepsAndConditionsRead()
        {
            // The condition list is read for object "88" of type "LP". The ID is sent as the
            // string given.
            Answer("API.GetLearningPathConditionList", One("Conditions, ConditionsType", "Conditions", "AND"));
            Assert.Equal("AND", Assert.Single(await dal.GetLearningPathConditionList(3, "LP", "88")).Conditions);
            Assert.Equal("88", Sent("API.GetLearningPathConditionList")["@ObjectID"]);

            var filter = new ClsLearningPathVersionFilter { DomainID = 3, LearningPathIDs = "88", IsMandatory = "1", LearningPathStatus = "ACTIVE" };
            // The version list row sets only VersionNo 3. The filter's IDs are sent as the string
            // "88".
            Answer("API.GetLearningPathWithVersionList", One("Ref_LP_ID:bigint, Topic_Name, TrainingName, CategoryName, Level_Name, LearningPathID, LearningPath_Name, VersionNo:int, NoOfSteps:int, DueDate, ExpiryDate, IsMandatory:bit, IsCertificate:bit, VisibleInCatelogue:bit, Active_Flag:int, CreatedBy, UpdatedBy, VersionCreatedDate, VersionUpdatedDate", "VersionNo", 3));
            Assert.Equal(3, Assert.Single(await dal.GetLearningPathWithVersionList("u1", filter)).VersionNo);
            Assert.Equal("88", Sent("API.GetLearningPathWithVersionList")["@LearningPathIDs"]);

            Answer("API.GetLearningPathStepList", One("LP_Step, LP_StepNo:int", "LP_Step", "Intro"));
            // The step list comes back as JSON text. Its first row's LP_Step holds the named value
            // "Intro".
            Assert.Equal("Intro", (string)JArray.Parse(await dal.GetLearningPathStepList("u1", filter))[0]["LP_Step"]);
            // The filter's status reaches the step list procedure from the same filter object used
            // for the version list.
            Assert.Equal("ACTIVE", Sent("API.GetLearningPathStepList")["@LearningPathStatus"]);

            // The plain details answer holds step rows for paths 88 and 89, and only the step for
            // 88 must survive. The feedback row's Period 30 becomes ManagerFeedBackPeriod.
            Answer("API.GetLearningPathDetails",
                One(PathColumns, "Ref_LP_ID", 88L),
                Many("Ref_LP_ID:bigint, LP_StepNo:int, LP_Step, Ref_Topic_ID:bigint, Ref_Object_ID:bigint, Ref_TBTiming_ID:bigint, Condition", new object[] { "Ref_LP_ID", 88L, "LP_Step", "Intro" }, new object[] { "Ref_LP_ID", 89L }),
                One("Ref_LP_ID:bigint, Ref_FF_ID:bigint, Period:int", "Ref_LP_ID", 88L, "Period", 30),
                Many("Ref_EquivalentModule_ID:bigint, EquivalentModuleCode, EquivalenceApproch, EquivalentToElearn:bit, EquivalentToAssessment:bit, EquivalentToLearningPath:bit, EquivalentToTrainingBatch:bit"));
            ClsLearningPathDetails details = Assert.Single(await dal.GetLearningPathDetails("u1", 3, 88));
            Assert.Equal(("Intro", 30), (Assert.Single(details.stepDetails).step, details.managerFeedBack[0].ManagerFeedBackPeriod));

            // GetLearningPathDetailss reads the same procedure with wider sets: extra path
            // columns, extended step rows, and four more sets after the documents (assign status,
            // images, parameters and template events).
            Answer("API.GetLearningPathDetails", new[] {
                One(PathColumns + ", Ref_PageTemplate_ID:bigint, Ref_ContentType_ID:bigint, Ref_Certificate_ID:bigint, LearningPathID, DueDate, DisplayVersion:bit, IsActiveVersion:bit, IsAskToExpert:bit, ExpertType, ExpertEmailIds", "Ref_LP_ID", 88L, "ExpertEmailIds", "e@x"),
            }.Concat(TwoAssessmentSteps(StepColumns + ", Ref_Step_ID:bigint, IsActive:bit, IsMandatory:bit, TrainerStatusConsider:bit, VisibleTo, ActionBy")).Concat(new[] {
                Many("Ref_FF_ID:bigint, Period:int"), Many(EquivalenceColumns), Many("Ref_Language_ID:bigint, ObjectType, ObjectCodeOrID, ObjectName, Description, ImageUrl"),
                Many("Competency_Type, CompetencyCode, Competency_Name, ProficiencyCode, Proficiency_Name"), Many("Step, StepNo:int, DocumentID:bigint, DocumentVersionID:bigint, DocumentUrl"),
                One("Assigned:int, Completed:int, InProgress:int, NotStarted:int", "Assigned", 12), One("ObjectType, ObjectID, ImageUrl, ImagePixel", "ImageUrl", "i.png"),
                One("ObjectParameterCode:uniqueidentifier, ObjectParameterDataCode:uniqueidentifier, FieldValue, FieldValue1", "FieldValue", "v"),
                One("ConfigureFrom, EventType, ObjectType, ObjectID, EventCode:uniqueidentifier, EventName, TemplateCode:uniqueidentifier, TemplateName, ReferencePoint, AbsoluteDate, DaysFormDate:int", "DaysFormDate", 5) }).ToArray());
            ClsMasterLearningPathDetails edit = Assert.Single(await dal.GetLearningPathDetailss("u1", 3, 88));
            // Each value comes from a different set: the expert emails from the path row, Assigned
            // 12, the image URL, the parameter field value, and DaysFormDate 5.
            Assert.Equal(("e@x", 12, "i.png", "v", 5), (edit.ExpertEmailIds, edit.assignStatus.Assigned, edit.multiImages[0].ImageUrl, edit.parametersMapping[0].FieldValue, edit.templateMapping[0].DaysFormDate));
            EachStepHoldsOnlyItsOwnAssessment(edit.stepDetails);

            Answer("API.GetLearningPathNameList", One("Ref_LP_ID:bigint, LearningPath_Name, DepthExceed:bit, IsActive:bit, IsExpired:bit", "Ref_LP_ID", 88L, "DepthExceed", false));
            // The name list's first row keeps the given ID 88 and a false DepthExceed, the one bit
            // not left at the plain true.
            Assert.Equal((88L, false), await dal.GetLearningPathNameList("u1", 3).ContinueWith(t => (t.Result[0].ID, t.Result[0].DepthExceed)));

            Answer("API.GetLearningPaths", One("Ref_LP_ID:bigint, LearningPathID, LearningPath_Name, NoOfSteps:int, IsMandatory:bit, ExpiryDate, Active_Flag:int", "NoOfSteps", 4));
            Assert.Equal(4, Assert.Single(await dal.GetLearningPaths("u1", new ClsLearningPathFilter { DomainID = 3, LPName = "On" })).NoOfSteps);
            // The name filter LPName is sent as @LPName.
            Assert.Equal("On", Sent("API.GetLearningPaths")["@LPName"]);

            Answer("API.GetLearningPathList", One("Ref_LP_ID:bigint, LearningPath_Name, LearningPathID, LearningPathType, NoOfSteps:int, ExpiryDate, Active_Flag:int", "LearningPathType", "Sequential"));
            Assert.Equal("Sequential", Assert.Single(await dal.GetLearningPathList("u1", new ClsLearningPathSearch { DomainID = 3, Name = "On", IsExpiry = true })).LearningPathType);
            // Name goes out as @LearningPath, and IsExpiry goes out as a bool.
            Assert.Equal(("On", true), (Sent("API.GetLearningPathList")["@LearningPath"], Sent("API.GetLearningPathList")["@IsExpiry"]));
        }

        [Fact]
        public async Task PathsAreSwitched()
        {
            // The manage answer holds a count and a response. AssignmentCount 7 and "INUSE" must
            // both reach the result.
            Answer("API.ManageLearningPath", One("LearningPath, AssignmentCount:bigint, Response", "AssignmentCount", 7L, "Response", "INUSE"));
            var managed = Assert.Single(await dal.ManageLearningPath("u1", new ClsManageLearningPath { Ref_Domain_ID = 3, LearningPathIDs = "88", Action = "D" }));
            Assert.Equal((7L, "INUSE"), (managed.AssignmentCount, managed.Response));
            Assert.Equal(("88", "D"), (Sent("API.ManageLearningPath")["@LearningPathIDs"], Sent("API.ManageLearningPath")["@Action"]));
        }

        [Fact]
        public async Task ExternalObjectsAreManaged()
        {
            Answer("API.ManageExternalLearningObject", One("Response", "Response", "DELETED"));
            // The comma-separated IDs are sent as one string, "4,5".
            Assert.Equal("DELETED", Assert.Single(await dal.ManageExternalLearningObject("u1", new ClsManageExternalObject { DomainID = 3, ExternalObjectIDs = "4,5", Action = "X" })).Response);
            Assert.Equal("4,5", Sent("API.ManageExternalLearningObject")["@ExternalObjectIDs"]);
        }

        [Fact]
        public async Task JourneyBuildingBlocksAreSaved()
        {
            // Only the ID and ViewInPopup are named. The result's Description is read from the
            // InfoDescription column, which holds its own name.
            Answer("API.AddModifyLearningInfo", One("Ref_Topic_ID:bigint, Ref_LearningInfo_ID:bigint, InfoName, InfoType, FileUrl, InfoDescription, InfoImage, VisibleTo, ViewInPopup:bit, ACTIVE_FLAG:bit, Response", "Ref_LearningInfo_ID", 11L, "ViewInPopup", true));
            var info = Assert.Single(await dal.AddModifyLearningInfo("u1", new ClsLearningInfo { DomainID = 3, InfoName = "Map", ViewInPopup = true }));
            Assert.Equal((11L, true, "InfoDescription"), (info.InfoID, info.ViewInPopup, info.Description));
            // ViewInPopup is sent as the string "True", while the attendance and toll gate flags
            // below go out as bools.
            Assert.Equal(("Map", "True"), (Sent("API.AddModifyLearningInfo")["@InfoName"], Sent("API.AddModifyLearningInfo")["@ViewInPopup"]));

            Answer("API.AddModifyLearningMilestone", One("Ref_Milestone_ID:bigint, Ref_Stage_ID:bigint, MilestoneName, MilestoneDescription, ActionBy, VisibleTo, IsRemark:bit, IsRemarkMandatory:bit, IsDateMandatory:bit, ACTIVE_FLAG:bit, Response", "Ref_Milestone_ID", 12L));
            Assert.Equal(12L, Assert.Single(await dal.AddModifyLearningMilestone("u1", new ClsLearningMilestone { StageID = 2 })).MilestoneID);
            // StageID 2 is sent as a long.
            Assert.Equal(2L, Sent("API.AddModifyLearningMilestone")["@StageID"]);

            Answer("API.AddModifyLearningScoreCard", One("Ref_ScoreCard_ID:bigint, Ref_Stage_ID:bigint, Ref_ScoringModel_ID:bigint, ScoreCardName, ScoreCardDescription, ActionBy, VisibleTo, ShowInPersent:bit, ScoreOutOff:int, PassingScore:int, IsRemark:bit, IsRemarkMandatory:bit, ACTIVE_FLAG:bit, Response", "PassingScore", 60));
            Assert.Equal(60, Assert.Single(await dal.AddModifyLearningScoreCard("u1", new ClsLearningScoreCard { ScoreOutOff = 100 })).PassingScore);
            // ScoreOutOff goes out as the int 100. The result's PassingScore of 60 comes from the
            // answer, not from the request.
            Assert.Equal(100, Sent("API.AddModifyLearningScoreCard")["@ScoreOutOff"]);

            Answer("API.AddModifyLearningAttendance", One("Ref_Attendance_ID:bigint, Ref_Stage_ID:bigint, Ref_Status_ID, Ref_Remark_ID, AttendanceName, AttendanceDescription, IsRemarkMandatory:bit, IsAttendanceMandatory:bit, ActionBy, VisibleTo, ACTIVE_FLAG:bit, Response, EnableQrCode:bit", "EnableQrCode", true));
            Assert.True(Assert.Single(await dal.AddModifyLearningAttendance("u1", new ClsLearningAttendance { EnableQrCode = true })).EnableQrCode);
            Assert.Equal(true, Sent("API.AddModifyLearningAttendance")["@EnableQrCode"]);

            Answer("API.AddModifyLearningFeedback", One("Ref_Feedback_ID:bigint, Ref_Stage_ID:bigint, Ref_Rating_ID, Ref_Remark_ID, FeedbackName, ActionBy, VisibleTo, IsRemarkMandatory:bit, IsRatingMandatory:bit, RemarkOpenText:bit, ACTIVE_FLAG:bit, Response", "FeedbackName", "Exit"));
            // RatingID is a comma-separated string passed through unchanged.
            Assert.Equal("Exit", Assert.Single(await dal.AddModifyLearningFeedback("u1", new ClsLearningFeedback { RatingID = "1,2" })).FeedbackName);
            Assert.Equal("1,2", Sent("API.AddModifyLearningFeedback")["@RatingID"]);

            Answer("API.AddModifyLearningRemark", One("Ref_Remark_ID:bigint, Ref_Rating_ID, RemarkName, RemarkType, RemarkDescription, ACTIVE_FLAG:bit, Response", "RemarkType", "TEXT"));
            Assert.Equal("TEXT", Assert.Single(await dal.AddModifyLearningRemark("u1", new ClsLearningRemark { RemarkName = "Late" })).RemarkType);
            Assert.Equal("Late", Sent("API.AddModifyLearningRemark")["@RemarkName"]);

            Answer("API.AddModifyLearningStatus", One("Ref_Status_ID:bigint, Ref_Remark_ID, StatusName, StatusDefinition, StatusDescription, IsRemarkMandatory:bit, ACTIVE_FLAG:bit, Response, IsDefault:bit", "IsDefault", true));
            Assert.True(Assert.Single(await dal.AddModifyLearningStatus("u1", new ClsLearningStatus { IsDefault = true })).IsDefault);

            Answer("API.AddModifyLearningStage", One("Ref_Stage_ID:bigint, StageName, StageDescription, Sequence:int, ACTIVE_FLAG:bit, Response", "Sequence", 2));
            Assert.Equal(2, Assert.Single(await dal.AddModifyLearningStage("u1", new ClsLearningStage { Sequence = 2 })).Sequence);
            // Sequence is sent as the string "2", although the request holds a number.
            Assert.Equal("2", Sent("API.AddModifyLearningStage")["@Sequence"]);

            Answer("API.AddModifyLearningScoringModel", One("Ref_ScoringModel_ID:bigint, ScoringModelName, ScoringModelDescription, ACTIVE_FLAG:bit, Response", "ScoringModelName", "Weighted"));
            Assert.Equal("Weighted", Assert.Single(await dal.AddModifyLearningScoringModel("u1", new ClsLearningScoringModel())).ScoringModelName);

            Answer("API.AddModifyLearningTollGate", One("Ref_TollGate_ID:bigint, TollGateName, TollGateDescription, MandatoryToPass:bit, ACTIVE_FLAG:bit, Response", "TollGateDescription", "Gate"));
            // The TollGateDescription column fills the result's Description.
            Assert.Equal("Gate", Assert.Single(await dal.AddModifyLearningTollGate("u1", new ClsLearningTollGate { MandatoryToPass = true })).Description);
            Assert.Equal(true, Sent("API.AddModifyLearningTollGate")["@MandatoryToPass"]);
        }

        /// <summary>
        /// Each object type must be routed to its own manage procedure. The answer's Name column
        /// fills ObjectIDs in the result.
        /// </summary>
        [Theory]
        [InlineData("Milestone", "API.ManageLearningMilestone")]
        [InlineData("LearningInfo", "API.ManageLearningInfo")]
        [InlineData("ScoreCard", "API.ManageLearningScoreCard")]
        [InlineData("Attendance", "API.ManageLearningAttendance")]
        [InlineData("Feedback", "API.ManageLearningFeedback")]
        [InlineData("Remark", "API.ManageLearningRemark")]
        [InlineData("Status", "API.ManageLearningStatus")]
        [InlineData("Stage", "API.ManageLearningStage")]
        [InlineData("ScoringModel", "API.ManageLearningScoringModel")]
        [InlineData("TollGate", "API.ManageLearningTollGate")]
        public async Task BuildingBlocksAreManagedThroughTheProcedureOfTheirType(string objectType, string procedure)
        {
            Answer(procedure, One("Name, Response", "Name", "Block", "Response", "DEACTIVATED"));
            var managed = Assert.Single(await dal.ManageLearningOnjects("u1", new ClsManageLearningObjects { DomainID = 3, ObjectType = objectType, ObjectIDs = "4", Action = "D" }));
            Assert.Equal(("Block", "DEACTIVATED"), (managed.ObjectIDs, managed.Response));
            // Exactly one call is recorded after the Answer, so no other manage procedure ran, and
            // that call carried the IDs and the action.
            Assert.Equal(("4", "D"), (Assert.Single(Db.Calls).Parameters["@ObjectIDs"], Sent(procedure)["@Action"]));
        }

        [Fact]
        public async Task PathReportsAreRead()
        {
            // One parameter object serves the first two reports. The path ID and the flag are sent
            // as strings.
            var report = new ClsReportParams { Ref_Domain_ID = 3, Ref_LP_ID = "88", SearchBy = "Name", Flag = "ALL" };
            Answer("API.GetLearningPathOrgReport", One("Ref_LP_ID:bigint, LearningPathName, LPType, NoOfSteps, Level, ExpiryDate, AssignedUser, NotStartedUser, InProgressUser, CompletedUser, AverageFeedback, FeedbackSubmittedUser, FeedbackNotSubmittedUser, AverageRating, RatingSubmittedUser, RatingNotSubmittedUser", "CompletedUser", "9"));
            Assert.Equal("9", Assert.Single(await dal.GetLearningPathOrgReport(report, "u1")).CompletedUser);
            Assert.Equal(("88", "ALL"), (Sent("API.GetLearningPathOrgReport")["@Ref_LP_ID"], Sent("API.GetLearningPathOrgReport")["@Flag"]));

            Answer("API.GetLearningPathSummaryReport", One("Ref_LP_ID:bigint, LPType, NoOfSteps, User_Code, UserName, LearningPathName, Level, Percentage, StepCompleted, CompletionDate, LastAccessDate, ExpiryDate, Is_LP_Active, LearningPathStatus", "Percentage", "50"));
            Assert.Equal("50", Assert.Single(await dal.GetLearningPathSummaryReport(report, "u1")).Percentage);
            Assert.Equal("Name", Sent("API.GetLearningPathSummaryReport")["@SearchBy"]);

            Answer("API.GetLPUserTypeWiseAssignmentReport", One("Ref_LP_ID:bigint, LearningPath_Name, Distributor:bigint, Employee:bigint, Investor:bigint, NA:bigint, Total:bigint", "Employee", 4L, "Total", 6L));
            // Only UserType is given by name. The other options keep their defaults, so @LPName
            // goes out as DBNull.
            var byType = Assert.Single(await dal.GetUserTypeWiseAssignmentReport(3, "u1", UserType: "EMP"));
            Assert.Equal((4L, 6L), (byType.Employee, byType.Total));
            Assert.Equal(("EMP", DBNull.Value), (Sent("API.GetLPUserTypeWiseAssignmentReport")["@UserType"], Sent("API.GetLPUserTypeWiseAssignmentReport")["@LPName"]));
        }

        [Fact]
        public async Task TrainersOfAnAssignmentAreRead()
        {
            Answer("API.GetLPTrainer", One("Ref_LP_ID:bigint, LearningPath_Name, Ref_Trainer_ID:bigint, TrainerUserCode, TrainerUserEmail, TrainerUserName", "Ref_Trainer_ID", 21L, "TrainerUserName", "Tom"));
            // Path 88 and user 77 are sent as @Ref_LP_ID and @Ref_User_ID.
            var trainer = Assert.Single(await dal.GetAssignmentTrainerDetails("u1", 3, 88, 77));
            Assert.Equal((21L, "Tom"), (trainer.Ref_Trainer_ID, trainer.TrainerUserName));
            Assert.Equal((88L, 77L), (Sent("API.GetLPTrainer")["@Ref_LP_ID"], Sent("API.GetLPTrainer")["@Ref_User_ID"]));
        }
    }
}
