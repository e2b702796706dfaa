/*
 * Sends one QueueItem at a time through CommunicationDataAccessLayer.Send. It then checks what
 * reached the providers' server and which procedures Send called, with which parameters. Each test
 * calls Provider to choose the provider name and endpoint, builds an item with Item and sends it.
 * Then it reads Providers.Messages, Providers.Requests, Logs and FailFlags. Unsubscribed ties the
 * two sides together: the token after "Hello " in a delivered body must decrypt to the @LogCode of
 * that message's log row.
 */
using Galravia.API.DataAccessLayer.Communication;
using Galravia.API.Security;
using Galravia.Communication.Models.Queue;
using MimeKit;
using static Galravia.API.Tests.CommSend.Comm;
using static Galravia.API.Tests.TestConfig;

namespace Galravia.API.Tests.CommSend
{
    /// <summary>
    /// Send's rules: the provider chosen by its name, the recipients by the domain's email
    /// strategy, and what is logged or flagged when a message can't go.
    /// </summary>
    public class SendTests
    {
        private readonly CommunicationDataAccessLayer dal = Create<CommunicationDataAccessLayer>();

        private void Send(QueueItem item) => dal.Send(new List<QueueItem> { item });

        [Fact]
        public void SmtpDeliversWithTheLoginKeptInExtras()
        {
            // The SMTP login is JSON in extras, with Username and Password each encrypted with
            // RowKey; the server must see them decrypted, as mailer and pa55.
            string extras = "{\"Username\":\"" + ClsEncryption.EncryptString("mailer", RowKey) + "\",\"Password\":\"" + ClsEncryption.EncryptString("pa55", RowKey) + "\"}";
            Provider("SMTP", "127.0.0.1:" + Providers.SmtpPort, extras: extras);
            QueueItem item = Item("ann@x.test,bob@x.test", cc: "cc@x.test", body: "<img src=\"cid:1_Logo\" />Hello {{User_Unsubscribe_Link}}");
            item.InlineImages = "[{\"ContentID\":\"1_Logo\",\"Link\":\"" + Providers.HttpUrl + "/logo.png\"}]";
            Send(item);

            var mail = Assert.Single(Providers.Messages);
            Assert.Equal(("mailer", "pa55", "noreply@galravia.test"), (mail.Username, mail.Password, mail.Sender));
            // Both To addresses and the CC address become recipients of a single SMTP message, To
            // first.
            Assert.Equal(new[] { "ann@x.test", "bob@x.test", "cc@x.test" }, mail.Recipients);
            var message = MimeMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(mail.Data)));
            Assert.Equal("Welcome", message.Subject);
            var log = Assert.Single(Logs());
            // The HTML body ends with the unsubscribe token after "Hello ". It must decrypt to the
            // single log row's @LogCode, and the log's @Response must end with the server's
            // queued-as id.
            Assert.Equal(Unsubscribed(message.HtmlBody.Split("Hello ")[1].Trim()), log["@LogCode"].ToString());
            Assert.EndsWith("queued as " + mail.Id, (string)log["@Response"]);
            // The only HTTP request fetches the inline image from its link; the image goes as a part under its content ID.
            var fetched = Assert.Single(Providers.Requests);
            Assert.Equal(("GET", "/logo.png"), (fetched.Method, fetched.Path));
            var image = (MimePart)Assert.Single(message.BodyParts, p => p.ContentId == "1_Logo");
            // The image part's content holds the id of the one fetched request, which ties the
            // part to that fetch.
            Assert.Contains("\"id\":\"" + fetched.Id + "\"", new StreamReader(image.Content.Open()).ReadToEnd());
        }

        [Theory]
        [InlineData("Twilio", "+911111,+922222", "+911111|+922222")]
        [InlineData("Chat360", "+911111,+922222", "911111|922222")]
        [InlineData("RouteMobile", "911111", "911111")]
        public void ANumberBasedProviderSendsOncePerNumber(string provider, string to, string sent)
        {
            Provider(provider, Providers.HttpUrl + "/" + provider, mode: "WhatsApp");
            Send(Item(to));

            var requests = Providers.Requests;
            Assert.Equal(sent.Split('|'), requests.Select(r => r.Form.GetValueOrDefault("To") ?? r.Form.GetValueOrDefault("destination") ?? r.Json.GetProperty("phone").GetString()));
            Assert.Equal(sent.Split('|'), Logs().Select(l => (string)l["@To"]));
            Assert.Single(Logs().Select(l => l["@LogCode"]).Distinct());
            if (provider == "Twilio")
                Assert.Equal("Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("key-1:secret-1")), requests[0].Headers["Authorization"]);
            if (provider == "Chat360")
                Assert.Equal("WhatsApp", requests[0].Json.GetProperty("country_code").GetString());
        }

        [Theory]
        [InlineData("SendGrid", "", "")]
        [InlineData("Twilio", "", "cc@x.test")]
        public void AMessageWithNoRecipientIsLoggedAsInvalidRecipients(string provider, string to, string cc)
        {
            // No request goes out and one log row reads Invalid recipients, with no fail flag; in
            // the second case a CC address alone is not enough.
            Provider(provider, Providers.HttpUrl);
            Send(Item(to, cc));
            Assert.Empty(Providers.Requests);
            Assert.Equal("Invalid recipients", Assert.Single(Logs())["@Response"]);
            Assert.Empty(FailFlags());
        }

        [Fact]
        public void TheInAppNotificationIsStoredThroughItsProcedure()
        {
            // With a null endpoint no HTTP request is made. The in-app procedure gets user 42,
            // Domain, the subject and the log's own @LogCode, and its body holds the token after
            // "Hello ". Its NOTIFIED answer becomes the log's @Response.
            Provider("Galravia Infosystems Private Limited", null);
            Send(Item("ann@x.test"));

            var stored = Db.Calls.Single(c => c.Procedure == "Communication.USP_AddInAppNotification").Parameters;
            var log = Assert.Single(Logs());
            Assert.Equal((42L, Domain, "Welcome", log["@LogCode"]), ((long)stored["@Ref_User_ID"], (long)stored["@Ref_Domain_ID"], (string)stored["@Subject"], stored["@LogCode"]));
            Assert.Equal(Unsubscribed(((string)stored["@Body"])["Hello ".Length..]), log["@LogCode"].ToString());
            Assert.Equal("NOTIFIED", log["@Response"]);
            Assert.Empty(Providers.Requests);
        }

        [Fact]
        public void AnUnfilledPlaceholderGoesOnlyToTheLogAddressedToSupport()
        {
            Provider("SendGrid", Providers.HttpUrl);
            // {{Name}} has no value, so nothing is sent. The fail flag carries ProcessCode from
            // Extras and Invalid Mail Body, and the one log row goes To support, CC manager and
            // BCC developer from Item.
            Send(Item("ann@x.test", body: "Hi {{Name}} {{User_Unsubscribe_Link}}"));

            Assert.Empty(Providers.Requests);
            Assert.Equal((ProcessCode, "Invalid Mail Body"), ((Guid)FailFlags().Single()["@ProcessCode"], (string)FailFlags().Single()["@ExceptionMessage"]));
            var log = Assert.Single(Logs());
            Assert.Equal(("support@galravia.test", "manager@galravia.test", "dev@galravia.test", "Invalid Mail Body"),
                ((string)log["@To"], (string)log["@CC"], (string)log["@BCC"], (string)log["@Response"]));
        }

        [Theory]
        [InlineData("Default Recipients", "a@x.test,b@x.test|P:p@y.test", "a@x.test,b@x.test")]
        [InlineData("Either OR", "P:p@y.test", "p@y.test")]
        [InlineData("Single email TO Multiple IDs", "a@x.test,b@x.test|P:p@y.test", "a@x.test,b@x.test,p@y.test")]
        [InlineData("Separate email TO Multiple IDs", "a@x.test,b@x.test|P:p@y.test", "a@x.test;b@x.test;p@y.test")]
        public void RecipientsFollowTheDomainsEmailStrategy(string strategy, string to, string messages)
        {
            Provider("MailGun", Providers.HttpUrl);
            Send(Item(to, strategy: strategy));

            Assert.Equal(messages.Split(';'), Providers.Requests.Select(r => r.Form["to"]));
            // Each request's html token must decrypt to its own log row's @LogCode, in order, and
            // no two rows share a code.
            Assert.Equal(Providers.Requests.Select(r => Unsubscribed(r.Form["html"]["Hello ".Length..])), Logs().Select(l => l["@LogCode"].ToString()));
            Assert.Equal(Logs().Count, Logs().Select(l => l["@LogCode"]).Distinct().Count());
        }

        [Fact]
        public void FailuresAreLoggedOrFlaggedAndAnUnknownProviderSendsNothing()
        {
            // A send to this endpoint fails, yet leaves one log row with a non-empty @Response and
            // no fail flag.
            Provider("MailGun", "http://127.0.0.1:1/unreachable");
            Send(Item("ann@x.test"));
            Assert.False(string.IsNullOrEmpty((string)Assert.Single(Logs())["@Response"]));
            Assert.Empty(FailFlags());

            Provider("MailGun", Providers.HttpUrl);
            // To "P" has no colon, and the test expects Either OR to stop with an
            // index-out-of-range message in one fail flag and no log row. After that, a provider
            // name Send doesn't recognise sends nothing and logs nothing.
            Send(Item("P", strategy: "Either OR"));
            Assert.Equal("Index was outside the bounds of the array.", Assert.Single(FailFlags())["@ExceptionMessage"]);
            Assert.Empty(Logs());

            Provider("CarrierPigeon", Providers.HttpUrl);
            Send(Item("ann@x.test"));
            Assert.Empty(Providers.Requests);
            Assert.Empty(Logs());
        }
    }
}
