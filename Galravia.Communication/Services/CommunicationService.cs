/*
 * Sends one queue item per call through an email, push, SMS, WhatsApp or in-app channel. Each
 * public method builds the provider's content and headers and hands them to Post, which wraps the
 * HTTP POST in a delegate; SMTP and in-app sends build their delegate directly. Deliver runs the
 * delegate, stores its answer or exception message in item.Response and writes the log row through
 * AddInLogs. Only after that does it rethrow, so a failure inside the delegate is logged before it
 * reaches the caller. All instances share one static HttpClient for sends and image downloads,
 * while each database call makes its own helper from the configuration and the connection name.
 */
using System.Data;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Text;
using Galravia.API.DataHelper.DataHelper;
using Galravia.Communication.Models.Configuration;
using Galravia.Communication.Models.Domain;
using Galravia.Communication.Models.Queue;
using MailKit.Net.Smtp;
using MailKit.Security;
using Microsoft.Extensions.Configuration;
using MimeKit;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Galravia.Communication.Services
{
    /// <summary>
    /// Delivers a queue item through its provider. The provider's endpoint is APIDetail.API and its
    /// credentials APIKey and SecretKey (SMTP: the login from Extras when there is one). Each send puts
    /// the provider's answer (or the error) in item.Response and logs the outcome under the log code
    /// through [Communication].[USP_AddInLogs]; a failure is thrown after its log only with throwOnError.
    /// Number-based providers take the one number in item.To. The email providers carry the item's
    /// inline images (the body's cid: references) in the form each one's API takes inline files.
    /// </summary>
    public class CommunicationService : IDisposable
    {
        /// <summary>
        /// Shared by every instance and thread; headers go on each request, so nothing
        /// provider-specific is set on the client itself.
        /// </summary>
        private static readonly HttpClient http = new HttpClient();
        /// <summary>
        /// Leaves null members out of JSON bodies, so an empty CC (Emails gives null) sends no cc
        /// property at all.
        /// </summary>
        private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
        private readonly IConfiguration configuration;
        private readonly string connectionName;

        /// <param name="connectionName">The connection the logs go to; empty for the default one.</param>
        public CommunicationService(IConfiguration configuration, string connectionName)
        {
            this.configuration = configuration;
            this.connectionName = connectionName;
        }

        #region Email

        /// <summary>
        /// The message building, the image downloads and the connection all run inside Deliver, so
        /// any of their failures becomes the logged response.
        /// </summary>
        public void SendFromSMTP(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) => Deliver(item, logCode, throwOnError, () =>
        {
            BodyBuilder body = new BodyBuilder { HtmlBody = item.Body };
            foreach (var image in Images(item.InlineImages) ?? [])
            {
                // The ContentId equals the image id, so src="cid:id" in the HTML resolves to this
                // resource.
                body.LinkedResources.Add(image.Id, image.Bytes, ContentType.Parse(image.Type)).ContentId = image.Id;
            }
            // A null subject is sent as an empty one.
            MimeMessage message = new MimeMessage { Subject = item.Subject ?? "", Body = body.ToMessageBody() };
            message.From.Add(MailboxAddress.Parse(item.From));
            // An empty or missing list adds no recipients; an address that MailboxAddress cannot
            // parse throws and fails the send.
            message.To.AddRange((Addresses(item.To) ?? []).Select(MailboxAddress.Parse));
            message.Cc.AddRange((Addresses(item.CC) ?? []).Select(MailboxAddress.Parse));
            message.Bcc.AddRange((Addresses(item.BCC) ?? []).Select(MailboxAddress.Parse));
            // API is "host:port" or "smtp://host:port"; the port defaults to 25.
            Uri server = new Uri(commAPIDetail.API.Contains("://") ? commAPIDetail.API : "smtp://" + commAPIDetail.API);
            // The login from Extras wins over APIKey and SecretKey field by field; with no user
            // name the connection stays unauthenticated.
            string user = commAPIDetail.SMTPDetails?.Username ?? commAPIDetail.APIKey;
            string password = commAPIDetail.SMTPDetails?.Password ?? commAPIDetail.SecretKey;
            using SmtpClient client = new SmtpClient();
            // Auto uses SSL on connect for port 465 and STARTTLS when the server offers it on
            // other ports.
            client.Connect(server.Host, server.Port > 0 ? server.Port : 25, SecureSocketOptions.Auto);
            if (!string.IsNullOrEmpty(user))
            {
                client.Authenticate(user, password ?? "");
            }
            // The server's reply to the sent message becomes the logged response.
            string answer = client.Send(message);
            client.Disconnect(true);
            return answer;
        });

        /// <summary>A form; with inline images a multipart one, each image an "inline" file named by its content ID.</summary>
        public void SendFromMailgun(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, (Func<HttpContent>)(() =>
            {
                // Post calls this builder inside the delivery. Null values are dropped, so an item
                // without CC or tags sends no cc or o:tag field.
                Dictionary<string, string> form = Form(("from", item.From), ("to", item.To), ("cc", item.CC), ("bcc", item.BCC), ("subject", item.Subject), ("html", item.Body), ("o:tag", item.Tags));
                var images = Images(item.InlineImages);
                // Without inline images a URL-encoded form is enough; with them the same fields go
                // as multipart parts.
                if (images == null)
                {
                    return new FormUrlEncodedContent(form);
                }
                MultipartFormDataContent multipart = new MultipartFormDataContent();
                foreach (var field in form)
                {
                    multipart.Add(new StringContent(field.Value), field.Key);
                }
                foreach (var image in images)
                {
                    // Each image is a part named "inline" whose file name is the content id that
                    // the body's cid: references use.
                    multipart.Add(new ByteArrayContent(image.Bytes) { Headers = { ContentType = MediaTypeHeaderValue.Parse(image.Type) } }, "inline", image.Id);
                }
                return multipart;
            }), Basic("api", commAPIDetail.APIKey));

        /// <summary>
        /// The JSON message sets saveToSentItems to false, and inline images become attachments
        /// flagged isInline with contentId equal to the image id. Empty address lists become null
        /// and are left out. The InlineImages text is parsed when this object is built, before the
        /// delivery, while each download happens as Post serializes it.
        /// </summary>
        public void SendFromAzure(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, new
            {
                message = new
                {
                    subject = item.Subject,
                    body = new { contentType = "HTML", content = item.Body },
                    from = new { emailAddress = new { address = item.From } },
                    toRecipients = Addresses(item.To)?.Select(a => new { emailAddress = new { address = a } }),
                    ccRecipients = Addresses(item.CC)?.Select(a => new { emailAddress = new { address = a } }),
                    bccRecipients = Addresses(item.BCC)?.Select(a => new { emailAddress = new { address = a } }),
                    attachments = Images(item.InlineImages)?.Select(i => new Dictionary<string, object>
                    {
                        ["@odata.type"] = "#microsoft.graph.fileAttachment", ["name"] = i.Id, ["contentType"] = i.Type,
                        ["contentBytes"] = Convert.ToBase64String(i.Bytes), ["contentId"] = i.Id, ["isInline"] = true
                    })
                },
                saveToSentItems = false
            }, ("Authorization", "Bearer " + commAPIDetail.APIKey));

        /// <summary>
        /// One personalization carries all the recipients; images go as attachments with
        /// disposition inline and content_id set, fetched as the body is serialized.
        /// </summary>
        public void SendFromSendGrid(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, new
            {
                personalizations = new[] { new { to = Emails(item.To), cc = Emails(item.CC), bcc = Emails(item.BCC) } },
                from = new { email = item.From },
                subject = item.Subject,
                content = new[] { new { type = "text/html", value = item.Body } },
                attachments = Images(item.InlineImages)?.Select(i => new { content = Convert.ToBase64String(i.Bytes), type = i.Type, filename = i.Id, disposition = "inline", content_id = i.Id })
            }, ("Authorization", "Bearer " + commAPIDetail.APIKey));

        /// <summary>
        /// Only the addresses, subject and HTML body are sent, with the key in an api_key header.
        /// </summary>
        public void SendFromPepipost(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, new
            {
                from = new { email = item.From },
                subject = item.Subject,
                content = new[] { new { type = "html", value = item.Body } },
                personalizations = new[] { new { to = Emails(item.To), cc = Emails(item.CC), bcc = Emails(item.BCC) } }
            }, ("api_key", commAPIDetail.APIKey));

        /// <summary>
        /// The To list becomes the recipient ids and the body the message text; the subject is not
        /// sent.
        /// </summary>
        public void SendFromCMWorkplace(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError,
                new { recipient = new { ids = Addresses(item.To) }, message = new { text = item.Body } },
                ("Authorization", "Bearer " + commAPIDetail.APIKey));

        #endregion

        #region Push

        /// <summary>
        /// app_id comes from SecretKey, and the Authorization value is "Basic " plus APIKey as
        /// stored, not encoded by Basic. Data goes as JSON when it parses, else as text.
        /// </summary>
        public void SendFromOneSignal(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, new
            {
                app_id = commAPIDetail.SecretKey,
                include_player_ids = Addresses(item.To),
                headings = new { en = item.Subject },
                contents = new { en = item.Body },
                url = item.PN_DeepLink,
                data = Data(item.Data)
            }, ("Authorization", "Basic " + commAPIDetail.APIKey));

        /// <summary>
        /// to is the whole To string, unsplit, and the key travels as "key=" plus APIKey.
        /// </summary>
        public void SendFromFirebase(QueueItem item, APIDetail commAPIDetails, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetails, logCode, throwOnError, new
            {
                to = item.To,
                notification = new { title = item.Subject, body = item.Body, click_action = item.PN_DeepLink },
                data = Data(item.Data)
            }, ("Authorization", "key=" + commAPIDetails.APIKey));

        #endregion

        #region SMS

        /// <summary>
        /// Credentials go as HTTP Basic over APIKey:SecretKey; the rest is a URL-encoded form.
        /// </summary>
        public void SendFromTwilio(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, Form(("To", item.To), ("From", item.From), ("Body", item.Body)),
                Basic(commAPIDetail.APIKey, commAPIDetail.SecretKey));

        /// <summary>
        /// The key travels in the form itself, with no headers. Unicode is always sent as its
        /// number, while EntityID and DLT_Template_ID are sent only when set.
        /// </summary>
        public void SendFromOTPZone(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, Form(("apikey", commAPIDetail.APIKey), ("sender", item.From), ("mobile", item.To),
                ("message", item.Body), ("unicode", item.Unicode.ToString()), ("entityid", item.EntityID), ("templateid", item.DLT_Template_ID)));

        /// <summary>
        /// A null allowedCountryCode drops the country field, as Form drops any null value.
        /// </summary>
        public void SendFromDoveSoft(QueueItem item, APIDetail commAPIDetail, Guid logCode, string allowedCountryCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, Form(("key", commAPIDetail.APIKey), ("sender", item.From), ("to", item.To), ("text", item.Body),
                ("country", allowedCountryCode), ("unicode", item.Unicode.ToString()), ("entityid", item.EntityID), ("templateid", item.DLT_Template_ID)));

        /// <summary>
        /// Unicode 1 selects Unicode_Text and any other value TEXT; the answer is asked for as
        /// JSON.
        /// </summary>
        public void SendFromGupShup(QueueItem item, APIDetail commAPIDetail, Guid logCode, string allowedCountryCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, Form(("userid", commAPIDetail.APIKey), ("password", commAPIDetail.SecretKey), ("method", "SendMessage"),
                ("send_to", item.To), ("msg", item.Body), ("msg_type", item.Unicode == 1 ? "Unicode_Text" : "TEXT"), ("country", allowedCountryCode),
                ("principalEntityId", item.EntityID), ("dltTemplateId", item.DLT_Template_ID), ("format", "json")));

        /// <summary>
        /// APIKey and SecretKey serve as the user name and password fields.
        /// </summary>
        public void SendFromBSES(QueueItem item, APIDetail commAPIDetail, Guid logCode, string allowedCountryCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, Form(("username", commAPIDetail.APIKey), ("password", commAPIDetail.SecretKey), ("from", item.From),
                ("to", item.To), ("text", item.Body), ("country", allowedCountryCode), ("entityid", item.EntityID), ("templateid", item.DLT_Template_ID)));

        /// <summary>
        /// Unicode 1 maps to type "2" and anything else to "0".
        /// </summary>
        public void SendFromRouteMobile(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, Form(("username", commAPIDetail.APIKey), ("password", commAPIDetail.SecretKey), ("source", item.From),
                ("destination", item.To), ("message", item.Body), ("type", item.Unicode == 1 ? "2" : "0"), ("entityid", item.EntityID), ("tempid", item.DLT_Template_ID)));

        /// <summary>
        /// The login fields carry APIKey and SecretKey; this sender does not send Unicode.
        /// </summary>
        public void SendFromNetCore(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, Form(("feedid", commAPIDetail.APIKey), ("password", commAPIDetail.SecretKey), ("senderid", item.From),
                ("To", item.To), ("Text", item.Body), ("entityid", item.EntityID), ("templateid", item.DLT_Template_ID)));

        public void SendFromAclMobile(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, Form(("userid", commAPIDetail.APIKey), ("pass", commAPIDetail.SecretKey), ("from", item.From),
                ("to", item.To), ("text", item.Body), ("entityid", item.EntityID), ("templateid", item.DLT_Template_ID)));

        /// <summary>
        /// Only the API key authenticates, and the number field takes item.To as it is.
        /// </summary>
        public void SendFromWizhcomm(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, Form(("apikey", commAPIDetail.APIKey), ("senderid", item.From), ("number", item.To),
                ("message", item.Body), ("entityid", item.EntityID), ("templateid", item.DLT_Template_ID)));

        #endregion

        #region WhatsApp

        /// <summary>
        /// Here throwOnError comes before allowedCountryCode, the reverse of the SMS senders; the
        /// client id and secret travel as headers of their own.
        /// </summary>
        public void SendFromMuleSoft(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError, string allowedCountryCode) =>
            Post(item, commAPIDetail, logCode, throwOnError, new { to = item.To, from = item.From, countryCode = allowedCountryCode, message = item.Body },
                ("client_id", commAPIDetail.APIKey), ("client_secret", commAPIDetail.SecretKey));

        /// <summary>
        /// The Authorization value is Basic plus APIKey as stored, and the data object carries the
        /// text.
        /// </summary>
        public void SendFromInterakt(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError, string allowedCountryCode) =>
            Post(item, commAPIDetail, logCode, throwOnError, new { countryCode = allowedCountryCode, phoneNumber = item.To, type = "Text", data = new { message = item.Body } },
                ("Authorization", "Basic " + commAPIDetail.APIKey));

        public void SendFromKapture(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError) =>
            Post(item, commAPIDetail, logCode, throwOnError, new { to = item.To, message = item.Body },
                ("Authorization", "Bearer " + commAPIDetail.APIKey));

        /// <summary>
        /// country_code carries allowedCountryCode; a null one is left out of the JSON.
        /// </summary>
        public void SendFromChat360(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError, string allowedCountryCode) =>
            Post(item, commAPIDetail, logCode, throwOnError, new { phone = item.To, country_code = allowedCountryCode, message = item.Body },
                ("Authorization", "Bearer " + commAPIDetail.APIKey));

        /// <summary>
        /// The key goes in a custom header of its own rather than in Authorization.
        /// </summary>
        public void SendFromMayTapi(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError, string allowedCountryCode) =>
            Post(item, commAPIDetail, logCode, throwOnError, new { to_number = item.To, country_code = allowedCountryCode, type = "text", message = item.Body },
                ("x-maytapi-key", commAPIDetail.APIKey));

        public void SendFromWaultiMate(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError, string allowedCountryCode) =>
            Post(item, commAPIDetail, logCode, throwOnError, new { number = item.To, country_code = allowedCountryCode, message = item.Body },
                ("Authorization", "Bearer " + commAPIDetail.APIKey));

        #endregion

        #region In-app

        /// <summary>
        /// Stores the notification for the user through [Communication].[USP_AddInAppNotification];
        /// what the procedure answers is the response.
        /// </summary>
        public void SendInAppNotification(QueueItem item, Guid logCode, bool throwOnError) => Deliver(item, logCode, throwOnError, () =>
        {
            // The same logCode is stored with the notification and, through Deliver, with the log
            // row that follows.
            DBParameterCollection param = new DBParameterCollection
            {
                new DBParameter("@Queue_Code", item.Queue_Code, DbType.Guid),
                new DBParameter("@LogCode", logCode, DbType.Guid),
                new DBParameter("@Ref_Domain_ID", item.Ref_Domain_ID, DbType.Int64),
                new DBParameter("@Ref_User_ID", item.Ref_User_ID, DbType.Int64),
                new DBParameter("@To", item.To, DbType.String),
                new DBParameter("@Event_Identifier", item.EventIdentifier, DbType.String),
                new DBParameter("@Template_Identifier", item.TemplateIdentifier, DbType.String),
                new DBParameter("@Subject", item.Subject, DbType.String),
                new DBParameter("@Body", item.Body, DbType.String),
                new DBParameter("@PN_DeepLink", item.PN_DeepLink, DbType.String),
                new DBParameter("@Data", item.Data, DbType.String),
                new DBParameter("@Tags", item.Tags, DbType.String)
            };
            // A null scalar becomes an empty string, which is then logged as the response.
            return Convert.ToString(Helper().ExecuteScalar("[Communication].[USP_AddInAppNotification]", param, CommandType.StoredProcedure));
        });

        #endregion

        #region Delivery and logs

        /// <summary>
        /// Posts the content to the provider's endpoint: a form for a field list, the content a
        /// function builds, JSON for anything else, with the given headers. The answer is the
        /// response text, led by the status code when the provider refused.
        /// </summary>
        private void Post(QueueItem item, APIDetail commAPIDetail, Guid logCode, bool throwOnError, object content, params (string Name, string Value)[] headers) =>
            Deliver(item, logCode, throwOnError, () =>
            {
                using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, commAPIDetail.API)
                {
                    Content = content is Dictionary<string, string> form ? new FormUrlEncodedContent(form) : content is Func<HttpContent> build ? build()
                        : new StringContent(JsonConvert.SerializeObject(content, jsonSettings), Encoding.UTF8, "application/json")
                };
                // The content was chosen in this order: a field dictionary is form-encoded, a
                // Func<HttpContent> is called now inside the delivery, and anything else is
                // serialized as UTF-8 JSON.
                foreach (var header in headers)
                {
                    // Values are added unparsed, so forms like "key=..." are kept; a name that
                    // belongs to content headers is refused and skipped without error.
                    request.Headers.TryAddWithoutValidation(header.Name, header.Value);
                }
                using HttpResponseMessage response = http.Send(request);
                // The body is read whatever the status, so an error answer is kept too.
                string answer = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                // Status 401 with body "bad key" gives "401 bad key". A refusal returns normally
                // and throws nothing, so throwOnError does not act on a bad status.
                return response.IsSuccessStatusCode ? answer : (int)response.StatusCode + " " + answer;
            });

        private void Deliver(QueueItem item, Guid logCode, bool throwOnError, Func<string> send)
        {
            // The exception is captured rather than rethrown at once so the log is written first;
            // the later Throw keeps the original stack trace.
            ExceptionDispatchInfo failure = null;
            try
            {
                item.Response = send();
            }
            catch (Exception ex)
            {
                item.Response = ex.Message;
                failure = ExceptionDispatchInfo.Capture(ex);
            }
            // Runs after success and failure alike; with throwOnError false, a failure shows only
            // in item.Response and in this log.
            AddInLogs(item, logCode);
            if (throwOnError)
            {
                failure?.Throw();
            }
        }

        /// <summary>
        /// The delivery log row, with the parameters the data-access layer's AddInLogs sends.
        /// </summary>
        private void AddInLogs(QueueItem item, Guid logCode)
        {
            // Every log row is created by "System" and mirrors the item after the send, including
            // the Response just set.
            DBParameterCollection param = new DBParameterCollection
            {
                new DBParameter("@Queue_Code", item.Queue_Code, DbType.Guid),
                new DBParameter("@Event_Identifier", item.EventIdentifier, DbType.String),
                new DBParameter("@Template_Identifier", item.TemplateIdentifier, DbType.String),
                new DBParameter("@From", item.From, DbType.String),
                new DBParameter("@To", item.To, DbType.String),
                new DBParameter("@CC", item.CC, DbType.String),
                new DBParameter("@BCC", item.BCC, DbType.String),
                new DBParameter("@Subject", item.Subject, DbType.String),
                new DBParameter("@Body", item.Body, DbType.String),
                new DBParameter("@Attachment", item.Attachment, DbType.String),
                new DBParameter("@PN_DeepLink", item.PN_DeepLink, DbType.String),
                new DBParameter("@Data", item.Data, DbType.String),
                new DBParameter("@Tags", item.Tags, DbType.String),
                new DBParameter("@InlineImages", item.InlineImages, DbType.String),
                new DBParameter("@ScheduledOn", item.ScheduledOn, DbType.String),
                new DBParameter("@TestMode", item.TestMode, DbType.String),
                new DBParameter("@RecipientVariables", item.RecipientVariables, DbType.String),
                new DBParameter("@Extras", item.Extras, DbType.String),
                new DBParameter("@Communication_Mode", item.Communication_Mode, DbType.Guid),
                new DBParameter("@Ref_Domain_ID", item.Ref_Domain_ID, DbType.Int64),
                new DBParameter("@CreatedBy", "System", DbType.String),
                new DBParameter("@Response", item.Response, DbType.String),
                new DBParameter("@LogCode", logCode, DbType.Guid)
            };
            Helper().ExecuteNonQuery("[Communication].[USP_AddInLogs]", param, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Makes a new helper on each call, on the default connection when connectionName is null
        /// or empty.
        /// </summary>
        private MSSqlDBHelper Helper() => string.IsNullOrEmpty(connectionName) ? new MSSqlDBHelper(configuration) : new MSSqlDBHelper(configuration, connectionName);

        /// <summary>The addresses of a comma-separated list, or null when it has none.</summary>
        private static string[] Addresses(string list)
        {
            string[] addresses = (list ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            return addresses.Length > 0 ? addresses : null;
        }

        /// <summary>
        /// Wraps each address as {email}, or gives null when the list is empty.
        /// </summary>
        private static object Emails(string list) => Addresses(list)?.Select(a => new { email = a });

        /// <summary>
        /// Null values are left out; names must be distinct, since ToDictionary throws on a repeat.
        /// </summary>
        private static Dictionary<string, string> Form(params (string Name, string Value)[] fields) =>
            fields.Where(f => f.Value != null).ToDictionary(f => f.Name, f => f.Value);

        /// <summary>
        /// Basic("api", "k") gives "Basic " plus the Base64 of "api:k".
        /// </summary>
        private static (string, string) Basic(string user, string password) =>
            ("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));

        /// <summary>
        /// The item's inline images (InlineImages: a JSON list of InlineImage), each fetched from its Link
        /// as it is enumerated, so within the delivery; null when there are none.
        /// </summary>
        private static IEnumerable<(string Id, string Type, byte[] Bytes)> Images(string inlineImages) =>
            string.IsNullOrEmpty(inlineImages) ? null : JsonConvert.DeserializeObject<List<InlineImage>>(inlineImages).Select(image =>
            {
                using HttpResponseMessage response = http.Send(new HttpRequestMessage(HttpMethod.Get, image.Link)).EnsureSuccessStatusCode();
                using MemoryStream bytes = new MemoryStream();
                // Runs per image each time the sequence is enumerated, so a second pass downloads
                // again, and a non-success status throws and fails the send. The text [] yields an
                // empty sequence, not null, so SendFromMailgun then sends a multipart form with no
                // files.
                response.Content.ReadAsStream().CopyTo(bytes);
                // The media type comes from the response header and defaults to
                // application/octet-stream; the id is ContentID.
                return (image.ContentID, response.Content.Headers.ContentType?.MediaType ?? "application/octet-stream", bytes.ToArray());
            });

        /// <summary>The item's data as JSON when it is JSON, else as the text.</summary>
        private static object Data(string data)
        {
            try
            {
                // Blank text gives null, which jsonSettings then leaves out; {"id":5} goes on as
                // an object and 5 as a number.
                return string.IsNullOrWhiteSpace(data) ? null : JToken.Parse(data);
            }
            catch (JsonReaderException)
            {
                // Text that is not JSON, such as hello, is sent as a plain string.
                return data;
            }
        }

        #endregion

        /// <summary>
        /// Nothing to release: the HttpClient is static and shared by every instance.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
