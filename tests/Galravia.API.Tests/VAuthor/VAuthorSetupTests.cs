/*
 * Drives the authoring-tool data-access layer through the calls that set up course building
 * blocks: templates, layouts and their groups, comments, engine JS and JSON files, field-property
 * mappings, languages, audio and common settings, lookups, attachments, bulk questions, package
 * zips, sequencing and one HTTP route. As in the course tests, each step queues Rows-format result
 * sets with Answer, calls the DAL, then checks the mapped result and the parameters reported by
 * Sent. Writes answered with no result set report -1. Methods that are async void are awaited
 * through Until.
 */
using System.Text;
using Galravia.API.DataAccessLayer.Admin.VAuthor;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Attribute;
using Galravia.API.Entity.Admin.VAuthor;
using Newtonsoft.Json.Linq;
using static Galravia.API.Tests.TestConfig;
using static Galravia.API.Tests.VAuthor.Rows;

namespace Galravia.API.Tests.VAuthor
{
    /// <summary>
    /// What courses are built from: templates, layouts, engine files, languages, settings and lookups.
    /// </summary>
    public class VAuthorSetupTests
    {
        /// <summary>
        /// A new DAL per test, because xUnit creates a new class instance for each test.
        /// </summary>
        private readonly VAuthorDataAccessLayer dal = Create<VAuthorDataAccessLayer>();

        /// <summary>
        /// Builds the request shared by every manage and assign call: codes "c1,c2", domain 3 and
        /// user "u1", with only the action key varying.
        /// </summary>
        private static ManageActionRequest Action(string key) => new ManageActionRequest { selectedCodes = "c1,c2", actionKey = key, Ref_Domain_ID = 3, UserCode = "u1" };

        [Fact]
        public async Task TemplatesAreListedByTypeSavedManagedAndAssignedToDomains()
        {
            // Both image rows are vertical. Only the G(5) row, with path "v.png", matches the
            // listed template. The G(6) row has no template to join.
            Answer("CA.USP_GetCourseTemplates", One(VAuthorCourseTests.TemplateColumns, ("CourseTemplateCode", G(5))),
                Many(VAuthorCourseTests.ImageColumns, Fill(VAuthorCourseTests.ImageColumns, ("CourseTemplateCode", G(5)), ("ImageType", "VerticalImage"), ("TemplateImagePath", "v.png")),
                    Fill(VAuthorCourseTests.ImageColumns, ("CourseTemplateCode", G(6)), ("ImageType", "VerticalImage"))));
            var template = Assert.Single(await dal.GetCourseTemplates(new RequestInfo { Ref_Domain_ID = 3 }));
            // CourseTemplateId is the bigint default 1L. Exactly one vertical image survives the
            // join.
            Assert.Equal(("TemplateName", 1L, "v.png"), (template.TemplateName, template.CourseTemplateId, Assert.Single(template.TemplateVerticalImagePath).TemplateImagePath));
            // GetCourseTemplates sends @TemplateType "Template" even though the request names no
            // type.
            Assert.Equal("Template", Sent("CA.USP_GetCourseTemplates")["@TemplateType"]);

            Answer("CA.ManageCourseTemplates");
            // DisplaySequence 4 and TemplateType "GUI" come from the entity, and "I" comes from
            // the second argument.
            Assert.Equal(-1, await dal.SaveCourseTemplate(new CourseTemplateRequest { Ref_Domain_ID = 3, UserCode = "u1", objCourseTemplate = new CourseTemplate { TemplateName = "Classic", DisplaySequence = 4, TemplateType = "GUI" } }, "I"));
            Assert.Equal(("Classic", 4, "GUI", "I"), (Sent("CA.ManageCourseTemplates")["@TemplateName"], Sent("CA.ManageCourseTemplates")["@DisplaySequence"], Sent("CA.ManageCourseTemplates")["@TemplateType"], Sent("CA.ManageCourseTemplates")["@dbOperation"]));

            Answer("CA.ManageCourseTemplates");
            Assert.Equal(-1, await dal.ManageCourseTemplate(Action("ACTIVATE")));
            Assert.Equal("A", Sent("CA.ManageCourseTemplates")["@dbOperation"]);

            // IsChecked is not given, so the bit default true comes back.
            Answer("CA.ManageCourseTemplateMapping", One("CourseTemplateCode:uniqueidentifier, TemplateName, IsChecked:bit"));
            Assert.True(Assert.Single(await dal.GetAssignedDoaminTemplates(new RequestInfo { Ref_Domain_ID = 3 })).IsChecked);
            Assert.Equal("S", Sent("CA.ManageCourseTemplateMapping")["@dbOperation"]);

            Answer("CA.ManageCourseTemplateMapping");
            // Assigning templates to a domain uses the same "A" operation as the manage calls.
            Assert.Equal(-1, await dal.AssignDomainCourseTemplate(Action("ASSIGN")));
            Assert.Equal(("c1,c2", "u1", "A"), (Sent("CA.ManageCourseTemplateMapping")["@selectedCodes"], Sent("CA.ManageCourseTemplateMapping")["@UserCode"], Sent("CA.ManageCourseTemplateMapping")["@dbOperation"]));
        }

        [Fact]
        public async Task LayoutsAndLayoutGroupsAreListedSavedManagedAssignedAndCopied()
        {
            Answer("CA.USP_GetCourseLayoutGroups", One("LayoutGroupCode:uniqueidentifier, LayoutGroupName, IsActive:bit"));
            // The group name is the column default, which shows the column is mapped.
            Assert.Equal("LayoutGroupName", Assert.Single(await dal.GetLayoutGroups(new RequestInfo { Ref_Domain_ID = 3 })).LayoutGroupName);

            Answer("CA.USP_GetCourseLayouts", One("LayoutCode:uniqueidentifier, LayoutName, FormCode:uniqueidentifier, FormVersionCode:uniqueidentifier, LayoutGroupCode:uniqueidentifier, CourseTypeCodes, LayoutImage, PortraitLayoutImage, IsActive:bit, LayoutIdentifier"));
            // CourseTypeCodes on the entity is sent under the singular name @CourseTypeCode.
            Assert.Equal("PortraitLayoutImage", Assert.Single(await dal.GetCourseLayouts(new CourseLayoutRequest { Ref_Domain_ID = 3, objCourseLayout = new CourseLayout { CourseTypeCodes = "t1,t2", CourseTemplateCode = G(5) } })).PortraitLayoutImage);
            Assert.Equal(("t1,t2", G(5)), (Sent("CA.USP_GetCourseLayouts")["@CourseTypeCode"], Sent("CA.USP_GetCourseLayouts")["@CourseTemplateCode"]));

            Answer("CA.ManageCourseLayoutGroup");
            // Sequence 7 on the group entity is sent as the long 7L.
            Assert.Equal(-1, await dal.SaveCourseLayoutGroup(new CourseLayoutGroupRequest { Ref_Domain_ID = 3, UserCode = "u1", objCourseLayoutGroup = new CourseLayoutGroup { LayoutGroupName = "Quiz", Sequence = 7 } }, "I"));
            Assert.Equal(("Quiz", 7L, "I"), (Sent("CA.ManageCourseLayoutGroup")["@LayoutGroupName"], Sent("CA.ManageCourseLayoutGroup")["@Sequence"], Sent("CA.ManageCourseLayoutGroup")["@dbOperation"]));

            Answer("CA.ManageCourseLayoutGroup", One("LayoutGroupCode:uniqueidentifier, LayoutGroupName, Sequence:bigint, IsActive:bit", ("Sequence", 7L)));
            // A read on the same procedure as the save, told apart by dbOperation "S".
            Assert.Equal(7L, Assert.Single(await dal.GetCourseLayoutGroupList(new RequestInfo { Ref_Domain_ID = 3 })).Sequence);
            Assert.Equal("S", Sent("CA.ManageCourseLayoutGroup")["@dbOperation"]);

            Answer("CA.ManageCourseLayoutGroup");
            Assert.Equal(-1, await dal.ManageCourseLayoutGroup(Action("ACTIVATE")));
            Assert.Equal("A", Sent("CA.ManageCourseLayoutGroup")["@dbOperation"]);

            Answer("CA.ManageCourseLayouts");
            // An update passes "U" and identifies the layout by LayoutCode G(40).
            Assert.Equal(-1, await dal.SaveCourseLayout(new CourseLayoutRequest { Ref_Domain_ID = 3, UserCode = "u1", objCourseLayout = new CourseLayout { LayoutName = "Two columns", CourseTypeCodes = "t1", LayoutCode = G(40) } }, "U"));
            Assert.Equal(("Two columns", G(40), "U"), (Sent("CA.ManageCourseLayouts")["@LayoutName"], Sent("CA.ManageCourseLayouts")["@LayoutCode"], Sent("CA.ManageCourseLayouts")["@dbOperation"]));

            const string layout = "LayoutCode:uniqueidentifier, LayoutName, FormCode:uniqueidentifier, FormVersionCode:uniqueidentifier, LayoutGroupCode:uniqueidentifier, CourseTypeCodes, LayoutImage, IsActive:bit, FormName, FormVersionName, LayoutGroupName, CourseTypeName, LayoutIdentifier, WorkflowGroupCode:uniqueidentifier, WorkflowGroupName";
            // WorkflowGroupCode is null in the only row, and every other text column holds its own
            // name.
            Answer("CA.ManageCourseLayouts", Many(layout, Fill(layout, ("WorkflowGroupCode", null))));
            var listed = Assert.Single(await dal.GetCourseLayoutList(new RequestInfo { Ref_Domain_ID = 3 }));
            // The null database value maps to null, not to an empty code.
            Assert.Equal(("FormName", null), (listed.FormName, listed.WorkflowGroupCode));
            Assert.Equal("S", Sent("CA.ManageCourseLayouts")["@dbOperation"]);

            Answer("CA.ManageCourseLayouts");
            Assert.Equal(-1, await dal.ManageCourseLayout(Action("ACTIVATE")));
            Assert.Equal("A", Sent("CA.ManageCourseLayouts")["@dbOperation"]);

            // IsChecked is given as false, so this asserts a real mapping and not the true
            // default.
            Answer("CA.ManageCourseLayoutMapping", One("LayoutCode:uniqueidentifier, LayoutName, IsChecked:bit", ("IsChecked", false)));
            Assert.False(Assert.Single(await dal.GetAssignedDoaminLayouts(new RequestInfo { Ref_Domain_ID = 3 })).IsChecked);

            Answer("CA.ManageCourseLayoutMapping");
            Assert.Equal(-1, await dal.AssignDomainCourseLayout(Action("ASSIGN")));
            Assert.Equal(("ASSIGN", "A"), (Sent("CA.ManageCourseLayoutMapping")["@actionKey"], Sent("CA.ManageCourseLayoutMapping")["@dbOperation"]));

            Answer("CA.USP_CopyDomainCourseLayouts");
            // The source and target domains are passed as ints and reach the procedure as longs
            // under From and To names.
            Assert.Equal(-1, await dal.CopyDomainCourseLayouts(3, 4, "u1"));
            Assert.Equal((3L, 4L), (Sent("CA.USP_CopyDomainCourseLayouts")["@From_Ref_Domain_Id"], Sent("CA.USP_CopyDomainCourseLayouts")["@To_Ref_Domain_Id"]));
        }

        [Fact]
        public async Task OnlyTheDeleteKeyMakesAManageCallDelete()
        {
            // Pairs each manage procedure with its DAL method, so one loop covers all six.
            var manage = new (string Procedure, Func<ManageActionRequest, Task<int>> Call)[]
            {
                ("CA.ManageCourses", dal.ManageCourses), ("CA.ManageCourseSections", dal.ManageCourseSections), ("CA.ManageCoursePages", dal.ManageCoursePages),
                ("CA.ManageCourseTemplates", dal.ManageCourseTemplate), ("CA.ManageCourseLayoutGroup", dal.ManageCourseLayoutGroup), ("CA.ManageCourseLayouts", dal.ManageCourseLayout),
            };
            foreach (var (procedure, call) in manage)
            {
                // Answered afresh before each call so that every method gets a write with no
                // result set.
                Answer(procedure);
                await call(Action("DELETE"));
                // In each of the six methods, DELETE goes out with dbOperation "D". Earlier steps
                // show ACTIVATE, ASSIGN and PUBLISH going out as "A".
                Assert.Equal(("DELETE", "D"), (Sent(procedure)["@actionKey"], Sent(procedure)["@dbOperation"]));
            }
        }

        [Fact]
        public async Task CommentsAreAddedApprovedDeletedAndListedWithTheirReplies()
        {
            // One comment object serves the add, approve and delete steps, and only the method
            // called changes what is sent.
            var comment = new CourseCommentRequestInfo { CourseCode = G(1), CommentDescription = "Typo on page 2", DeviceTypeId = 2, CommentCode = G(50), CommentStatus = true, UserCode = "u1", Ref_Domain_ID = 3 };
            Answer("CA.USP_ManageCourseComments", One("Response", ("Response", "COMMENTADDED")));
            Assert.Equal("COMMENTADDED", await dal.ManageCourseComments(comment, "I"));
            // DeviceTypeId 2 goes out as a short, so the expected value is cast to (short)2.
            Assert.Equal(("Typo on page 2", (short)2, "I"), (Sent("CA.USP_ManageCourseComments")["@CommentDescription"], Sent("CA.USP_ManageCourseComments")["@DeviceTypeId"], Sent("CA.USP_ManageCourseComments")["@dbOperation"]));

            Answer("CA.USP_ManageCourseComments", One("Response", ("Response", "APPROVED")));
            Assert.Equal("APPROVED", await dal.ApproveCourseComments(comment));
            // Approving sends the CommentStatus flag with actionKey "CommentStatus" and operation
            // "A".
            Assert.Equal((true, "CommentStatus", "A"), (Sent("CA.USP_ManageCourseComments")["@CommentStatus"], Sent("CA.USP_ManageCourseComments")["@actionKey"], Sent("CA.USP_ManageCourseComments")["@dbOperation"]));

            Answer("CA.USP_ManageCourseComments", One("Response", ("Response", "DEACTIVATED")));
            Assert.Equal("DEACTIVATED", await dal.DeleteCourseComments(comment));
            // Deleting sends the comment code with actionKey "Deactivate" and returns the Response
            // text.
            Assert.Equal((G(50), "Deactivate"), (Sent("CA.USP_ManageCourseComments")["@CommentCode"], Sent("CA.USP_ManageCourseComments")["@actionKey"]));

            Answer("CA.USP_ManageCourseCommentReplies", One("Response", ("Response", "REPLIED")));
            Assert.Equal("REPLIED", await dal.ManageCourseCommentReplies(new CourseCommentRepliesRequestInfo { CommentCode = G(50), ReplyDescription = "Fixed", UserCode = "u2", Ref_Domain_ID = 3 }));
            // Replies are always inserted, with dbOperation "I".
            Assert.Equal(("Fixed", "I"), (Sent("CA.USP_ManageCourseCommentReplies")["@ReplyDescription"], Sent("CA.USP_ManageCourseCommentReplies")["@dbOperation"]));

            const string comments = "CommentCode:uniqueidentifier, CommentDescription, CommentStatus:bit, CommentReference, DeviceTypeId:int, CommentedOn:datetime, CommentBy, AttachmentPath, LanguageCode, UserProfile";
            const string replies = "CommentCode:uniqueidentifier, ReplyCode:uniqueidentifier, ReplyDescription, ReplyBy, RepliedOn:datetime, UserProfile";
            // Comments G(50) and G(51) are returned together with two replies that both belong to
            // G(50).
            Answer("CA.USP_ManageCourseComments", Many(comments, Fill(comments, ("CommentCode", G(50))), Fill(comments, ("CommentCode", G(51)))),
                Many(replies, Fill(replies, ("CommentCode", G(50)), ("ReplyDescription", "Fixed")), Fill(replies, ("CommentCode", G(50)))));
            // The device type is passed as null and the comment reference as "page-2".
            var listed = await dal.GetCourseCommentReplies(G(1), 3, null, "page-2");
            // Both replies attach to the first comment in row order, and CommentedOn is the
            // datetime default Day.
            Assert.Equal((2, "Fixed", Day), (listed[0].objCourseReplyInfo.Count, listed[0].objCourseReplyInfo[0].ReplyDescription, listed[0].CommentedOn));
            // G(51) has no replies and gets an empty list, not null.
            Assert.Empty(listed[1].objCourseReplyInfo);
            // The null device type reaches the procedure as DBNull.Value.
            Assert.Equal((DBNull.Value, "page-2", "S"), (Sent("CA.USP_ManageCourseComments")["@DeviceTypeId"], Sent("CA.USP_ManageCourseComments")["@CommentReference"], Sent("CA.USP_ManageCourseComments")["@dbOperation"]));
        }

        [Fact]
        public async Task EngineFilesObjectsAndJsonPropertiesAreListedSavedAndManaged()
        {
            const string jsonObject = "JsFileCode:uniqueidentifier, JsonFileCode:uniqueidentifier, JsonFileParentCode:uniqueidentifier, JsonFileName, VariableName, IsVariableObject:bit, IsActive:bit";
            Answer("CA.ManageCourseEngineJSONObjects", One(jsonObject, ("VariableName", "quizData")));
            // The read filters by both the JS file code G(60) and the JSON file code G(61).
            Assert.Equal("quizData", Assert.Single(await dal.GetCourseEngineJSONObjects(new CourseEngineJSONObjectRequest { objCourseEngineJSONObject = new CourseEngineJSONObject { jsFileCode = G(60), JsonFileCode = G(61) } })).VariableName);
            Assert.Equal((G(60), G(61), "S"), (Sent("CA.ManageCourseEngineJSONObjects")["@JsFileCode"], Sent("CA.ManageCourseEngineJSONObjects")["@JsonFileCode"], Sent("CA.ManageCourseEngineJSONObjects")["@dbOperation"]));

            Answer("CA.ManageCourseEngineJSONObjects");
            Assert.Equal(-1, await dal.SaveCourseEngineJSONObject(new CourseEngineJSONObjectRequest { UserCode = "u1", objCourseEngineJSONObject = new CourseEngineJSONObject { JsonFileName = "quiz", IsVariableObject = true } }, "I"));
            Assert.Equal(("quiz", true, "I"), (Sent("CA.ManageCourseEngineJSONObjects")["@JsonFileName"], Sent("CA.ManageCourseEngineJSONObjects")["@IsVariableObject"], Sent("CA.ManageCourseEngineJSONObjects")["@dbOperation"]));

            Answer("CA.ManageCourseEngineJSONObjects");
            // DEACTIVATE is sent with dbOperation "A", like the other non-delete actions.
            Assert.Equal(-1, await dal.ManageCourseEngineJSONObject(Action("DEACTIVATE")));
            Assert.Equal("A", Sent("CA.ManageCourseEngineJSONObjects")["@dbOperation"]);

            // These column names start with a lower-case js, to match the JS file entity's
            // properties.
            const string file = "jsFileCode:uniqueidentifier, jsFileName, jsFilePath, IsDynamic:bit, IsActive:bit";
            const string linked = "jsFileCode:uniqueidentifier, JsonFileCode:uniqueidentifier, JsonFileName, VariableName, IsVariableObject:bit, IsActive:bit";
            // Files G(60) and G(62). Two linked JSON objects belong to G(60), and one points at
            // G(99), which has no file.
            Answer("CA.ManageCourseEngineJSFiles", Many(file, Fill(file, ("jsFileCode", G(60))), Fill(file, ("jsFileCode", G(62)))),
                Many(linked, Fill(linked, ("jsFileCode", G(60))), Fill(linked, ("jsFileCode", G(60))), Fill(linked, ("jsFileCode", G(99)))));
            var files = await dal.GetCourseEngineJSFiles(new CourseEngineJSFileRequest { objCourseEngineJSFile = new CourseEngineJSFile { jsFileCode = G(60) } });
            // Per-file object counts in row order: two for G(60), none for G(62). The G(99) row is
            // dropped.
            Assert.Equal(new[] { 2, 0 }, files.Select(f => f.objJSONObjectList.Count));
            Assert.Equal("S", Sent("CA.ManageCourseEngineJSFiles")["@dbOperation"]);

            Answer("CA.ManageCourseEngineJSFiles");
            Assert.Equal(-1, await dal.SaveCourseEngineJSFile(new CourseEngineJSFileRequest { UserCode = "u1", objCourseEngineJSFile = new CourseEngineJSFile { jsFileName = "quiz.js", jsFilePath = "/js/quiz.js" } }, "I"));
            // jsFilePath on the entity is sent as @JsFilePath.
            Assert.Equal(("/js/quiz.js", "I"), (Sent("CA.ManageCourseEngineJSFiles")["@JsFilePath"], Sent("CA.ManageCourseEngineJSFiles")["@dbOperation"]));

            Answer("CA.ManageCourseEngineJSFiles");
            Assert.Equal(-1, await dal.ManageCourseEngineJSFile(Action("DEACTIVATE")));
            Assert.Equal(("c1,c2", "A"), (Sent("CA.ManageCourseEngineJSFiles")["@selectedCodes"], Sent("CA.ManageCourseEngineJSFiles")["@dbOperation"]));

            Answer("CA.USP_GetCourseEngineJSFiles", One("JsonFileCode:uniqueidentifier, jsonFileName", ("jsonFileName", "quiz")));
            // The lower-case jsonFileName column still fills JsonFileName.
            Assert.Equal("quiz", Assert.Single(await dal.GetJsonFileList(3)).JsonFileName);
            Assert.Equal(3L, Sent("CA.USP_GetCourseEngineJSFiles")["@Ref_Domain_ID"]);

            Answer("CA.USP_GetJsonPropertyList", One("JsonPropertyCode:uniqueidentifier, PropertyName", ("PropertyName", "title")));
            // The PropertyName column fills JsonPropertyName, and the second argument is sent as
            // @JsonFileCode.
            Assert.Equal("title", Assert.Single(await dal.GetJsonFileProperty(3, G(61))).JsonPropertyName);
            Assert.Equal(G(61), Sent("CA.USP_GetJsonPropertyList")["@JsonFileCode"]);

            Answer("CA.USP_ManageJsonFileProperty", One("JsonFileCode:uniqueidentifier, JsonFileName, JsonPropertyCode:uniqueidentifier, PropertyName, PropertyDescription, DisplaySequence:int, DataTypeId:int, DataType, IsActive:bit", ("DisplaySequence", 4), ("DataType", "text")));
            var property = Assert.Single(await dal.GetJsonFileProperties(G(61)));
            // PropertyName again maps to JsonPropertyName, here read from the column default.
            Assert.Equal((4, "text", "PropertyName"), (property.DisplaySequence, property.DataType, property.JsonPropertyName));
            Assert.Equal("S", Sent("CA.USP_ManageJsonFileProperty")["@dbOperation"]);

            Answer("CA.USP_ManageJsonFileProperty");
            Assert.Equal(-1, await dal.SaveJsonFileProperty(new JsonPropertyRequest { UserCode = "u1", objClsJsonProperty = new ClsJsonProperty { JsonFileCode = G(61), JsonPropertyName = "title", DisplaySequence = 4, DataTypeId = 2 } }, "I"));
            // DisplaySequence 4 and DataTypeId 2 are ints on the entity but reach the procedure as
            // the strings "4" and "2".
            Assert.Equal(("title", "4", "2", "I"), (Sent("CA.USP_ManageJsonFileProperty")["@JsonPropertyName"], Sent("CA.USP_ManageJsonFileProperty")["@DisplaySequence"], Sent("CA.USP_ManageJsonFileProperty")["@DataTypeId"], Sent("CA.USP_ManageJsonFileProperty")["@dbOperation"]));

            Answer("CA.USP_ManageJsonFileProperty", One("Status:int, Message", ("Message", "DEACTIVATED")));
            var managed = await dal.ManageJsonFileProperty(Action("DEACTIVATE"));
            // Status is the int default 1 and Message is the given text, both read from the first
            // row.
            Assert.Equal((1, "DEACTIVATED"), (managed.Status, managed.Message));
            Assert.Equal("A", Sent("CA.USP_ManageJsonFileProperty")["@dbOperation"]);

            Answer("CA.spGetDataTypes", Many("DataType, DataTypeId:int", new object[] { "text", 1 }, new object[] { "number", 2 }));
            // Data types keep their row order.
            Assert.Equal(new[] { "text", "number" }, (await dal.GetDataTypes()).Select(t => t.DataType));
        }

        [Fact]
        public async Task FieldPropertyMappingsAreReadWithTheirFilterChoicesAndSaved()
        {
            const string mapping = "FormFieldVersionCode:uniqueidentifier, FormCreatorFieldCode:uniqueidentifier, FormCreatorFieldName, JsonFileCode:uniqueidentifier, JsonPropertyCode:uniqueidentifier, JsonPropertyCode2:uniqueidentifier";
            const string choices = "JsonFileCode:uniqueidentifier, JsonPropertyCode:uniqueidentifier, JsonPropertyName";
            // The mapping row links file G(61) with no second property. There are two filter
            // choices, one for G(61) named "title" and one for G(62).
            Answer("CA.USP_ManageFieldPropertyMapping", Many(mapping, Fill(mapping, ("JsonFileCode", G(61)), ("JsonPropertyCode2", null))),
                Many(choices, Fill(choices, ("JsonFileCode", G(61)), ("JsonPropertyName", "title")), Fill(choices, ("JsonFileCode", G(62)))));
            // The arguments are the layout G(40), G(41), the form version G(42), the flag "L" and
            // the domain.
            var mapped = Assert.Single(await dal.GetFieldPropertyMapping(G(40), G(41), G(42), "L", 3));
            // FilterData holds only the "title" choice for file G(61). FilterData2 also holds one
            // entry, and the null second property maps to null.
            Assert.Equal(("title", 1, null), (Assert.Single(mapped.FilterData).JsonPropertyName, mapped.FilterData2.Count, mapped.JsonPropertyCode2));
            Assert.Equal((G(40), G(42), "L"), (Sent("CA.USP_ManageFieldPropertyMapping")["@LayoutCode"], Sent("CA.USP_ManageFieldPropertyMapping")["@FormVersionCode"], Sent("CA.USP_ManageFieldPropertyMapping")["@Flag"]));

            Answer("CA.USP_ManageFieldPropertyMapping", One("Result", ("Result", "MAPPED")));
            Assert.Equal("MAPPED", await dal.ManageFieldPropertyMapping(new ClsFieldPropertyVO { LayoutCode = G(40), JsonPropertyCode = G(63) }, "u1"));
            // JsonPropertyCode2 is left unset, so it is sent as DBNull.Value. Saving uses flag
            // "I".
            Assert.Equal((G(63), DBNull.Value, "I"), (Sent("CA.USP_ManageFieldPropertyMapping")["@JsonPropertyCode"], Sent("CA.USP_ManageFieldPropertyMapping")["@JsonPropertyCode2"], Sent("CA.USP_ManageFieldPropertyMapping")["@Flag"]));
        }

        [Fact]
        public async Task LanguagesAreListedTranslatedSavedCopiedAndGivenAudio()
        {
            Answer("dbo.USP_GetGoogleLanguages", Many("Code, Name", new object[] { "fr", "French" }, new object[] { "de", "German" }));
            // Each row becomes one language.
            Assert.Equal(2, (await dal.GetGoogleLanguages()).Count);

            Answer("CA.USP_SaveCourseContent");
            // SaveTranslationOptions is async void, so Until waits for the call to show up before
            // Sent is read. Content is sent as @TextContent.
            dal.SaveTranslationOptions(new CourseContent { Code = G(70), Content = "Bonjour", mp3url = "a.mp3", Flag = "PAGE" });
            await Until("CA.USP_SaveCourseContent");
            Assert.Equal(("Bonjour", "a.mp3", "PAGE"), (Sent("CA.USP_SaveCourseContent")["@TextContent"], Sent("CA.USP_SaveCourseContent")["@mp3url"], Sent("CA.USP_SaveCourseContent")["@Flag"]));

            Answer("CA.GetCourseLanguages", One("CourseCode:uniqueidentifier, LanguageCode, LanguageName, LocalLanguageName, lunch_txt1, lunch_txt2, lunch_txt3, lunch_txt_btn, loading_content, IsDefault:bit", ("LanguageCode", "fr")));
            var language = Assert.Single(await dal.GetCourseLanguages(new CourseAuthorityRequest { CourseCode = G(1), Ref_Domain_ID = 3, UserCode = "u1" }));
            // lunch_txt_btn is its column name and IsDefault is the bit default true.
            Assert.Equal(("fr", "lunch_txt_btn", true), (language.LanguageCode, language.lunch_txt_btn, language.IsDefault));
            // With no language on the request, an empty @LanguageCode is sent, as with GetCourses.
            Assert.Equal("", Sent("CA.GetCourseLanguages")["@LanguageCode"]);

            Answer("CA.USP_SaveCourseLanguages");
            Assert.Equal(-1, await dal.SaveCourseLanguage(new ClsCourseLanguage { CourseCode = G(1), LanguageCodes = "fr,de", IsDefault = false, Ref_Domain_ID = 3, UserCode = "u1" }));
            // IsDefault false goes through as false, and the domain is sent as 3L.
            Assert.Equal(("fr,de", false, 3L), (Sent("CA.USP_SaveCourseLanguages")["@LanguageCodes"], Sent("CA.USP_SaveCourseLanguages")["@IsDefault"], Sent("CA.USP_SaveCourseLanguages")["@Ref_Domain_Id"]));

            Answer("CA.USP_CopyCourseLanguage", One("Result", ("Result", "LANGUAGECOPIED")));
            Assert.Equal("LANGUAGECOPIED", await dal.CopyCourseLanguage("u1", new CopyCourseLanguageVO { CourseCode = G(1), Ref_Domain_Id = 3, CourseName = "Sécurité", LanguageCode = "fr" }));
            // The VO's LanguageCode is the copy's target, sent as @To_LanguageCode.
            Assert.Equal(("fr", "Sécurité"), (Sent("CA.USP_CopyCourseLanguage")["@To_LanguageCode"], Sent("CA.USP_CopyCourseLanguage")["@CourseName"]));

            Answer("CA.USP_SaveCourseLanguageData");
            // Another async void write, so its parameters are read only after Until sees the call.
            dal.SaveCourseLanguageData("u1", new CourseLanguageDataVO { CourseCode = G(1), CourseName = "Sécurité", HeadsetStatement = "Casque", Ref_Domain_Id = 3, LanguageCode = "fr" });
            await Until("CA.USP_SaveCourseLanguageData");
            Assert.Equal(("Casque", "fr", "u1"), (Sent("CA.USP_SaveCourseLanguageData")["@HeadsetStatement"], Sent("CA.USP_SaveCourseLanguageData")["@LanguageCode"], Sent("CA.USP_SaveCourseLanguageData")["@UserCode"]));

            Answer("CA.SP_SaveCourseLanguageAudioSetting", One("Status:int, Message", ("Message", "AUDIOSET")));
            var audio = await dal.SaveCourseLanguageAudioSetting(new CourseAudioSettingRequest { LanguageCode = "fr", CourseCode = G(1), AudioSettingCode = G(80) });
            // Status is the int default 1, and the message is given.
            Assert.Equal((1, "AUDIOSET"), (audio.Status, audio.Message));
            Assert.Equal(G(80), Sent("CA.SP_SaveCourseLanguageAudioSetting")["@AudioSettingCode"]);
        }

        [Fact]
        public async Task AudioSettingsAreListedSavedAndDeleted()
        {
            Answer("CA.ManageCourseAudioSettings", One("AudioSettingCode:uniqueidentifier, VoiceName, Pitch:bigint", ("AudioSettingCode", G(80)), ("Pitch", 2L)));
            var setting = Assert.Single(await dal.GetCourseAudioSettings(new CourseAudioSettingRequestInfo { CourseLanguageCode = "fr", Ref_Domain_ID = 3, UserCode = "u1" }));
            // Pitch is read as the long 2L from a bigint column.
            Assert.Equal((G(80), "VoiceName", 2L), (setting.AudioSettingCode, setting.VoiceName, setting.Pitch));
            Assert.Equal("fr", Sent("CA.ManageCourseAudioSettings")["@CourseLanguageCode"]);

            Answer("CA.ManageCourseAudioSettings", One("Status:int, Message", ("Message", "SAVED")));
            var saved = await dal.SaveCourseAudioSetting(new CourseAudioSettingRequestInfo { Ref_Domain_ID = 3, UserCode = "u1", objCourseAudioSettingInfo = new CourseAudioSettingInfo { VoiceName = "Lea", Pitch = 2, SettingName = "Narrator" } }, "I");
            Assert.Equal((1, "SAVED"), (saved.Status, saved.Message));
            // The Pitch 2 is sent as 2L, and SettingName is sent under @textContent.
            Assert.Equal(("Lea", 2L, "Narrator", "I"), (Sent("CA.ManageCourseAudioSettings")["@VoiceName"], Sent("CA.ManageCourseAudioSettings")["@Pitch"], Sent("CA.ManageCourseAudioSettings")["@textContent"], Sent("CA.ManageCourseAudioSettings")["@dbOperation"]));

            Answer("CA.ManageCourseAudioSettings", One("Status:int, Message", ("Message", "DELETED")));
            // DELETE gives "D" here too, and the method returns the Status and Message row.
            Assert.Equal("DELETED", (await dal.ManageCourseAudioSetting(Action("DELETE"))).Message);
            Assert.Equal("D", Sent("CA.ManageCourseAudioSettings")["@dbOperation"]);
        }

        [Fact]
        public async Task TooltipPropertiesAreReadByDefaultAndByLanguageAndSaved()
        {
            Answer("CA.USP_GetEngineTooltipPropertyDefaultData", Many("PropertyId:int, PropertyName", new object[] { 1, "next" }, new object[] { 2, "back" }));
            // Two default rows give two tooltip properties.
            Assert.Equal(2, (await dal.GetEngineTooltipProperty()).Count);

            Answer("CA.SP_GetEngineTooltipPropertyData", One("Orientation"), One("Hover"));
            // The DataSet keeps its result sets in order, so Tables[1] is the second result set.
            Assert.Equal("Hover", (await dal.GetEngineTooltipPropertyData("fr")).Tables[1].Rows[0]["Hover"]);
            Assert.Equal("fr", Sent("CA.SP_GetEngineTooltipPropertyData")["@LanguageCode"]);

            Answer("CA.USP_ManageEngineTooltipPropertyData");
            Assert.Equal(-1, await dal.SaveEngineTooltipPropertyData(new EngineToolTipPorpertyInfo { PropertyId = 5, LanguageCode = "fr", LanguageData = "Suivant" }));
            // The save sends "I" without any operation being passed to it.
            Assert.Equal((5, "Suivant", "I"), (Sent("CA.USP_ManageEngineTooltipPropertyData")["@PropertyId"], Sent("CA.USP_ManageEngineTooltipPropertyData")["@LanguageData"], Sent("CA.USP_ManageEngineTooltipPropertyData")["@dbOperation"]));
        }

        [Fact]
        public async Task CommonSettingsAreListedSavedAndManaged()
        {
            Answer("CA.ManageCourseCommonSettings", One("CommonSettingCode:uniqueidentifier, CommonSettingName, CourseLogoPath, CourseAudioPath, HeaderBand:bit, IsDisclaimerRequired:bit, ProvideClosingStatement, IsHeadsetRequired:bit, Orientation:bit, ShowMenu:bit, IsColorSchemeRequired:bit, AudioEndNext:bit, PageAutoNext:bit, CourseResumeOptionId:int, HeadsetStatement, DisclaimerStatement, HeadsetTxtAudio, DisclaimerAudio, HeadsetTxtAudioCode:uniqueidentifier, DisclaimerAudioCode:uniqueidentifier, NavigationBgColor, NavigationBtnColor, CourseBackgroundColor, UseDefaultCourseLogo:bit, IsIntroScreenRequired:bit, IntroScreenStatement, IntroScreenImage, IntroScreenAudio, IsExploreScreenRequired:bit, ExploreScreenStatement, ExploreScreenImage, ExploreScreenAudio",
                ("NavigationBgColor", "#fff"), ("CourseResumeOptionId", 2)));
            var setting = Assert.Single(await dal.GetCourseCommonSettings(new CourseCommonSettingRequest { CourseLanguageCode = "en", Ref_Domain_ID = 3, UserCode = "u1" }));
            // ShowMenu was not given, so it is the bit default true. The colour and resume option
            // come from the given values.
            Assert.Equal(("#fff", 2, true), (setting.NavigationBgColor, setting.CourseResumeOptionId, setting.ShowMenu));
            Assert.Equal(("en", "S"), (Sent("CA.ManageCourseCommonSettings")["@LanguageCode"], Sent("CA.ManageCourseCommonSettings")["@dbOperation"]));

            Answer("CA.ManageCourseCommonSettings");
            // An update, "U", of a named setting with ShowMenu and the resume option set.
            Assert.Equal(-1, await dal.SaveCourseCommonSetting(new CourseCommonSettingRequest { Ref_Domain_ID = 3, UserCode = "u1", objCourseCommonSetting = new CourseCommonSetting { CommonSettingName = "Default", ShowMenu = true, CourseResumeOptionId = 2 } }, "U"));
            Assert.Equal(("Default", true, 2, "U"), (Sent("CA.ManageCourseCommonSettings")["@CommonSettingName"], Sent("CA.ManageCourseCommonSettings")["@ShowMenu"], Sent("CA.ManageCourseCommonSettings")["@CourseResumeOptionId"], Sent("CA.ManageCourseCommonSettings")["@dbOperation"]));

            Answer("CA.ManageCourseCommonSettings", One("Status:int, Message", ("Status", 0), ("Message", "INUSE")));
            var managed = await dal.ManageCourseCommonSetting(Action("DELETE"));
            // Status 0 and "INUSE" are handed back as returned, so the caller sees a refused
            // delete as a normal result.
            Assert.Equal((0, "INUSE"), (managed.Status, managed.Message));
            Assert.Equal("D", Sent("CA.ManageCourseCommonSettings")["@dbOperation"]);
        }

        [Fact]
        public async Task VideoThemesResumeOptionsAndCourseTypesAreLookedUp()
        {
            Answer("CA.USP_GetCourseVideoOption", One("OptionId:bigint, Name", ("OptionId", 4L), ("Name", "Office")));
            var theme = Assert.Single(await dal.GetVideoTheme(3));
            // The OptionId column maps to Option_Id.
            Assert.Equal((4L, "Office"), (theme.Option_Id, theme.Name));
            Assert.Equal(3L, Sent("CA.USP_GetCourseVideoOption")["@Ref_Domain_Id"]);

            Answer("CA.USP_GetCourseResumeOptions", One("OptionId:bigint, Name", ("Name", "Ask")));
            Assert.Equal("Ask", Assert.Single(await dal.GetCourseResumeOptions(3)).Name);

            Answer("CA.USP_GetCourseTypes", One("CourseTypeCode:uniqueidentifier, CourseTypeName, CourseTypeIdentifier, ImageURL", ("CourseTypeCode", G(90)), ("CourseTypeName", "Video")));
            var type = Assert.Single(await dal.GetCourseTypes(new RequestInfo { Ref_Domain_ID = 3 }));
            // ImageURL is the column default, which shows the column is mapped.
            Assert.Equal((G(90), "Video", "ImageURL"), (type.CourseTypeCode, type.CourseTypeName, type.ImageURL));
            Assert.Equal(3L, Sent("CA.USP_GetCourseTypes")["@Ref_Domain_ID"]);
        }

        [Fact]
        public async Task ResourceAttachmentsAreWrittenThroughTheScalarAndReadAsJson()
        {
            // One attachment object is reused while its dbOperation changes from step to step.
            var attachment = new ResourceAttachmentsInfo { Attachment_Id = 0, ReferenceCode = "C1", AttachmentName = "guide.pdf", AttachmentType = "pdf", AttachmentPath = "/files/guide.pdf", Ref_Domain_ID = 3, UserCode = "u1" };
            foreach (string operation in new[] { "I", "D" })
            {
                Answer("CA.ManageCourseResourceAttachments", One("Result", ("Result", operation + "-DONE")));
                attachment.dbOperation = operation;
                // For "I" and "D" the method returns the Result column of the first row as its
                // string.
                Assert.Equal(operation + "-DONE", await dal.ManageCourseResourceAttachments(attachment));
                Assert.Equal(("guide.pdf", operation), (Sent("CA.ManageCourseResourceAttachments")["@AttachmentName"], Sent("CA.ManageCourseResourceAttachments")["@dbOperation"]));
            }

            attachment.dbOperation = "S";
            Answer("CA.ManageCourseResourceAttachments", One("Attachment_Id:bigint, AttachmentName", ("Attachment_Id", 8L), ("AttachmentName", "guide.pdf")), One("Other"));
            // For "S" the first result set is serialized as a JSON array of row objects, with
            // Attachment_Id as a number. The second result set does not appear in it.
            Assert.Equal("[{\"Attachment_Id\":8,\"AttachmentName\":\"guide.pdf\"}]", await dal.ManageCourseResourceAttachments(attachment));

            Answer("CA.ManageCourseResourceAttachments", Many("Attachment_Id:bigint, AttachmentName"));
            // An empty first result set gives "NORECORDSFOUND" instead of an empty array.
            Assert.Equal("NORECORDSFOUND", await dal.ManageCourseResourceAttachments(attachment));
            Assert.Equal("S", Sent("CA.ManageCourseResourceAttachments")["@dbOperation"]);
        }

        [Fact]
        public async Task BulkQuestionTemplatesAreDownloadedAndQuestionsUploaded()
        {
            Answer("CA.USP_DownloadQuestionBulkTemplate", One("Question"), One("Option"));
            // The course code is passed as null, and both template result sets come back as tables
            // of one DataSet.
            Assert.Equal(2, (await dal.DownloadQuestionBulkTemplate(G(42), null, "en")).Tables.Count);
            // The null course code is sent as DBNull.Value.
            Assert.Equal((G(42), DBNull.Value), (Sent("CA.USP_DownloadQuestionBulkTemplate")["@FormVersionCode"], Sent("CA.USP_DownloadQuestionBulkTemplate")["@CourseCode"]));

            Answer("CA.USP_ImportBulkQuestion", One("Imported:int, Failed:int", ("Imported", 12), ("Failed", 0)));
            // UploadBulkQuestions returns the first result set as a DataTable, so the Imported
            // value is read as the int 12.
            Assert.Equal(12, (await dal.UploadBulkQuestions(G(1), G(43), 3, "u1", "en")).Rows[0]["Imported"]);
            // The second code argument is sent as @ImportCode and the user as @CreatedBy.
            Assert.Equal((G(43), "u1"), (Sent("CA.USP_ImportBulkQuestion")["@ImportCode"], Sent("CA.USP_ImportBulkQuestion")["@CreatedBy"]));
        }

        [Fact]
        public async Task PackageZipsAreRequestedAndListed()
        {
            Answer("CA.spManageCoursePackageZipRequests");
            Assert.Equal(-1, await dal.RequestCoursePackageZip(new CourseAuthorityRequest { CourseCode = G(1), UserCode = "u1", LearningStandard = "SCORM12", Ref_Domain_ID = 3 }));
            // LearningStandard is sent as @LMSType, and requesting a zip inserts with "I".
            Assert.Equal(("SCORM12", "I"), (Sent("CA.spManageCoursePackageZipRequests")["@LMSType"], Sent("CA.spManageCoursePackageZipRequests")["@dbOperation"]));

            Answer("CA.spManageCoursePackageZipRequests", One("CourseCode:uniqueidentifier, RequestedBy, RequestedOn:datetime, IsProcessed:bit, RequestCompletedOn, RequestMessage", ("RequestedBy", "u1"), ("IsProcessed", false)));
            var request = Assert.Single(await dal.GetCoursePackageZipRequests(G(1), 3));
            // RequestedOn is the datetime default Day, and IsProcessed is the given false.
            Assert.Equal(("u1", Day, false), (request.RequestedBy, request.RequestedOn, request.IsProcessed));
            Assert.Equal((G(1), "S"), (Sent("CA.spManageCoursePackageZipRequests")["@CourseCode"], Sent("CA.spManageCoursePackageZipRequests")["@dbOperation"]));
        }

        [Fact]
        public async Task TheAuthoringSequenceIsChanged()
        {
            Answer("CA.USP_ManageCourseAuthoringSequence", One("Result", ("Result", "MOVED")));
            var move = new CourseAuthoringSequence { newSectionParentId = 2, curSectionParentId = 1, curSequence = 1.5, newSequence = 2.5, curpageIndex = 0, newpageIndex = 3, CourseCode = G(1), PageCode = G(21), actionType = "PAGE", Ref_Domain_Id = 3, LanguageCode = "en" };
            Assert.Equal("MOVED", await dal.ChangeCourseAuthoringSequence("u1", move));
            // newSequence stays the double 2.5, newpageIndex is 3, and newSectionParentId 2 is
            // sent as 2L.
            Assert.Equal((2.5, 3, "PAGE", 2L), (Sent("CA.USP_ManageCourseAuthoringSequence")["@newSequence"], Sent("CA.USP_ManageCourseAuthoringSequence")["@newpageIndex"], Sent("CA.USP_ManageCourseAuthoringSequence")["@actionType"], Sent("CA.USP_ManageCourseAuthoringSequence")["@newSectionParentId"]));
        }

        [Fact]
        public async Task TheH5PServiceUrlIsLookedUp()
        {
            Answer("CA.USP_GetH5PServiceURL", One("Url", ("Url", "http://127.0.0.1:5111/h5p")));
            // The URL is returned as read from the first row.
            Assert.Equal("http://127.0.0.1:5111/h5p", await dal.GetH5PServiceURL("h5p", 3));
            // The service name and the domain go out as @authorServiceName and @domainID, the
            // domain as 3L.
            Assert.Equal(("h5p", 3L), (Sent("CA.USP_GetH5PServiceURL")["@authorServiceName"], Sent("CA.USP_GetH5PServiceURL")["@domainID"]));
        }

        [Fact]
        public async Task TheRouteAnswersCourseTypesFromTheStandIn()
        {
            Answer("CA.USP_GetCourseTypes", One("CourseTypeCode:uniqueidentifier, CourseTypeName, CourseTypeIdentifier, ImageURL", ("CourseTypeName", "Video")));
            // Posts through the HTTP pipeline with the request wrapped under objRequestInfo, so
            // this checks the route reaches GetCourseTypes and not only the DAL.
            var response = await Route().PostAsync("/api/Admin/VAuthor/VAuthorDataAccessLayer/GetCourseTypes",
                new StringContent("{\"objRequestInfo\":{\"Ref_Domain_ID\":3}}", Encoding.UTF8, "application/json"));
            // The response body is a JSON array of course types, and the first one carries the
            // given name.
            Assert.Equal("Video", (string)JArray.Parse(await response.Content.ReadAsStringAsync())[0]["CourseTypeName"]);
            Assert.Equal(3L, Sent("CA.USP_GetCourseTypes")["@Ref_Domain_ID"]);
        }
    }
}
