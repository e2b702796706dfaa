/*
 * Flat row of a candidate summary report covering identity and contact details, section scores and
 * results, panelist codes, classroom and field training dates with daily attendance, and the
 * post-training assessment outcome. Every property is a string, so scores, ages and dates arrive
 * already formatted, and any arithmetic or date comparison needs parsing first, with blank or
 * malformed values handled by the caller.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class SummaryReport
    {
        public string USERCODE { get; set; }
        public string CANDIDATENAME { get; set; }
        public string RECRUITMENTVENUE { get; set; }
        public string RECRUITMENTDATE { get; set; }
        /// <summary>
        /// The lettered score properties are not declared in letter order: C and D come here, while
        /// A and B follow ITSCORE, so locate fields by name rather than position.
        /// </summary>
        public string SCORECNumericalAptitude { get; set; }
        public string SCOREDGeneralandSocialAwareness { get; set; }
        /// <summary>
        /// TOTALSCORE is a separate stored value, not computed from the section scores here, so
        /// nothing keeps it equal to their sum.
        /// </summary>
        public string TOTALSCORE { get; set; }
        public string RESULTPASSFAIL { get; set; }
        public string ITSCORE { get; set; }
        public string SCOREAReasoning { get; set; }
        public string SCOREBEnglishComprehension { get; set; }
        public string SECONDARYPANELISTUSERCODE { get; set; }
        /// <summary>
        /// CTD1Date to CTD5Date are five fixed properties rather than a list, so a sixth day would
        /// need a new member.
        /// </summary>
        public string CTD1Date { get; set; }
        public string CTD2Date { get; set; }
        public string CTD3Date { get; set; }
        public string CTD4Date { get; set; }
        public string CTD5Date { get; set; }
        public string ADDRESS { get; set; }
        public string AGEINYEARS { get; set; }
        public string ATTENDANCEDAY1PRESENTABSENT { get; set; }
        public string ATTENDANCEDAY2PRESENTABSENT { get; set; }
        public string ATTENDANCEDAY3PRESENTABSENT { get; set; }
        public string ATTENDANCEDAY4PRESENTABSENT { get; set; }
        public string ATTENDANCEDAY5PRESENTABSENT { get; set; }
        public string BRANCHNAMEFORFIELDTRAINING { get; set; }
        public string CLASSROOMTRAININGBATCHID { get; set; }
        public string CONTACTNUMBER { get; set; }
        public string CORRESPONDENCEADDRESS { get; set; }
        public string DATEOFBIRTH { get; set; }
        public string EDUCATIONALQUALIFICATION { get; set; }
        public string FATHERSNAME { get; set; }
        public string FIELDTRAININGBATCHID { get; set; }
        /// <summary>
        /// Each FTD day has its attendance and date properties side by side, again fixed at five
        /// days.
        /// </summary>
        public string FTD1ATTENDANCEPA { get; set; }
        public string FTD1Date { get; set; }
        public string FTD2ATTENDANCEPA { get; set; }
        public string FTD2Date { get; set; }
        public string FTD3ATTENDANCEPA { get; set; }
        public string FTD3Date { get; set; }
        public string FTD4ATTENDANCEPA { get; set; }
        public string FTD4Date { get; set; }
        public string FTD5ATTENDANCEPA { get; set; }
        public string FTD5Date { get; set; }
        public string INTERVIEWFORPOST { get; set; }
        public string ITRESULTPassFail { get; set; }
        public string PANELISTUSERCODE { get; set; }
        public string POSTAPPLIEDFOR { get; set; }
        public string POSTTRAININGASSESSMENTDATE { get; set; }
        public string REFERREREMPLOYEENAME { get; set; }
        public string REFERREREMPLOYEESID { get; set; }
        public string SCOREOFPOSTTRAININGASSESSMENT { get; set; }
        public string STATUS { get; set; }
        public string STATUSOFPOSTTRAININGASSESSMENT { get; set; }
        public string TRAININGVENUE { get; set; }
        public string USERPHOTO { get; set; }
    }
}
