using System.Text;
using System.Web;
using Galravia.API.DataAccessLayer.Communication;
using Galravia.API.Security;
using Galravia.Communication.Models.Domain;
using Galravia.Communication.Models.Queue;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using SqlServerStub;
using static Galravia.API.Tests.CommSend.Comm;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.CommSend
{
    /// <summary>
    /// The jobs of the learner CommunicationDataAccessLayer, each against the SQL Server stand-in and
    /// the providers' stand-in.
    /// </summary>
    public class CommunicationTests
    {
        private readonly CommunicationDataAccessLayer dal = Create<CommunicationDataAccessLayer>();

        /// <summary>
        /// New values each run; tests compare against these fields, so a test never depends on
        /// particular GUIDs.
        /// </summary>
        private static readonly Guid TriggerCode = Guid.NewGuid(), TemplateCode = Guid.NewGuid(), BatchCode = Guid.NewGuid();

        /// <summary>
        /// One GetDataToProcessEvent event row in EventColumns order: sender, recipient, subject
        /// and body, then domain, mode, user 42, content type, API code, the embed-images flag and
        /// ProcessCode, which later turns up in fail flags and log extras.
        /// </summary>
        private static object[] Event(string subject, string body, string contentType = "HTML", bool embedImages = false) => new object[]
        {
            "EV_WELCOME", "TP_WELCOME", "noreply@galravia.test", null, "ann@x.test", "", "", subject, body, 1, null, null, null, null, null, null, null,
            "X1", Domain, ModeCode, 42L, contentType, ApiCode, embedImages, ProcessCode, "ENT1", 0, "DLT1"
        };

        /// <summary>Answers GetDataToProcessEvent with the event row, its keys, grouped keys, signature and signature keys.</summary>
        private static void Template(object[] eventRow, object[][] keys, object[][] grouped = null, string signature = null, object[][] signatureKeys = null)
        {
            // The five result sets are added in the order the DAL reads them, and missing tables
            // become empty sets rather than being left out, so the reader always finds all five.
            Db.SetAnswer("Communication.GetDataToProcessEvent", new StubAnswer()
                .Add(Table(EventColumns, eventRow)).Add(Table(KeyColumns, keys)).Add(Table(GroupedColumns, grouped ?? []))
                .Add(Table("Signature:nvarchar", signature == null ? [] : [new object[] { signature }])).Add(Table(SignatureKeyColumns, signatureKeys ?? [])));
        }

        /// <summary>
        /// Each row is a language ID and its Sequence; an empty call answers with no languages,
        /// which is how the no-template case is produced.
        /// </summary>
        private static void Languages(params object[][] rows)
        {
            Db.SetAnswer("Communication.USP_GetTargetAudienceLanguages", new StubAnswer().Add(Table("Ref_Language_ID:bigint, Sequence:int", rows)));
        }

        private static void PendingEvent()
        {
            // One pending row for user 42 in the test domain; its later fields carry the sender,
            // support and manager addresses, the tags and thread ID that
            // GetUserPendingDirectEvents and SendCommunicationToUser pass on.
            Db.SetAnswer("Communication.USP_GetDirectEventsForUser", new StubAnswer().Add(Table(DirectColumns, new object[]
            {
                TriggerCode, "EV_WELCOME", TemplateCode, ModeCode, "Pending", BatchCode, "OBJ1", 42L, null, Domain, true, "ann@x.test", "", "",
                "dev@galravia.test", "support@galravia.test", "manager@galravia.test", "galravia", "Welcome", "onboarding", "th-1"
            })));
        }

        /// <summary>
        /// The same trigger, template, user, domain, recipient and thread as PendingEvent, so
        /// GetProcessedEvents can be driven without reading pending events first.
        /// </summary>
        private static ReadyToProcess Ready() => new ReadyToProcess { EventTriggerCode = TriggerCode, EventIdentifier = "EV_WELCOME", Template_Code = TemplateCode, Mode = ModeCode, UserID = 42, DomainID = Domain, To = "ann@x.test", Tags = "onboarding", ThreadID = "th-1" };

        [Fact]
        public void PendingDirectEventsAreBuiltAndSentToTheUser()
        {
            Provider("Mailgun", Providers.HttpUrl + "/v3/mg.galravia.test/messages");
            PendingEvent();
            Languages(new object[] { 1L, 1 });
            // A TEXT template with one plain key, so the built body is simply the greeting plus
            // the unsubscribe link.
            Template(Event("Welcome {{Name}}", "Hello {{Name}} {{User_Unsubscribe_Link}}", "TEXT"), [new object[] { "{{Name}}", "Ann", false, false, "", false, false }]);
            Db.SetAnswer("Communication.USP_GetDomainGlobalSettings", new StubAnswer().Add(Table("DomainName:nvarchar, IsInternationalSMSAllowed:bit, EmailStrategy:nvarchar, EncryptionKey:nvarchar",
                new object[] { "galravia", false, "Default Recipients", DomainKey })));
            // Seeding made no calls worth keeping, so Sent, Logs and FailFlags afterwards see only
            // the DAL's own calls.
            Db.ClearCalls();

            var pending = Assert.Single(dal.GetUserPendingDirectEvents("EV_WELCOME", 42, Domain, "u1"));
            // The row's null group column comes back as a null GroupCode, while thread and
            // recipient pass straight through.
            Assert.Equal((TriggerCode, (Guid?)null, "th-1", "ann@x.test"), (pending.EventTriggerCode, pending.GroupCode, pending.ThreadID, pending.To));
            Assert.Equal(("EV_WELCOME", 42L, Domain, "u1"), ((string)Sent("Communication.USP_GetDirectEventsForUser")["@EventIdentifier"],
                (long)Sent("Communication.USP_GetDirectEventsForUser")["@UserID"], (long)Sent("Communication.USP_GetDirectEventsForUser")["@DomainID"], (string)Sent("Communication.USP_GetDirectEventsForUser")["@UserCode"]));

            // Runs the whole path: read pending events, build each message, read domain settings,
            // send, log.
            dal.SendCommunicationToUser("EV_WELCOME", 42, Domain, "u1");

            var request = Assert.Single(Providers.Requests);
            Assert.Equal("/v3/mg.galravia.test/messages", request.Path);
            // Mailgun is called with Basic authentication of the user api and the configured key
            // key-1.
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("api:key-1")), request.Headers["Authorization"]);
            Assert.Equal(("ann@x.test", "Welcome Ann", "noreply@galravia.test"), (request.Form["to"], request.Form["subject"], request.Form["from"]));
            // Even for a TEXT template the body is posted in the html form field.
            Assert.StartsWith("Hello Ann ", request.Form["html"]);
            var log = Assert.Single(Logs());
            // The log code must match what Comm.Unsubscribed reads from the text after the
            // greeting, tying the unsubscribe link in the sent body to the logged row.
            Assert.Equal(Unsubscribed(request.Form["html"]["Hello Ann ".Length..]), log["@LogCode"].ToString());
            Assert.Equal((ProcessCode.ToString(), request.Id.ToString()), ((string)log["@Extras"], (string)JObject.Parse((string)log["@Response"])["id"]));
            Assert.Equal(Domain, Sent("Communication.USP_GetDomainGlobalSettings")["@Ref_Domain_ID"]);
        }

        [Fact]
        public void QueuedMessagesAreSentThroughTheirProviderWithLogsAndFailFlags()
        {
            Provider("SendGrid", Providers.HttpUrl + "/v3/mail/send");
            var detail = dal.GetAPIDetails(ApiCode);
            // SendGrid details come from USP_GetAPIDetails; no SMTP details are filled for this
            // provider.
            Assert.Equal(("SendGrid", "key-1", "secret-1", "SMS", 1), (detail.ServiceProvider, detail.APIKey, detail.SecretKey, detail.Mode, detail.Sequence));
            Assert.Null(detail.SMTPDetails);
            Assert.Equal(ApiCode, Sent("Communication.USP_GetAPIDetails")["@APICode"]);

            // A comma-separated To becomes separate SendGrid recipients, while cc goes to its own
            // list.
            dal.Send(new List<QueueItem> { Item("ann@x.test,bob@x.test", cc: "cc@x.test") });
            var request = Assert.Single(Providers.Requests);
            Assert.Equal("Bearer key-1", request.Headers["Authorization"]);
            var personal = request.Json.GetProperty("personalizations")[0];
            Assert.Equal(new[] { "ann@x.test", "bob@x.test" }, personal.GetProperty("to").EnumerateArray().Select(e => e.GetProperty("email").GetString()));
            Assert.Equal("cc@x.test", personal.GetProperty("cc")[0].GetProperty("email").GetString());
            string body = request.Json.GetProperty("content")[0].GetProperty("value").GetString();
            var log = Assert.Single(Logs());
            Assert.Equal(Unsubscribed(body["Hello ".Length..]), log["@LogCode"].ToString());
            // The log keeps the original comma-separated To, the creator System and the exact body
            // that was sent.
            Assert.Equal(("ann@x.test,bob@x.test", "System", body), ((string)log["@To"], (string)log["@CreatedBy"], (string)log["@Body"]));
            Assert.Contains("\"queued\"", (string)log["@Response"]);

            Guid logCode = Guid.NewGuid();
            // AddInLogs writes the caller's log code and the item's response and domain unchanged.
            dal.AddInLogs(new QueueItem { Queue_Code = ApiCode, To = "ann@x.test", Response = "Invalid recipients", Ref_Domain_ID = Domain }, logCode);
            Assert.Equal((logCode, "Invalid recipients", Domain), ((Guid)Logs().Last()["@LogCode"], (string)Logs().Last()["@Response"], (long)Logs().Last()["@Ref_Domain_ID"]));
            // UpdateFailFlag passes the process code and message straight to the fail-flag
            // procedure.
            dal.UpdateFailFlag(ProcessCode, "provider down");
            Assert.Equal((ProcessCode, "provider down"), ((Guid)FailFlags().Last()["@ProcessCode"], (string)FailFlags().Last()["@ExceptionMessage"]));
        }

        [Fact]
        public void AnEventsMessageIsBuiltFromItsTemplateKeysTablesAndSignatureInEveryLanguage()
        {
            Provider("SendGrid", Providers.HttpUrl);
            // Languages are answered out of order; the calls below show the DAL processes them by
            // Sequence, language 1 first.
            Languages(new object[] { 2L, 2 }, new object[] { 1L, 1 });
            // Name arrives encrypted with the domain key and carries a CSS value for CSS_Name;
            // Code is plain 42. A data-each-1 table gets two rows, an image is embedded, and the
            // signature has its own key.
            Template(Event("Welcome {{Name}}", "<p style='{{CSS_Name}}'>Hi {{Name}}, code {{Code}}</p><data-each-1><table><tbody><tr><td>{{Course}}</td></tr></tbody></table></data-each-1><img src=\"http://img.test/logo.png\" /> {{User_Unsubscribe_Link}}", embedImages: true),
                [new object[] { "{{Name}}", ClsEncryption.EncryptString("Ann", DomainKey), false, true, "color:red", false, false }, new object[] { "{{Code}}", "42", true, false, "", false, false }],
                [new object[] { 1, 1, "{{Course}}", "C1", false, false, "" }, new object[] { 1, 2, "{{Course}}", "C2", false, false, "" }],
                "Regards {{Sender}}", [new object[] { "{{Sender}}", "Team", false, false, false }]);
            Db.ClearCalls();

            ProcessedEvent built = dal.GetProcessedEvents(Ready());

            var calls = Db.Calls.Where(c => c.Procedure == "Communication.GetDataToProcessEvent").ToList();
            // One GetDataToProcessEvent call per language, in Sequence order.
            Assert.Equal(new object[] { 1L, 2L }, calls.Select(c => c.Parameters["@Ref_Language_ID"]));
            // Only the call for the last language passes DeleteEntry true, so the entry stays
            // until every language is built.
            Assert.Equal(new object[] { false, true }, calls.Select(c => c.Parameters["@DeleteEntry"]));
            Assert.Equal(TemplateCode, Sent("Communication.USP_GetTargetAudienceLanguages")["@Template_Code"]);
            Assert.Equal(("Welcome Ann", ModeCode, "th-1"), (built.Subject, built.Communication_Mode, built.ThreadID));
            string code = built.Body.Split("code ")[1].Split("</p>")[0];
            // Name is decrypted to Ann, but Code's 42 goes out encrypted with the domain key and
            // URL-encoded.
            Assert.Equal("42", ClsEncryption.DecryptString(HttpUtility.UrlDecode(code), DomainKey));
            Assert.StartsWith("<p style='color:red'>Hi Ann, code ", built.Body);
            // Both rows of data-each-1 are merged into one tbody, C1 then C2, once for each of the
            // two languages.
            Assert.Equal(2, built.Body.Split("<tbody><tr><td>C1</td></tr><tr><td>C2</td></tr></tbody>").Length - 1);
            // The unsubscribe placeholder stays in the built body and is followed by the filled
            // signature, once per language.
            Assert.Equal(2, built.Body.Split("{{User_Unsubscribe_Link}}Regards Team<br/>").Length - 1);
            // The body ends with event, template, X1 and process code joined by <br/>, closing the
            // last paragraph.
            Assert.EndsWith("<br/>EV_WELCOME<br/>TP_WELCOME<br/>X1<br/>" + ProcessCode + "</p>", built.Body);
            // The white-coloured text appears exactly once in the whole two-language body.
            Assert.Single(built.Body.Split("color:#FFFFFF").Skip(1));
            // With embedding on, each language's image gets its own entry, and the body refers to
            // it through a cid: source.
            var images = JArray.Parse(built.InlineImages);
            Assert.Equal(2, images.Count);
            Assert.All(images, image => Assert.Equal("http://img.test/logo.png", (string)image["Link"]));
            Assert.Contains("<img src=\"cid:" + images[0]["ContentID"] + "\" />", built.Body);
            Assert.Empty(FailFlags());

            Languages(new object[] { 1L, 1 });
            Template(Event(null, "Hi {{Name}}", "TEXT"), [new object[] { "{{Name}}", "Ann", false, false, "", false, false }]);
            Db.ClearCalls();
            // A second, plainer event: null subject and one TEXT language.
            ProcessedEvent withoutSubject = dal.GetProcessedEvents(Ready());
            // A null subject becomes an empty string, and with no signature, tables or HTML
            // nothing is appended to the body.
            Assert.Equal(("", "Hi Ann"), (withoutSubject.Subject, withoutSubject.Body));
            Assert.Empty(FailFlags());
        }

        [Fact]
        public void ImagesAndRepeatingBlocksAreFoundByTheirMarkup()
        {
            var images = dal.GetAllImageSrc("<img src='a.png' /><img alt='x' src=\"a.png\" /><img src='b.gif' /><img src='c.png?v=2' /><img src='d.svg' />");
            // Duplicate sources collapse to one, and the versioned png and the svg are not
            // returned, leaving a.png and b.gif.
            Assert.Equal(new[] { "a.png", "b.gif" }, images.Select(i => i.Link));
            // Returns only the inside of the tbody within the matching data-each block.
            Assert.Equal("<tr>{{A}}</tr>", dal.BetweenStrings("x<data-each-1><table><tbody><tr>{{A}}</tr></tbody></table></data-each-1>y", "1"));
            // data-each-12 does not match block 1, so the name must be exact.
            Assert.Null(dal.BetweenStrings("<data-each-12><tbody>z</tbody></data-each-12>", "1"));
            // A block without a tbody gives null.
            Assert.Null(dal.BetweenStrings("<data-each-1><p>no rows</p></data-each-1>", "1"));
        }

        [Fact]
        public void AnEventWithoutATemplateOrWithAnUnfilledKeyIsFlaggedAndNotSent()
        {
            Provider("SendGrid", Providers.HttpUrl);
            Languages();
            // With no languages there is no template, so the result has an empty mode and nothing
            // is sent.
            var none = dal.GetProcessedEvents(Ready());
            Assert.Equal(Guid.Empty, none.Communication_Mode);
            // The fail flag then carries an empty process code, since no event row was read.
            Assert.Equal((Guid.Empty, "either template not defined or not available or not approved."), ((Guid)FailFlags().Single()["@ProcessCode"], (string)FailFlags().Single()["@ExceptionMessage"]));

            Provider("SendGrid", Providers.HttpUrl);
            PendingEvent();
            Languages(new object[] { 1L, 1 });
            // The body asks for Missing, but only Name has a value, so a placeholder is left
            // unfilled.
            Template(Event("Hi", "Hello {{Missing}} {{User_Unsubscribe_Link}}", "TEXT"), [new object[] { "{{Name}}", "Ann", false, false, "", false, false }]);
            Db.SetAnswer("Communication.USP_GetDomainGlobalSettings", new StubAnswer().Add(Table("DomainName:nvarchar", new object[] { "galravia" })));
            Db.ClearCalls();
            dal.SendCommunicationToUser("EV_WELCOME", 42, Domain, "u1");
            // An unfilled key raises two fail flags, in this order, both for the event's process
            // code.
            Assert.Equal(new[] { "invalid mail body.", "Invalid Mail Body" }, FailFlags().Select(f => (string)f["@ExceptionMessage"]));
            Assert.All(FailFlags(), f => Assert.Equal(ProcessCode, f["@ProcessCode"]));
            Assert.Empty(Providers.Requests);
            // Nothing reaches the provider; instead one log row is written to the support address
            // from the pending event.
            Assert.Equal("support@galravia.test", Assert.Single(Logs())["@To"]);
        }

        [Fact]
        public async Task TheAssistantsStreamedReplyIsReadAsOneJsonAnswer()
        {
            var seen = new List<(string Path, string Key, string Beta, string Body)>();
            var builder = WebApplication.CreateSlimBuilder();
            // Port 0 lets the system pick a free port; Urls gives the bound address after
            // StartAsync.
            builder.WebHost.UseUrls("http://127.0.0.1:0");
            await using var assistant = builder.Build();
            // A tiny stand-in of the assistants API: a thread, the user's message kept, and a run
            // streaming the last message back in two chunks.
            assistant.Run(async context =>
            {
                // Each request's path, headers and body are recorded before answering, so the
                // assertions can check order and content.
                string body = await new StreamReader(context.Request.Body).ReadToEndAsync();
                seen.Add((context.Request.Path, context.Request.Headers.Authorization, context.Request.Headers["OpenAI-Beta"], body));
                if (context.Request.Path.Value.EndsWith("/threads"))
                    await context.Response.WriteAsync("{\"id\":\"thread_1\"}");
                else if (context.Request.Path.Value.EndsWith("/messages"))
                    await context.Response.WriteAsync("{\"id\":\"msg_1\"}");
                else
                {
                    // The run echoes the content of the last message posted, split into two halves
                    // to prove the DAL joins stream chunks.
                    string text = (string)JObject.Parse(seen.Last(s => s.Path.EndsWith("/messages")).Body)["content"];
                    context.Response.ContentType = "text/event-stream";
                    foreach (string chunk in new[] { text[..(text.Length / 2)], text[(text.Length / 2)..] })
                        await context.Response.WriteAsync("event: thread.message.delta\ndata: " + new JObject { ["delta"] = new JObject { ["content"] = new JArray(new JObject { ["text"] = new JObject { ["value"] = chunk } }) } }.ToString(Newtonsoft.Json.Formatting.None) + "\n\n");
                    // The stream ends with the [DONE] marker after the two deltas.
                    await context.Response.WriteAsync("data: [DONE]\n\n");
                }
            });
            await assistant.StartAsync();
            // Only OpenAIBaseUrl is overridden; key, assistant ID and other settings still come
            // from the shared configuration.
            var configuration = new ConfigurationBuilder().AddConfiguration(Configuration)
                .AddInMemoryCollection(new Dictionary<string, string> { ["OpenAIBaseUrl"] = assistant.Urls.First() }).Build();
            var bot = new CommunicationDataAccessLayer(configuration);

            // The tuple gives the joined reply and an error string, empty on success.
            var (reply, error) = await bot.chatWithBot("{\"subject\":\"Hi\"}");
            Assert.NotNull(reply);
            Assert.Equal("", error);
            // Three calls in order: create thread, post the message to it, start a streaming run
            // on it.
            Assert.Equal(new[] { "/threads", "/threads/thread_1/messages", "/threads/thread_1/runs" }, seen.Select(s => s.Path));
            // Every call carries the configured bearer key and the assistants v2 beta header.
            Assert.All(seen, s => Assert.Equal(("Bearer local-key", "assistants=v2"), (s.Key, s.Beta)));
            Assert.Equal("{\"subject\":\"Hi\"}", (string)JObject.Parse(seen[1].Body)["content"]);
            Assert.Equal(("asst_local", true), ((string)JObject.Parse(seen[2].Body)["assistant_id"], (bool)JObject.Parse(seen[2].Body)["stream"]));

            (_, error) = await bot.chatWithBot("not json");
            // The echoed text not json does not parse as JSON, so the call returns a Stream error
            // message instead of throwing.
            Assert.StartsWith("Stream error: ", error);
        }

        [Fact]
        public async Task TheRouteAnswersPendingDirectEventsAndSends()
        {
            PendingEvent();
            Db.ClearCalls();
            // The controller route binds the camelCase JSON fields to the same parameters the DAL
            // method takes.
            var response = await Route().PostAsync("/api/Communication/CommunicationDataAccessLayer/GetUserPendingDirectEvents",
                new StringContent("{\"eventIdentifier\":\"EV_WELCOME\",\"userID\":42,\"domainID\":" + Domain + ",\"userCode\":\"u1\"}", Encoding.UTF8, "application/json"));
            var events = JArray.Parse(await response.Content.ReadAsStringAsync());
            Assert.Equal(("EV_WELCOME", "ann@x.test"), ((string)events[0]["EventIdentifier"], (string)events[0]["To"]));
            Assert.Equal(42L, Sent("Communication.USP_GetDirectEventsForUser")["@UserID"]);

            Provider("SendGrid", Providers.HttpUrl + "/v3/mail/send");
            // The queue items are posted under queueItem, each naming its API details code,
            // recipient, body and email strategy.
            response = await Route().PostAsync("/api/Communication/CommunicationDataAccessLayer/Send", new StringContent("{\"queueItem\":[{\"APIDetails_Code\":\"" + ApiCode
                + "\",\"From\":\"noreply@galravia.test\",\"To\":\"ann@x.test\",\"Subject\":\"Hi\",\"Body\":\"Hello\",\"EncryptionKey\":\"k\",\"EmailStrategy\":\"Default Recipients\"}]}", Encoding.UTF8, "application/json"));
            Assert.True(response.IsSuccessStatusCode);
            // The route sends through the same SendGrid path and logs the body, as the direct Send
            // call does.
            Assert.Equal("ann@x.test", Assert.Single(Providers.Requests).Json.GetProperty("personalizations")[0].GetProperty("to")[0].GetProperty("email").GetString());
            Assert.Equal("Hello", Assert.Single(Logs())["@Body"]);
        }
    }
}
