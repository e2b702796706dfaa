/*
 * Tests the admin and learner library data access layers, two classes with the same name that the
 * aliases keep apart, against the stub database. Each test queues result sets per stored
 * procedure, calls one method, then checks mapped fields, renamed columns and the parameters
 * recorded for the call. The save test traces the document ID returned by the first procedure into
 * each version-log call. It also checks which message each outcome produces and that a zero ID
 * stops the save. Some parameter names end in a space, so lookups must use them exactly.
 */
using Galravia.API.Entity.Admin.LibraryManagement;
using Galravia.API.Entity.Admin.Master;
using Galravia.API.Entity.Library;
using SqlServerStub;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.Audience.AudienceTests;
using AdminLibrary = Galravia.API.DataAccessLayer.Admin.LibraryManagement.LibraryDataAccessLayer;
using LearnerLibrary = Galravia.API.DataAccessLayer.Library.LibraryDataAccessLayer;

namespace Galravia.API.Tests.Audience
{
    public class LibraryTests
    {
        private readonly AdminLibrary admin = Create<AdminLibrary>();
        private readonly LearnerLibrary learner = Create<LearnerLibrary>();

        /// <summary>
        /// Shared column layout for learner document rows; Document below supplies one row in this
        /// order.
        /// </summary>
        private const string DocumentColumns = "Ref_Document_ID:bigint, Topic_ID:bigint, Ref_DocumentVersionLog_ID:bigint, Doc_Type:nvarchar, DocumentID:nvarchar, Doc_Keywords:nvarchar, Name:nvarchar, Description:nvarchar, URL:nvarchar, IMG_DOCTYPE:nvarchar, Thumb_Image:nvarchar, Doc_Version:int, Rating:decimal, AvgRating:decimal, IsDownloaded:int, PPRTime:int, DownloadAllowedID:nvarchar, SaveAs:bit, IsDownloadable:bit, DownloadCount:int, DocumentSize:nvarchar, PageLocation:int, CreatedDate:nvarchar, LastVersionDate:nvarchar";
        /// <summary>
        /// Document 41 with average rating 3.5, 12 downloads and page 7; later assertions read
        /// these values back.
        /// </summary>
        private static readonly object[] Document = { 41L, 8L, 410L, "PDF", "D-41", "ppe", "Handbook", "Rules", "/d/41.pdf", "pdf.png", null, 2, 4m, 3.5m, 1, 30, "ALL", false, true, 12, "1 MB", 7, "2026-01-01", "2026-01-02" };
        /// <summary>
        /// Two rating options, one for document 41 and one for document 99, which has no document
        /// row. The tests expect only the first on document 41, so options are matched to documents
        /// by ID.
        /// </summary>
        private static StubResultSet Ratings() => Table("Ref_Document_ID:bigint, Ref_Rating_ID:bigint, RatingName:nvarchar, RatingShape:nvarchar, Ref_RatingOption_ID:bigint, RatingOption:nvarchar, RatingIconCode:nvarchar, RatingOptionValue:int, RatingOptionSequence:int",
            new object[] { 41L, 1L, "Stars", "star", 11L, "Good", "s4", 4, 1 }, new object[] { 99L, 1L, "Stars", "star", 12L, "Other", "s1", 1, 2 });
        /// <summary>
        /// Topic rows share this layout; the lower-case parentID column is read into ParentID.
        /// </summary>
        private const string TopicColumns = "Ref_Topic_ID:bigint, Topic_Name:nvarchar, Topic_image:nvarchar, Topic_Description:nvarchar, IsParent:int, IsDocumentsAvailable:int, parentID:bigint";
        private const string FormatColumns = "Ref_DocType_ID:bigint, Doc_Type:nvarchar, Extensions:nvarchar, MimeType:nvarchar, Response:nvarchar";

        [Fact]
        public async Task DocumentsAreListedDetailedSavedWithVersionsAndSwitched()
        {
            Answer("API.GetDocumentsList", Table("Ref_Topic_ID:bigint, Ref_Document_ID:bigint, Ref_DocumentVersionLog_ID:bigint, DocumentID:nvarchar, Document_Name:nvarchar, Topic_Name:nvarchar, DocumentCategory:nvarchar, Level_Name:nvarchar, Doc_Type:nvarchar, Language_Name:nvarchar, AuthorName:nvarchar, Document_Filepath:nvarchar, DocumentSize:nvarchar, No_Of_Versions:int, LastVersionDate:nvarchar, SaveAs:bit, IsDownloadable:bit, ACTIVE_FLAG:bit, AssignmentFlag:bit, UpdatedBy:nvarchar, UpdatedDate:nvarchar, UpdatedDateTime:nvarchar, CreatedBy:nvarchar, CreatedDate:nvarchar, CreatedDateTime:nvarchar, IsVisibleOnFrontEnd:bit, IsSearchable:bit",
                new object[] { 8L, 41L, 410L, "D-41", "Handbook", "Safety", "Policy", "L1", "PDF", "English", "Tom", "/d/41.pdf", "1 MB", 2, "2026-01-02", false, true, true, false, null, null, null, "admin", "2026-01-01", null, true, true }));
            // DocumentType and DocumentFormat carry ID lists and are sent under category and
            // doc-type parameter names.
            var listed = Assert.Single(await admin.GetDocumentList("admin", new ClsDocumentFilter { DomainID = 3, DocumentType = "cat1", DocumentFormat = "pdf" }));
            // The IsDownloadable column is read into Is_Downloadable.
            Assert.Equal(("Handbook", 2, true), (listed.Document_Name, listed.No_Of_Versions, listed.Is_Downloadable));
            Assert.Equal(("cat1", "pdf"), (Sent("API.GetDocumentsList")["@CategoryIDs"], Sent("API.GetDocumentsList")["@DocTypeIDs"]));

            // Details come as two sets, the document header and its version rows; the second fills
            // VersionLog.
            Answer("API.GetDocumentDetails",
                Table("Ref_Domain_ID:bigint, Ref_Document_ID:bigint, Ref_Topic_ID:bigint, Ref_DocCategory_ID:bigint, Ref_DocumentLevel_ID:bigint, Ref_Language_ID:bigint, Ref_Rating_ID:bigint, Ref_Author_ID:bigint, DocumentID:nvarchar, Doc_Keywords:nvarchar, Thumb_Image:nvarchar, IsUserBasedAssignment:bit, DownloadType:bit, RatingType:bit, Active_Flag:bit, IsVisibleOnFrontEnd:bit, IsSearchable:bit",
                    new object[] { 3L, 41L, 8L, 2L, 1L, 1L, 1L, 6L, "D-41", "ppe", null, false, true, true, true, true, true }),
                Table("Ref_Document_ID:bigint, Ref_DocumentVersionLog_ID:bigint, Ref_DocType_ID:bigint, Doc_Type:nvarchar, DocumentCategory:nvarchar, Document_Name:nvarchar, DocumentDescription:nvarchar, Document_Version_SeqNo:int, Document_Filepath:nvarchar, DocumentSize:nvarchar, PPRTime:int, SaveAs:bit, IsDownloadable:bit, DownloadAllowedID:nvarchar, Active_Flag:bit",
                    new object[] { 41L, 410L, 5L, "PDF", "Policy", "Handbook", "Rules", 2, "/d/41.pdf", "1 MB", 30, false, true, "ALL", true }));
            var detail = Assert.Single(await admin.GetDocumentDetails("admin", 3, 41));
            // Header fields and version fields are checked from their own sets, so neither can be
            // filled from the other.
            Assert.Equal((41L, "Handbook", 30), (detail.Ref_Document_ID, detail.VersionLog[0].Document_Name, detail.VersionLog[0].PPRTime));
            // The names are sent as written, with a trailing space.
            Assert.Equal(41L, Sent("API.GetDocumentDetails")["@Ref_Document_ID "]);

            // The document procedure answers the saved document's ID; the version-log procedure
            // answers a Result text.
            Answer("API.AddModifyDocument", Table("Ref_Document_ID:bigint", new object[] { 41L }));
            Also("API.AddModifyDocumentVersionLog", Table("Result:nvarchar", new object[] { "D-41" }));
            // A null Ref_Document_ID means an add. The two version entries lead to two version-log
            // calls, only the first setting PPRTime.
            var document = new ClsDocumentDetail { Ref_Document_ID = null, Ref_Domain_ID = 3, Ref_Topic_ID = 8, DocumentID = "D-41",
                VersionLog = new List<ClsDocumentVersionLog> { new ClsDocumentVersionLog { Document_Name = "Handbook", PPRTime = 30 }, new ClsDocumentVersionLog { Document_Name = "Handbook v2" } } };
            Assert.Equal("D-41 | Document Added Successfully", (await admin.AddModifyDocuments("admin", document)).message);
            // A null document ID is sent as 0.
            Assert.Equal(0L, Db.Calls[0].Parameters["@Ref_Document_ID"]);
            Assert.Equal(new object[] { "Handbook", "Handbook v2" }, Db.Calls.Skip(1).Select(c => c.Parameters["@Document_Name"]));
            // Each version call carries the returned ID 41 and the document's topic 8.
            Assert.All(Db.Calls.Skip(1), c => Assert.Equal((41L, 8L), (c.Parameters["@Ref_Document_ID"], c.Parameters["@Ref_Topic_ID"])));
            // PPRTime goes out as a short, so an int 30 would not compare equal.
            Assert.Equal((short)30, Db.Calls[1].Parameters["@PPRTime"]);
            // With ID 41, the same answers produce the update message instead.
            Assert.Equal("D-41 | Document Updated Successfully", (await admin.AddModifyDocuments("admin", Existing)).message);
            // Only the version-log answer changes here; DOCUMENTNAMEEXISTS turns the message into
            // the name-exists text.
            Also("API.AddModifyDocumentVersionLog", Table("Result:nvarchar", new object[] { "DOCUMENTNAMEEXISTS" }));
            Assert.StartsWith("Document Name Already Exists", (await admin.AddModifyDocuments("admin", document)).message);
            // A returned ID of 0 means the DocumentID is taken. The message starts with the
            // input's DocumentID, and no version call follows.
            Answer("API.AddModifyDocument", Table("Ref_Document_ID:bigint", new object[] { 0L }));
            Assert.Equal("D-41 | DocumentID Already Exists. Please Enter Another DocumentID", (await admin.AddModifyDocuments("admin", document)).message);
            Assert.Single(Db.Calls);

            Answer("API.ActiveDeActiveDocuments", Table("Result:nvarchar", new object[] { "DEACTIVATED" }));
            // The ID list is a comma-separated string sent unchanged, and the Result text becomes
            // the message.
            Assert.Equal("DEACTIVATED", (await admin.ActiveDeActiveDocuments("admin", new ClsActiveDeActiveDocuments { Ref_Document_IDs = "41,42", Ref_Domain_ID = 3, DocFlag = 0 })).message);
            Assert.Equal(("41,42", 0), (Sent("API.ActiveDeActiveDocuments")["@Ref_Document_IDs"], Sent("API.ActiveDeActiveDocuments")["@DocFlag"]));
        }

        /// <summary>
        /// A new instance on each read, so no test can change what a later read gets. ID 41 selects
        /// the update path, with one empty version entry.
        /// </summary>
        private static ClsDocumentDetail Existing => new ClsDocumentDetail { Ref_Document_ID = 41, DocumentID = "D-41", VersionLog = new List<ClsDocumentVersionLog> { new ClsDocumentVersionLog() } };

        [Fact]
        public async Task LibraryTopicsAreListedAndSwitchedAndFormatsListed()
        {
            // Topic columns map to lower-case properties: Ref_Topic_ID to topicID, Topic_Name to
            // name and Response to response.
            Answer("API.GetKMSTopic", Table("Ref_Topic_ID:bigint, ParentID:bigint, IsParent:int, Topic_Name:nvarchar, Topic_Image:nvarchar, Topic_Description:nvarchar, Response:nvarchar", new object[] { 8L, 0L, 1, "Safety", null, "All", "OK" }));
            var topic = Assert.Single(await admin.GetTopic("admin", new ClsTopicDetails { domainID = 3, name = "Safety" }));
            Assert.Equal((8L, "Safety", "OK"), (topic.topicID, topic.name, topic.response));
            Assert.Equal("Safety", Sent("API.GetKMSTopic")["@TopicName"]);

            Answer("API.ActiveDeactiveKMSTopic", Table("Response:nvarchar", new object[] { "ACTIVATED" }));
            // Switching returns a list of responses; topicIDs and action pass through as written.
            Assert.Equal("ACTIVATED", Assert.Single(await admin.ActiveDeactiveTopic("admin", new ClsActiveDeactiveTopic { domainID = 3, topicIDs = "8", action = "A" })).response);
            Assert.Equal(("8", "A"), (Sent("API.ActiveDeactiveKMSTopic")["@TopicIDs"], Sent("API.ActiveDeactiveKMSTopic")["@Action"]));

            Answer("API.GetDocumentFormat", Table(FormatColumns, new object[] { 5L, "PDF", ".pdf", "application/pdf", "OK" }));
            // The admin format query takes a filter object whose Doc_Type is sent as a parameter.
            Assert.Equal((".pdf", "OK"), (await admin.GetDocumentFormat("admin", new ClsDocumentFormat { domainID = 3, Doc_Type = "PDF" })).Select(f => (f.Extensions, f.response)).Single());
            Assert.Equal("PDF", Sent("API.GetDocumentFormat")["@Doc_Type"]);
        }

        [Fact]
        public async Task ALearnerSeesTheDomainsDocumentFormats()
        {
            Answer("API.GetDocumentFormat", Table(FormatColumns, new object[] { 5L, "PDF", ".pdf", "application/pdf", null }));
            // The learner format query takes only the domain, sent as a long.
            Assert.Equal("application/pdf", Assert.Single(await learner.GetDocumentFormat(3)).MimeType);
            Assert.Equal(3L, Sent("API.GetDocumentFormat")["@DomainID"]);
        }

        [Fact]
        public async Task ALearnerBrowsesDocumentsTopicsObjectsAndCategories()
        {
            // Three sets, topics then documents then rating options, fill one result holding a
            // topic list and a document list.
            Answer("API.GetUserDocumentsListWithTopic", Table(TopicColumns, new object[] { 8L, "Safety", null, null, 0, 1, 2L }), Table(DocumentColumns, Document), Ratings());
            var both = await learner.GetUserDocumentsList("u5", 3, 8, 0, "PDF", 0, 10);
            // parentID fills ParentID, Name fills name and AvgRating fills AVGRating.
            Assert.Equal((2L, "Handbook", 3.5m), (both.topicList[0].ParentID, both.documentList[0].name, both.documentList[0].AVGRating));
            Assert.Equal("Good", Assert.Single(both.documentList[0].RatingOption).RatingOption);
            // The third argument is sent as the topic and the last as the count.
            Assert.Equal((8L, 10), (Sent("API.GetUserDocumentsListWithTopic")["@TopicID"], Sent("API.GetUserDocumentsListWithTopic")["@count"]));

            Answer("API.GetUserLibraryTopicList", Table(TopicColumns, new object[] { 8L, "Safety", null, null, 0, 1, 2L }));
            // IsContentAvailable reads 1, the IsDocumentsAvailable value in the row; IsParent
            // there is 0.
            Assert.Equal(1, Assert.Single(await learner.GetUserLibraryTopicList("u5", 3, 0, "PDF", "saf")).IsContentAvailable);
            Assert.Equal("saf", Sent("API.GetUserLibraryTopicList")["@SearchText"]);

            // The same document and rating sets as above, without the topic set.
            Answer("API.GetUserLibraryObjectList", Table(DocumentColumns, Document), Ratings());
            var objects = Assert.Single(await learner.GetUserLibraryObjectList("u5", 3, 8, 0, "PDF", 0, 10));
            // Only the rating option for document 41 is kept on the object.
            Assert.Equal((7, 12, "s4"), (objects.PageLocation, objects.DownloadCount, objects.RatingOption.Single().RatingIconCode));

            Answer("API.GetDocumentListByDocumentCategory", Table("Ref_Document_ID:bigint, Document_name:nvarchar, DocumentID:nvarchar, DocumentDescription:nvarchar, Document_Filepath:nvarchar, Doc_Keywords:nvarchar, Doc_Type:nvarchar", new object[] { 41L, "Handbook", "D-41", "Rules", "/d/41.pdf", "ppe", "PDF" }));
            Assert.Equal("/d/41.pdf", Assert.Single(await learner.GetDocumentListByDocumentCategory(new ClsDocumentFilter { Ref_Domain_ID = 3, DocumentCategory = "Policy", Document_name = "Hand" })).Document_Filepath);
            // This parameter name also ends in a space.
            Assert.Equal("Policy", Sent("API.GetDocumentListByDocumentCategory")["@DocumentCategory "]);
        }

        [Fact]
        public async Task ADocumentDownloadOrViewIsRecordedWithItsPage()
        {
            Answer("API.SetUserDocumentDownload", Table("DownloadCount:int", new object[] { 13 }));
            // The DownloadCount column comes back as a string.
            Assert.Equal("13", await learner.SetUserDocumentDownload("u5", 3, 41, 7));
            Assert.Equal(("u5", 3L, 41L, 7), (Sent("API.SetUserDocumentDownload")["@UserCode"], Sent("API.SetUserDocumentDownload")["@Ref_Domain_ID"], Sent("API.SetUserDocumentDownload")["@Ref_Document_ID"], Sent("API.SetUserDocumentDownload")["@PageLocation"]));
            // With no result set, the method returns an empty string.
            Answer("API.SetUserDocumentDownload");
            Assert.Equal("", await learner.SetUserDocumentDownload("u5", 3, 41, 0));
        }
    }
}
