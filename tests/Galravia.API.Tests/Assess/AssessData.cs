using SqlServerStub;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.Assess
{
    /// <summary>
    /// Answers for the SQL Server stand-in built from column lists ("Name:type, ...", no type for
    /// nvarchar): each column
    /// holds a plain value of its type (text columns their own name, numbers 1, bits true) unless a
    /// value is given by name.
    /// </summary>
    internal static class AssessData
    {
        // The question player's result sets, read by the learner's and the admin's question loaders.
        public const string PlayerAssessment = "Ref_Assestment_ID:bigint, Assessment_Name, IsCertificate:bit, Assessment_Description";
        public const string PlayerConfig = "duration:int, pageSize:int, passingScore, totalScore:int, allowBack:bit, allowReview:bit, autoMove:bit, requiredAll:bit, shuffleQuestions:bit, shuffleOptions:bit, showClock:bit, showPager:bit, assessmentActive:bit, template, IsShowReport:bit, DisplayShowReport, scoreDisplayType, scoreCalculationType, assessmentPassFeedBack, assessmentFailFeedBack, assessmenttype, DisplayResultType, ResultDateAndTime, assessmentQuestiontime:bigint, TimeBaseAssessment, IsResume:bit, LinearMode:bit, SkipQuestions:bit, CategoryGrouping:bit, ShowCategory:bit, ShowComplexity:bit, ShowCategoryCutOff:bit, CameraEnable:bit, CaptureContinuous:bit, CaptureType, CaptureTiming:int, ImageCaptureInterval:int, VideoCaptureInterval:int, ResolutionValue:int, IsMailSend:bit, Instruction";
        public const string PlayerAttempts = "Ref_UserAssAttLog_ID:bigint, Assesment_Mark, Assesment_Lock:bit, AssesmentAttempt:int, Assesment_Status";
        public const string PlayerQuestions = "Ref_QuestionBank_ID:bigint, Ref_AssQuestionType_ID:bigint, Ref_AssCategory_ID:bigint, Ref_Complexity_ID:bigint, Question_Title, Question_Image, Question_Description, Question_Instruction, WPM:int, Accuracy:int, Noof_Options:int, NoofRight_Options:int, Randomize_Options:bit, Question_Marks:int, columnType, Question_minLength:int, Question_maxLength:int, Question_time:int, IsAllowDownload:bit, AttachmentName, Correctly_Answered_Feedback, Incorrectly_Answered_Feedback";
        public const string PlayerAttachments = "Ref_QuestionBank_ID:bigint, Attachment, Attachment_Title";
        public const string PlayerOptions = "Ref_AssQOption_ID:bigint, Ref_QuestionBank_ID:bigint, Question_Option, isLeft:bit, imgUrl, isAnswer:bit, IsAllowDownload:bit, AttachmentName, OptionsFeedback";
        public const string PlayerCategories = "ID:bigint, Name, sequence:int, CutOff:int, CategoryOrComplexity";

        /// <summary>One row; values are name/value pairs replacing the plain values.</summary>
        public static StubResultSet One(string columns, params object[] values) => Many(columns, values);

        /// <summary>One row per array of name/value pairs; no arrays gives an empty result set.</summary>
        public static StubResultSet Many(string columns, params object[][] rows)
        {
            var cols = columns.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries).Select(c => (c + ":nvarchar").Split(':')).ToList();
            return Table(string.Join(", ", cols.Select(c => c[0] + ":" + c[1])), rows.Select(pairs =>
            {
                var given = Enumerable.Range(0, pairs.Length / 2).ToDictionary(i => (string)pairs[2 * i], i => pairs[2 * i + 1], StringComparer.OrdinalIgnoreCase);
                return cols.Select(c => given.TryGetValue(c[0], out var v) ? v : Plain(c[0], c[1])).ToArray();
            }).ToArray());
        }

        private static object Plain(string name, string type) => type switch
        {
            "bigint" => 1L,
            "int" => 1,
            "smallint" => (short)1,
            "bit" => true,
            "decimal" => 1m,
            "float" => 1d,
            "uniqueidentifier" => Guid.Empty,
            "datetime" => new DateTime(2025, 1, 2),
            _ => name,
        };


        /// <summary>Sets answers without forgetting the calls so far (Answer forgets them).</summary>
        public static void Set(string procedure, params StubResultSet[] resultSets) => Db.SetAnswer(procedure, new StubAnswer { ResultSets = resultSets.ToList() });

        /// <summary>Every call of the procedure, in order.</summary>
        public static List<Dictionary<string, object>> AllSent(string procedure) => Db.Calls.Where(c => c.Procedure == procedure).Select(c => c.Parameters).ToList();
    }
}
