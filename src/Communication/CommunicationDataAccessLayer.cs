/*
 * Turns a user's pending direct communication events into rendered messages, hands each
 * recipient's copy to a delivery provider, and records outcomes in SQL Server through stored
 * procedures. SendCommunicationToUser loads the pending events. GetProcessedEvents renders each
 * event across the audience's languages from a five-table dataset. Send splits the recipients by
 * the domain's email strategy, fills the per-recipient unsubscribe link and dispatches by the API
 * detail's provider name. Every database call builds a new helper from the shared configuration,
 * and a single QueueItem object is rewritten for each recipient in turn.
 */
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using Galravia.API.DataAccessLayer;
using Galravia.API.DataAccessLayer.Common;
using Galravia.API.DataHelper;
using Galravia.API.Model.Communication;
using Galravia.API.Security;
using Galravia.Communication.Models.Configuration;
using Galravia.Communication.Models.Domain;
using Galravia.Communication.Models.Queue;
using Galravia.Communication.Services;

namespace Galravia.API.DataAccessLayer.Communication
{
    /// <summary>
    /// The class holds only the injected configuration and keeps no per-call state. Every method
    /// opens its own database helper or service from that configuration, so the public methods can
    /// be called in any order. The static constructor below runs before the type is first used.
    /// </summary>
    public class CommunicationDataAccessLayer : IDisposable
    {
        #region Properties
        /// <summary>
        /// Every stored-procedure call reads this configuration, and each CommunicationService and
        /// the chat service receive it. The constructor sets it once and nothing replaces it later.
        /// </summary>
        private IConfiguration configuration;

        #region User Identity
        public static class UserIdentity
        {
            public static readonly Dictionary<string, string> Identity = new Dictionary<string, string>();
        }
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// A static constructor runs once per process before the type is first touched. The handler
        /// below is therefore added a single time, however many instances are created.
        /// </summary>
        static CommunicationDataAccessLayer()
        {
            // The handler goes onto the process-wide ServicePointManager and returns true only
            // when the certificate check reported SslPolicyErrors.None. A name mismatch, an
            // untrusted chain or a missing certificate makes the connection fail.
            ServicePointManager.ServerCertificateValidationCallback +=
                (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// The constructor stores the configuration without reading it. No database work happens
        /// until a public method is called.
        /// </summary>
        public CommunicationDataAccessLayer(IConfiguration iconfiguration)
        {
            configuration = iconfiguration;
        }

        #endregion

        #region Public Method
        /// <summary>
        /// Sends one event to one user. Each pending row returned by USP_GetDirectEventsForUser is
        /// rendered by GetProcessedEvents, enriched with the domain's settings and passed to Send
        /// as a one-item list. Rows are handled one after another, so an exception in a later row
        /// leaves the earlier rows already dispatched.
        /// </summary>
        public void SendCommunicationToUser(string eventIdentifier, long userID, long domainID, string userCode)
        {
            List<ReadyToProcess> readyToProcess = new List<ReadyToProcess>();
            try
            {
                // GetUserPendingDirectEvents returns an empty list, not null, when the procedure
                // yields no rows. An event with nothing pending therefore produces no work and no
                // log entry.
                readyToProcess = GetUserPendingDirectEvents(eventIdentifier, userID, domainID, userCode).ToList();

                if (readyToProcess != null && readyToProcess.Count > 0)
                {
                    foreach (ReadyToProcess item in readyToProcess)
                    {
                        bool isInternationalSMSAllowed = false;
                        string domainName = string.Empty;
                        // These defaults apply when the domain has no settings row or reading the
                        // row fails. The defaults are international SMS off, an empty domain name,
                        // the "Default Recipients" strategy and an empty encryption key for the
                        // unsubscribe link.
                        string emailStrategy = "Default Recipients";
                        string encryptionKey = string.Empty;
                        // Rendering happens before the settings are read. GetProcessedEvents may
                        // already have written a fail flag for an empty body or leftover
                        // placeholders, and the event is still sent below if it has a
                        // communication mode.
                        ProcessedEvent processedEvent = GetProcessedEvents(item);

                        // The settings table is disposed once the four values are copied out. No
                        // reference to it may outlive this block.
                        using (DataTable dt = GetDomainGlobalSettings(item.DomainID))
                        {
                            try
                            {
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    // Only the first row is read. Fields are copied in order, and
                                    // the empty catch keeps whatever was assigned before a
                                    // failure. For example, if IsInternationalSMSAllowed is NULL,
                                    // Field<bool> throws, domainName keeps the value just read and
                                    // the other three fields keep their defaults.
                                    domainName = dt.Rows[0].Field<string>("DomainName");
                                    isInternationalSMSAllowed = dt.Rows[0].Field<bool>("IsInternationalSMSAllowed");
                                    emailStrategy = dt.Rows[0].Field<string>("EmailStrategy");
                                    encryptionKey = dt.Rows[0].Field<string>("EncryptionKey");
                                }

                            }
                            catch
                            {

                            }
                        }

                        // When no language produced a row, GetProcessedEvents returns a fresh
                        // ProcessedEvent whose Communication_Mode is Guid.Empty. This check skips
                        // such events, and nothing is logged for them here.
                        if (processedEvent.Communication_Mode != Guid.Empty)
                        {
                            // A new list is built per event, so each Send call handles exactly one
                            // item. Queue_Code is a fresh Guid each time and becomes the queue
                            // code of any row that AddInLogs writes.
                            IList<QueueItem> queueItem = new List<QueueItem>();

                            // Subject and Body collapse doubled single quotes. "''''" is replaced
                            // first and then "''", so "it''''s" and "don''t" both end with a
                            // single quote. Reversing the order would turn "''''" into "''" and
                            // leave it doubled. Subject may be blank and then becomes empty. Body
                            // has no null check, so a null Body throws and leaves through the
                            // rethrowing catch.
                            queueItem.Add(new QueueItem
                            {
                                APIDetails_Code = processedEvent.APIDetail_code,
                                Queue_Code = Guid.NewGuid(),
                                EventIdentifier = processedEvent.EventIdentifier,
                                TemplateIdentifier = processedEvent.TemplateIdentifier,
                                Communication_Mode = processedEvent.Communication_Mode,
                                From = processedEvent.From,
                                To = processedEvent.To,
                                CC = processedEvent.CC,
                                BCC = processedEvent.BCC,
                                Subject = string.IsNullOrWhiteSpace(processedEvent.Subject) ? string.Empty : processedEvent.Subject.Replace("''''", "'").Replace("''", "'"),
                                Body = processedEvent.Body.Replace("''''", "'").Replace("''", "'"),
                                Attachment = processedEvent.Attachment,
                                PN_DeepLink = processedEvent.PN_DeepLink,
                                Data = processedEvent.Data,
                                Tags = processedEvent.Tags,
                                InlineImages = processedEvent.InlineImages,
                                ScheduledOn = processedEvent.ScheduledOn,
                                TestMode = processedEvent.TestMode,
                                RecipientVariables = processedEvent.RecipientVariables,
                                Extras = processedEvent.ProcessCode.ToString(),
                                Ref_Domain_ID = processedEvent.Ref_Domain_ID,
                                IsInternationalSMSAllowed = isInternationalSMSAllowed,
                                ResponsibleDeveloper = processedEvent.ResponsibleDeveloper,
                                SupportEmailID = processedEvent.SupportEmailID,
                                SupportManager = processedEvent.SupportManager,
                                DomainName = domainName,
                                EmailStrategy = emailStrategy,
                                EncryptionKey = encryptionKey,
                                EntityID = processedEvent.EntityID,
                                Unicode = processedEvent.Unicode,
                                DLT_Template_ID = processedEvent.DLT_Template_ID,
                                Ref_User_ID = processedEvent.Ref_User_ID,
                                MessageType = ""
                            });

                            // Extras carries the event's ProcessCode as text, and Send parses it
                            // back with Guid.TryParse to flag the process when the body still
                            // holds placeholders. Send is synchronous, so each event finishes
                            // dispatching before the next event is rendered.
                            Send(queueItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the whole loop and propagates to the caller. This includes
                // errors from rendering and from Send's API lookup. Events dispatched before the
                // failure stay sent.
                throw ex;
            }
        }

        /// <summary>
        /// For each queue item, Send loads the API detail and expands the recipients according to
        /// the item's email strategy. For every resulting recipient set it fills the unsubscribe
        /// link, checks the body and recipients, and calls the provider matched by name. The same
        /// QueueItem is overwritten per recipient, so afterwards its To, CC, BCC, Body and Response
        /// describe only the last recipient processed.
        /// </summary>
        public void Send(IList<QueueItem> queueItem)
        {
            // Items are handled in list order; SendCommunicationToUser passes a one-item list.
            foreach (QueueItem item in queueItem)
            {
                var APIDetailCode = item.APIDetails_Code;
                // The lookup sits outside the try below, so a database error here escapes Send and
                // stops the remaining items. When the code has no row, GetAPIDetails returns a
                // default APIDetail rather than null. That object passes this check, and its null
                // ServiceProvider matches no provider name.
                var commAPIDetail = GetAPIDetails(item.APIDetails_Code);

                if (commAPIDetail != null)
                {
                    try
                    {

                        // Mode holds the ModeName column of the API detail. Several message
                        // branches pass it on as the allowedCountryCode argument.
                        var mode = commAPIDetail.Mode;

                        // GetRecipient fills officialAddress for each of its four known strategy
                        // names. It adds personalAddress only for the separate-email strategy. For
                        // any other strategy string both addresses stay null, tolist stays empty,
                        // and the item is neither sent nor logged.
                        Recipient recipient = GetRecipient(item.To, item.CC, item.BCC, item.EmailStrategy, item.From, item.Ref_Domain_ID);

                        // The original body is kept because item.Body is overwritten for every
                        // recipient below. Each recipient's substitution starts again from this
                        // template, so one recipient's unsubscribe link never reaches the next
                        // recipient.
                        string strHTMLBody = item.Body;

                        List<ToCcBcc> tolist = new List<ToCcBcc>();

                        if (item.EmailStrategy == "Separate email TO Multiple IDs")
                        {
                            if (recipient.officialAddress != null)
                            {
                                // When the official To list is empty, for example because every To
                                // address was personal, Split returns one empty string. That
                                // produces an entry with an empty To, which the loop below logs as
                                // "Invalid recipients".
                                string[] offaddress = recipient.officialAddress.To.Split(',');

                                foreach (string address in offaddress)
                                {
                                    tolist.Add(new ToCcBcc
                                    {
                                        To = address
                                    });
                                }

                            }

                            if (recipient.personalAddress != null)
                            {
                                string[] pera = recipient.personalAddress.To.Split(',');

                                foreach (string address in pera)
                                {
                                    tolist.Add(new ToCcBcc
                                    {
                                        To = address
                                    });
                                }
                            }
                        }
                        else
                        {
                            // The other strategies send one message per address set. The official
                            // set and, if present, the personal set are added whole, keeping their
                            // comma-joined To, CC and BCC.
                            if (recipient.officialAddress != null)
                            {
                                tolist.Add(recipient.officialAddress);
                            }

                            if (recipient.personalAddress != null)
                            {
                                tolist.Add(recipient.personalAddress);
                            }

                        }

                        // Each pass rewrites the shared item's recipients and body, so anything
                        // the provider call or AddInLogs reads must be set inside this loop.
                        // logCode is new per recipient. The same value is encrypted into the
                        // unsubscribe link, written by AddInLogs and handed to the provider call.
                        foreach (ToCcBcc tolists in tolist)
                        {
                            var logCode = Guid.NewGuid();

                            // Blank values become empty strings, so the all-empty check further
                            // down treats null and whitespace-only addresses alike.
                            if (!String.IsNullOrWhiteSpace(tolists.To))
                            {
                                item.To = tolists.To;
                            }
                            else
                            {
                                item.To = string.Empty;
                            }

                            if (!string.IsNullOrWhiteSpace(tolists.CC))
                            {
                                item.CC = tolists.CC;
                            }
                            else
                            {
                                item.CC = string.Empty;
                            }

                            if (!string.IsNullOrWhiteSpace(tolists.BCC))
                            {
                                item.BCC = tolists.BCC;
                            }
                            else
                            {
                                item.BCC = string.Empty;
                            }


                            // The log code is encrypted with the domain's key and then URL-encoded
                            // three times, so each escape is escaped twice more. For example, a
                            // '+' in the cipher text becomes "%2b", then "%252b", then "%25252b".
                            // The key comes from GetDomainGlobalSettings and is empty when no
                            // settings row was read.
                            string unsubscribe_link = HttpUtility.UrlEncode(HttpUtility.UrlEncode(HttpUtility.UrlEncode(ClsEncryption.EncryptString(logCode.ToString(), item.EncryptionKey))));

                            // Only this placeholder is filled per recipient; every other key was
                            // replaced when the event was rendered.
                            var keyValuePair =
                                 new Dictionary<string, string>
                                 {
                                        {"{{User_Unsubscribe_Link}}", unsubscribe_link}

                                 };

                            // Keys are joined into the pattern without escaping. The braces stay
                            // literal because .NET reads a '{' that does not start a valid
                            // quantifier as an ordinary character. The pattern therefore matches
                            // the exact text {{User_Unsubscribe_Link}}.
                            string strRegex = "(?<placeholder>" + string.Join("|", keyValuePair.Keys) + ")";

                            // This stays Guid.Empty unless Extras parses as a Guid. It is used
                            // only for the invalid-body fail flag.
                            Guid logCodeExtras = Guid.Empty;

                            // The evaluator looks up the matched text. A match is one of the
                            // dictionary's own keys because the pattern is built from them.
                            // ExplicitCapture keeps only the named group.
                            item.Body =
                                Regex.Replace(strHTMLBody, strRegex,
                                    (Match m) => keyValuePair[m.Groups["placeholder"].Value],
                                    RegexOptions.ExplicitCapture);

                            // If both "{{" and "}}" are still present, some placeholder was not
                            // filled during rendering. Such a body never goes to a provider. The
                            // process is flagged, the recipients are replaced by the support
                            // address, support manager and responsible developer, and only a log
                            // row is written.
                            if (!string.IsNullOrWhiteSpace(item.Body) && item.Body.Contains("{{") && item.Body.Contains("}}"))
                            {
                                item.Response = "Invalid Mail Body";

                                // Extras holds the process code only for items built by
                                // SendCommunicationToUser. If it does not parse, no fail flag is
                                // written and only the log row remains.
                                if (Guid.TryParse(item.Extras, out logCodeExtras))
                                {
                                    UpdateFailFlag(logCodeExtras, item.Response);
                                }

                                // These values come from the pending-event row. The next loop pass
                                // overwrites To, CC and BCC again from its own entry.
                                item.To = item.SupportEmailID;

                                item.CC = item.SupportManager;

                                item.BCC = item.ResponsibleDeveloper;

                                // The log row stores the body after substitution and the support
                                // recipients, not the recipients the message was meant for.
                                AddInLogs(item, logCode);

                            }
                            else if (string.IsNullOrEmpty(item.To) && string.IsNullOrEmpty(item.CC) && string.IsNullOrEmpty(item.BCC))
                            {
                                // This branch is reached when the entry has no To, CC or BCC at
                                // all. The message is logged with this response instead of being
                                // sent.
                                item.Response = "Invalid recipients";

                                AddInLogs(item, logCode);
                            }
                            else
                            {
                                // Provider names are compared ignoring case. A name that matches
                                // no branch falls through, so that recipient is neither sent nor
                                // logged. Each branch creates its own CommunicationService from
                                // the configuration and an empty second argument, and disposes it
                                // when the call returns.
                                if (string.Equals(commAPIDetail.ServiceProvider, "MailGun", StringComparison.OrdinalIgnoreCase))
                                {
                                    using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                    {
                                        // Branches like this one pass the full comma-joined To, CC
                                        // and BCC in a single call, together with the shared item
                                        // and this recipient's log code.
                                        communicationService.SendFromMailgun(item: item, commAPIDetail, logCode, false);
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "MicrosoftOffice365", StringComparison.OrdinalIgnoreCase))
                                {
                                    using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                    {
                                        communicationService.SendFromAzure(item: item, commAPIDetail, logCode, false);
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "SendGrid", StringComparison.OrdinalIgnoreCase))
                                {
                                    using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                    {
                                        communicationService.SendFromSendGrid(item: item, commAPIDetail, logCode, false);
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "OTPZone", StringComparison.OrdinalIgnoreCase))
                                {
                                    // Branches that send to one address at a time first require a
                                    // To value. An entry with only CC or BCC passed the earlier
                                    // check but is logged as "Invalid recipients" here.
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            // One provider call is made per comma-separated
                                            // address, and all calls share this recipient's
                                            // logCode, so several sends are logged under one code.
                                            // Example: To "111,222" calls the provider with To
                                            // "111" and then "222", and item.To is left as "222"
                                            // afterwards.
                                            foreach (string to in item.To.Split(','))
                                            {
                                                // item.To is overwritten before each call because
                                                // the provider method reads the address from the
                                                // shared item.
                                                item.To = to;
                                                communicationService.SendFromOTPZone(item: item, commAPIDetail, logCode, false);
                                            }
                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "SMTP", StringComparison.OrdinalIgnoreCase))
                                {
                                    using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                    {
                                        communicationService.SendFromSMTP(item: item, commAPIDetail, logCode, false);
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "Galravia Infosystems Private Limited", StringComparison.OrdinalIgnoreCase))
                                {
                                    using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                    {
                                        // This branch calls SendInAppNotification without the API
                                        // detail. Only the provider name of commAPIDetail decides
                                        // that this path is taken.
                                        communicationService.SendInAppNotification(item: item, logCode, false);
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "DoveSoft", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                // The mode name loaded with the API detail goes in
                                                // as allowedCountryCode.
                                                communicationService.SendFromDoveSoft(item: item, commAPIDetail, logCode, allowedCountryCode: mode, false);
                                            }

                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "GupShup", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                communicationService.SendFromGupShup(item: item, commAPIDetail, logCode, allowedCountryCode: mode, false);
                                            }

                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "BSES", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                communicationService.SendFromBSES(item: item, commAPIDetail, logCode, allowedCountryCode: mode, false);
                                            }

                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "OneSignal", StringComparison.OrdinalIgnoreCase))
                                {
                                    // This branch hands the whole To list to one call and does not
                                    // check for an empty To first.
                                    using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                    {
                                        communicationService.SendFromOneSignal(item: item, commAPIDetail, logCode, false);
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "Pepipost", StringComparison.OrdinalIgnoreCase))
                                {
                                    using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                    {
                                        communicationService.SendFromPepipost(item: item, commAPIDetail, logCode, false);
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "RouteMobile", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                communicationService.SendFromRouteMobile(item: item, commAPIDetail, logCode, false);
                                            }

                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "NetCore", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                communicationService.SendFromNetCore(item: item, commAPIDetail, logCode, false);
                                            }

                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "AclMobile", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                communicationService.SendFromAclMobile(item: item, commAPIDetail, logCode, false);
                                            }

                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "Wizhcomm", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                communicationService.SendFromWizhcomm(item: item, commAPIDetail, logCode, false);
                                            }

                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "Twilio", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                communicationService.SendFromTwilio(item: item, commAPIDetail, logCode, false);
                                            }

                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "CMWorkplace", StringComparison.OrdinalIgnoreCase))
                                {
                                    using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                    {
                                        communicationService.SendFromCMWorkplace(item: item, commAPIDetail, logCode, false);
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "Firebase", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                communicationService.SendFromFirebase(item: item, commAPIDetails: commAPIDetail, logCode, false);
                                            }
                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "MuleSoft", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                // Here the flag comes before allowedCountryCode,
                                                // which is passed by name. The positional order
                                                // differs from the earlier branches, but the values
                                                // are the same.
                                                communicationService.SendFromMuleSoft(item: item, commAPIDetail, logCode, false, allowedCountryCode: mode);
                                            }
                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "Interakt", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                communicationService.SendFromInterakt(item: item, commAPIDetail, logCode, false, allowedCountryCode: mode);
                                            }
                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "Kapture", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to;
                                                communicationService.SendFromKapture(item: item, commAPIDetail, logCode, false);
                                            }
                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "Chat360", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                // The '+' is stripped from each address before the
                                                // call, so "+15550100" is sent as "15550100". The
                                                // next two branches do the same.
                                                item.To = to.Replace("+", "");
                                                communicationService.SendFromChat360(item: item, commAPIDetail, logCode, false, allowedCountryCode: mode);
                                            }
                                        }
                                    }

                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "MayTapi", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to.Replace("+", "");
                                                communicationService.SendFromMayTapi(item: item, commAPIDetail, logCode, false, allowedCountryCode: mode);
                                            }
                                        }
                                    }
                                }
                                else if (string.Equals(commAPIDetail.ServiceProvider, "waultimate", StringComparison.OrdinalIgnoreCase))
                                {
                                    if (string.IsNullOrWhiteSpace(item.To))
                                    {
                                        item.Response = "Invalid recipients";

                                        AddInLogs(item, logCode);
                                    }
                                    else
                                    {
                                        using (CommunicationService communicationService = new CommunicationService(configuration, ""))
                                        {
                                            foreach (string to in item.To.Split(','))
                                            {
                                                item.To = to.Replace("+", "");
                                                communicationService.SendFromWaultiMate(item: item, commAPIDetail, logCode, false, allowedCountryCode: mode);
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception for this queue item stops its remaining recipients. The
                        // error is recorded under a newly generated code rather than the item's
                        // process code. The loop then continues with the next item. UpdateFailFlag
                        // swallows its own errors, so nothing escapes from this handler.
                        UpdateFailFlag(Guid.NewGuid(), ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Reads one API configuration by code through USP_GetAPIDetails and maps the first
        /// returned row. An empty result gives a default APIDetail with null strings and empty
        /// codes, never null. Exceptions from the query or the mapping propagate unchanged.
        /// </summary>
        public APIDetail GetAPIDetails(Guid apiCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection param = new DataHelper.DataHelper.DBParameterCollection();

                DataHelper.DataHelper.DBParameter dbParam = new DataHelper.DataHelper.DBParameter(
                                                                        name: "@APICode",
                                                                        value: apiCode, type: DbType.Guid,
                                                                        direction: ParameterDirection.Input
                                                                        );
                param.Add(dbParam);

                DataHelper.DataHelper.MSSqlDBHelper sqlHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                var APIDetail = new APIDetail();

                using (DataTable dt = sqlHelper.ExecuteDataTable(
                                                                "[Communication].[USP_GetAPIDetails]",
                                                                param,
                                                                CommandType.StoredProcedure
                                                                ))
                {
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // All rows are mapped before FirstOrDefault picks the first one. A NULL in
                        // a non-nullable column such as Sequence, IsExtraColumnUsed or
                        // Ref_Domain_ID in any row makes Field<T> throw. API_KEY and Secret_Key
                        // are decrypted with the row's own DecryptionKey when present, and become
                        // null when empty or NULL. SMTPDetails is filled only for the SMTP
                        // provider with IsExtraColumnUsed set; it is parsed from Extras with the
                        // same key.
                        APIDetail = dt.AsEnumerable().Select(row => new APIDetail
                        {
                            APIDetails_Code = row.Field<Guid>("APIDetails_Code"),
                            Mode_Code = row.Field<Guid>("Communication_Mode_Code"),
                            Mode = row.Field<string>("ModeName"),
                            TenantID = row.Field<string>("TenantID"),
                            ServiceProvider = row.Field<string>("ServiceProvider"),
                            API = row.Field<string>("API"),
                            APIKey = string.IsNullOrEmpty(row.Field<string>("API_KEY")) ? null : ClsEncryption.DecryptString(row.Field<string>("API_KEY"), row.Field<string>("DecryptionKey")),
                            SecretKey = string.IsNullOrEmpty(row.Field<string>("Secret_Key")) ? null : ClsEncryption.DecryptString(row.Field<string>("Secret_Key"), row.Field<string>("DecryptionKey")),
                            Extras = row.Field<string>("Extras"),
                            Sequence = row.Field<int>("Sequence"),
                            IsExtraColumnUsed = row.Field<bool>("IsExtraColumnUsed"),
                            Ref_Domain_ID = row.Field<long>("Ref_Domain_ID"),
                            SMTPDetails = string.Equals(row.Field<string>("ServiceProvider"), "SMTP", StringComparison.OrdinalIgnoreCase) &&
                                                        row.Field<bool>("IsExtraColumnUsed") ?
                                                        APIDetail.GetSMTPDetails(row.Field<string>("Extras"), row.Field<string>("DecryptionKey")) : null,
                            division = row.Field<string>("division"),
                            subDivisionId = row.Field<string>("subDivisionId")
                        }).ToList().FirstOrDefault();
                    }
                }
                return APIDetail;
            }
            catch
            {
                throw;
            }
        }

        private Recipient GetRecipient(string to, string cc, string bcc, string emailStrategy, string from, long domainID)
        {
            Recipient recipient = new Recipient();

            ToCcBcc officialAddress = new ToCcBcc();

            ToCcBcc personalAddress = new ToCcBcc();

            if (string.Equals(emailStrategy, "Default Recipients", StringComparison.OrdinalIgnoreCase))
            {
                if (!string.IsNullOrWhiteSpace(to))
                {
                    var toEmail = new List<string>();

                    var toEmailP = new List<string>();

                    foreach (var row in to.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {
                                    if (!string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase)
                                        && !string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && toEmailP.IndexOf(r) == -1 && toEmail.IndexOf(r) == -1)
                                            {
                                                toEmail.Add(r);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    officialAddress.To = string.Join(",", toEmail);
                }

                // CC and BCC follow the To rules, each with its own duplicate lists, so one
                // address can appear in both To and CC.
                if (!string.IsNullOrWhiteSpace(cc))
                {
                    var ccEmail = new List<string>();

                    var ccEmailP = new List<string>();

                    foreach (var row in cc.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {
                                    if (!string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase)
                                        && !string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && ccEmailP.IndexOf(r) == -1 && ccEmail.IndexOf(r) == -1)
                                            {
                                                ccEmail.Add(r);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    officialAddress.CC = string.Join(",", ccEmail);
                }

                if (!string.IsNullOrWhiteSpace(bcc))
                {
                    var bccEmail = new List<string>();

                    var bccEmailP = new List<string>();

                    foreach (var row in bcc.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {
                                    if (!string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase)
                                        && !string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && bccEmailP.IndexOf(r) == -1 && bccEmail.IndexOf(r) == -1)
                                            {
                                                bccEmail.Add(r);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    officialAddress.BCC = string.Join(",", bccEmail);
                }

                recipient.officialAddress = officialAddress;
            }
            else if (string.Equals(emailStrategy, "Either OR", StringComparison.OrdinalIgnoreCase))
            {
                if (!string.IsNullOrWhiteSpace(to))
                {
                    var toEmail = new List<string>();

                    var toEmailP = new List<string>();
                    foreach (var row in to.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {
                                    if (string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (!string.IsNullOrWhiteSpace(s.Split(':')[1]))
                                        {
                                            foreach (var r in s.Split(':')[1].Split(','))
                                            {
                                                if (!string.IsNullOrEmpty(r) && toEmailP.IndexOf(r) == -1 && toEmail.IndexOf(r) == -1)
                                                {
                                                    toEmailP.Add(r);
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && toEmailP.IndexOf(r) == -1 && toEmail.IndexOf(r) == -1)
                                            {
                                                toEmail.Add(r);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The fallback is chosen per field, so To may fall back to personal addresses
                    // while CC keeps its official ones.
                    if (toEmail.Count == 0)
                    {
                        officialAddress.To = string.Join(",", toEmailP);
                    }
                    else
                    {
                        officialAddress.To = string.Join(",", toEmail);
                    }
                }

                if (!string.IsNullOrWhiteSpace(cc))
                {
                    var ccEmail = new List<string>();

                    var ccEmailP = new List<string>();

                    foreach (var row in cc.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {
                                    if (string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (!string.IsNullOrWhiteSpace(s.Split(':')[1]))
                                        {
                                            foreach (var r in s.Split(':')[1].Split(','))
                                            {
                                                if (!string.IsNullOrEmpty(r) && ccEmailP.IndexOf(r) == -1 && ccEmail.IndexOf(r) == -1)
                                                {
                                                    ccEmailP.Add(r);
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && ccEmailP.IndexOf(r) == -1 && ccEmail.IndexOf(r) == -1)
                                            {
                                                ccEmail.Add(r);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (ccEmail.Count == 0)
                    {
                        officialAddress.CC = string.Join(",", ccEmailP);
                    }
                    else
                    {
                        officialAddress.CC = string.Join(",", ccEmail);
                    }
                }

                if (!string.IsNullOrWhiteSpace(bcc))
                {
                    var bccEmail = new List<string>();

                    var bccEmailP = new List<string>();

                    foreach (var row in bcc.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {
                                    if (string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (!string.IsNullOrWhiteSpace(s.Split(':')[1]))
                                        {
                                            foreach (var r in s.Split(':')[1].Split(','))
                                            {
                                                if (!string.IsNullOrEmpty(r) && bccEmailP.IndexOf(r) == -1 && bccEmail.IndexOf(r) == -1)
                                                {
                                                    bccEmailP.Add(r);
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && bccEmailP.IndexOf(r) == -1 && bccEmail.IndexOf(r) == -1)
                                            {
                                                bccEmail.Add(r);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (bccEmail.Count == 0)
                    {
                        officialAddress.BCC = string.Join(",", bccEmailP);
                    }
                    else
                    {
                        officialAddress.BCC = string.Join(",", bccEmail);
                    }
                }

                recipient.officialAddress = officialAddress;
            }
            else if (string.Equals(emailStrategy, "Single email TO Multiple IDs", StringComparison.OrdinalIgnoreCase))
            {
                if (!string.IsNullOrWhiteSpace(to))
                {
                    var toEmail = new List<string>();

                    var toEmailP = new List<string>();

                    foreach (var row in to.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {
                                    if (string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (!string.IsNullOrWhiteSpace(s.Split(':')[1]))
                                        {
                                            foreach (var r in s.Split(':')[1].Split(','))
                                            {
                                                if (!string.IsNullOrEmpty(r) && toEmailP.IndexOf(r) == -1 && toEmail.IndexOf(r) == -1)
                                                {
                                                    toEmail.Add(r);
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && toEmailP.IndexOf(r) == -1 && toEmail.IndexOf(r) == -1)
                                            {
                                                toEmail.Add(r);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // toEmailP receives nothing in this branch, so Concat adds nothing and the
                    // order is the order of appearance.
                    officialAddress.To = string.Join(",", toEmail.Concat(toEmailP));
                }

                if (!string.IsNullOrWhiteSpace(cc))
                {
                    var ccEmail = new List<string>();

                    var ccEmailP = new List<string>();

                    foreach (var row in cc.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {
                                    if (string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (!string.IsNullOrWhiteSpace(s.Split(':')[1]))
                                        {
                                            foreach (var r in s.Split(':')[1].Split(','))
                                            {
                                                if (!string.IsNullOrEmpty(r) && ccEmailP.IndexOf(r) == -1 && ccEmail.IndexOf(r) == -1)
                                                {
                                                    ccEmail.Add(r);
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && ccEmailP.IndexOf(r) == -1 && ccEmail.IndexOf(r) == -1)
                                            {
                                                ccEmail.Add(r);
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }

                    officialAddress.CC = string.Join(",", ccEmail.Concat(ccEmailP));
                }

                if (!string.IsNullOrWhiteSpace(bcc))
                {
                    var bccEmail = new List<string>();

                    var bccEmailP = new List<string>();

                    foreach (var row in bcc.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {
                                    if (string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (!string.IsNullOrWhiteSpace(s.Split(':')[1]))
                                        {
                                            foreach (var r in s.Split(':')[1].Split(','))
                                            {
                                                if (!string.IsNullOrEmpty(r) && bccEmailP.IndexOf(r) == -1 && bccEmail.IndexOf(r) == -1)
                                                {
                                                    bccEmail.Add(r);
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && bccEmailP.IndexOf(r) == -1 && bccEmail.IndexOf(r) == -1)
                                            {
                                                bccEmail.Add(r);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    officialAddress.BCC = string.Join(",", bccEmail.Concat(bccEmailP));
                }

                recipient.officialAddress = officialAddress;
            }
            else if (string.Equals(emailStrategy, "Separate email TO Multiple IDs", StringComparison.OrdinalIgnoreCase))
            {
                if (!string.IsNullOrWhiteSpace(to))
                {
                    var toEmail = new List<string>();

                    var toEmailP = new List<string>();

                    foreach (var row in to.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {
                                    if (string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (!string.IsNullOrWhiteSpace(s.Split(':')[1]))
                                        {
                                            foreach (var r in s.Split(':')[1].Split(','))
                                            {
                                                if (!string.IsNullOrEmpty(r) && toEmailP.IndexOf(r) == -1 && toEmail.IndexOf(r) == -1)
                                                {
                                                    toEmailP.Add(r);
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && toEmailP.IndexOf(r) == -1 && toEmail.IndexOf(r) == -1)
                                            {
                                                toEmail.Add(r);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Either joined list may be empty. An empty personal To alone does not cause
                    // the personal set to be attached.
                    officialAddress.To = string.Join(",", toEmail);

                    personalAddress.To = string.Join(",", toEmailP);
                }

                if (!string.IsNullOrWhiteSpace(cc))
                {
                    var ccEmail = new List<string>();

                    var ccEmailP = new List<string>();

                    foreach (var row in cc.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {

                                    if (string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (!string.IsNullOrWhiteSpace(s.Split(':')[1]))
                                        {
                                            foreach (var r in s.Split(':')[1].Split(','))
                                            {
                                                if (!string.IsNullOrEmpty(r) && ccEmailP.IndexOf(r) == -1 && ccEmail.IndexOf(r) == -1)
                                                {
                                                    ccEmailP.Add(r);
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && ccEmailP.IndexOf(r) == -1 && ccEmail.IndexOf(r) == -1)
                                            {
                                                ccEmail.Add(r);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    officialAddress.CC = string.Join(",", ccEmail);

                    personalAddress.CC = string.Join(",", ccEmailP);
                }

                if (!string.IsNullOrWhiteSpace(bcc))
                {
                    var bccEmail = new List<string>();

                    var bccEmailP = new List<string>();

                    foreach (var row in bcc.Split('~'))
                    {
                        if (!string.IsNullOrWhiteSpace(row))
                        {
                            foreach (var s in row.Split('|'))
                            {
                                if (!string.IsNullOrWhiteSpace(s))
                                {
                                    if (string.Equals(s.Split(':')[0], "P", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrWhiteSpace(s.Split(':')[1]))
                                    {
                                        foreach (var r in s.Split(':')[1].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && bccEmailP.IndexOf(r) == -1 && bccEmail.IndexOf(r) == -1)
                                            {
                                                bccEmailP.Add(r);
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(s.Split(':')[0]))
                                    {
                                        foreach (var r in s.Split(':')[0].Split(','))
                                        {
                                            if (!string.IsNullOrEmpty(r) && bccEmailP.IndexOf(r) == -1 && bccEmail.IndexOf(r) == -1)
                                            {
                                                bccEmail.Add(r);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    officialAddress.BCC = string.Join(",", bccEmail);

                    personalAddress.BCC = string.Join(",", bccEmailP);
                }

                recipient.officialAddress = officialAddress;

                // The personal set is attached only when at least one of its fields is non-empty.
                // Send therefore adds a personal entry only when personal addresses were found.
                if ((!string.IsNullOrEmpty(personalAddress.To) || !string.IsNullOrEmpty(personalAddress.CC) || !string.IsNullOrEmpty(personalAddress.BCC)))
                {
                    recipient.personalAddress = personalAddress;
                }
            }

            // For a strategy string matching none of the four names, both addresses are still null
            // here.
            return recipient;
        }

        /// <summary>
        /// Renders one pending event into a single ProcessedEvent. For each audience language, in
        /// Sequence order, it loads the five-table dataset and fills the simple, repeated-table and
        /// signature placeholders. It can also move img sources to inline content IDs, then keeps
        /// the result. Afterwards all language bodies are joined into the first event and a footer
        /// is added. The method changes readyToProcess and writes a fail flag when the final body
        /// is empty or still holds placeholders.
        /// </summary>
        public ProcessedEvent GetProcessedEvents(ReadyToProcess readyToProcess, string userCode = "")
        {
            DataSet dataSet;
            // The signature lives outside the language loop. A language whose table 3 has no rows
            // keeps the signature text read for the previous language.
            string signature = string.Empty;
            string strRegex;
            // objectType starts empty and is set to "Communication Service" whenever a language's
            // simple keys are substituted. At the end it chooses the footer style.
            string objectType = "";
            Dictionary<string, string> keyCSSPair;
            ProcessedEvent processedEvent = new ProcessedEvent();
            List<ProcessedEvent> processedEvents = new List<ProcessedEvent>();
            IList<KeyValuePair> keyValuePairs = new List<KeyValuePair>();
            IList<GroupedKeyValuePair> tableKeyValuePairs = new List<GroupedKeyValuePair>();
            IList<KeyValuePair> signatureKeys = new List<KeyValuePair>();
            // Inline images from every language accumulate here, so the list serialized at the end
            // covers all the concatenated bodies.
            IList<InlineImage> inlineImages = new List<InlineImage>();
            IList<InlineImage> emailImages = new List<InlineImage>();
            var audienceLanguages = new List<AudienceLanguage>();
            // Declared with an ignore-case comparer, but each later assignment replaces it with a
            // ToDictionary result that uses the default case-sensitive comparer.
            var stringDictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var emdedImageDictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string localTableBody = string.Empty;
            // Entries are keyed by table number and shared across languages. The cut pass sets
            // every index from 1 to rowCount before the grouped pass of the same language reads
            // them.
            Dictionary<int, string> localTableBodies = new Dictionary<int, string>();
            string tableRowBody = string.Empty;
            int rowIndex = 0;
            int rowCount = 0;
            Guid processCode1 = Guid.Empty;

            try
            {
                inlineImages = new List<InlineImage>();

                DataTable dtLanguageCount;

                int iteration = 0;

                // Each returned row gives a language ID and its Sequence. With no rows the loop
                // never runs, and the method reaches the fail-flag check with an empty
                // ProcessedEvent.
                dtLanguageCount = GetAudienceLanguage(readyToProcess);

                if (dtLanguageCount != null && dtLanguageCount.Rows.Count > 0)
                {
                    audienceLanguages = dtLanguageCount.AsEnumerable().Select(row => new AudienceLanguage
                    {
                        Language_ID = row.Field<long>("Ref_Language_ID"),
                        Sequence = row.Field<int>("Sequence")

                    }).ToList();
                }

                // Ordering by Sequence fixes the order in which bodies are concatenated. It also
                // fixes which rendered event, the one at position 0, supplies the subject,
                // recipients and codes.
                foreach (var lang in audienceLanguages.OrderBy(x => x.Sequence).ToList())
                {
                    processedEvent = new ProcessedEvent();

                    iteration = iteration + 1;

                    dataSet = null;

                    // readyToProcess is the caller's object, so after the call its language ID and
                    // DeleteEntry are those of the last language.
                    readyToProcess.Language_ID = lang.Language_ID;

                    // With three languages the procedure receives DeleteEntry false, false, true.
                    // A single language gets true on its only call.
                    if (iteration == audienceLanguages.Count)
                    {
                        readyToProcess.DeleteEntry = true;
                    }
                    else
                    {
                        readyToProcess.DeleteEntry = false;
                    }

                    // The empty catch below swallows any error for one language, such as duplicate
                    // keys, a missing column or a malformed image value. That language then
                    // contributes nothing, and the loop moves on.
                    try
                    {
                        string encryptionKey = string.Empty;

                        dataSet = GetProcessedEventDataSet(readyToProcess);

                        // The domain key decrypts values stored encrypted and encrypts values
                        // flagged with EncryptValue.
                        using (ClsCommon common = new ClsCommon(configuration))
                        {
                            encryptionKey = common.GetEncryptionKey(readyToProcess.DomainID);
                        }

                        // Exactly five tables are required: the event row, simple keys,
                        // repeated-table keys, the signature and signature keys. Any other shape,
                        // or no event row, skips the language without raising an error.
                        if (dataSet != null && dataSet.Tables.Count == 5 && dataSet.Tables[0].Rows.Count > 0)
                        {
                            // Only the first event row is used. IsAIApplied is read only when the
                            // column exists and defaults to false, so results without that column
                            // still map.
                            processedEvent = dataSet.Tables[0].AsEnumerable().Select(row => new ProcessedEvent
                            {
                                EventIdentifier = row.Field<string>("Event_Identifier"),
                                TemplateIdentifier = row.Field<string>("Template_Identifier"),
                                From = row.Field<string>("From"),
                                Password = row.Field<string>("Password"),
                                To = row.Field<string>("To"),
                                CC = row.Field<string>("CC"),
                                BCC = row.Field<string>("BCC"),
                                Subject = row.Field<string>("Subject"),
                                Body = row.Field<string>("Body"),
                                ObjectCount = row.Field<int>("ObjectCount"),
                                Attachment = row.Field<string>("Attachment"),
                                Data = row.Field<string>("Data"),
                                Tags = readyToProcess.Tags,
                                InlineImages = row.Field<string>("InlineImages"),
                                PN_DeepLink = row.Field<string>("PN_DeepLink"),
                                ScheduledOn = row.Field<string>("ScheduledOn"),
                                TestMode = row.Field<string>("TestMode"),
                                RecipientVariables = row.Field<string>("RecipientVariables"),
                                Extras = row.Field<string>("Extras"),
                                Ref_Domain_ID = row.Field<long>("Ref_Domain_ID"),
                                Communication_Mode = row.Field<Guid>("Communication_Mode"),
                                Ref_User_ID = row.Field<long>("Ref_User_ID"),
                                ContentType = row.Field<string>("ContentType"),
                                APIDetail_code = row.Field<Guid>("APIDetail_Code"),
                                IsEmbedImage = row.Field<bool>("IsEmbedImage"),
                                ProcessCode = row.Field<Guid>("ProcessCode"),
                                EntityID = row.Field<string>("EntityID"),
                                Unicode = row.Field<int>("Unicode"),
                                DLT_Template_ID = row.Field<string>("DLT_Template_ID"),
                                IsAIApplied = dataSet.Tables[0].Columns.Contains("IsAIApplied") ? row.Field<bool>("IsAIApplied") : false
                            }).ToList().FirstOrDefault();

                            //Local Body
                            if (dataSet.Tables[2].Rows.Count > 0)
                            {
                                // The rows are mapped only to find the highest TableNo; repeated
                                // tables are numbered from 1 to that value. For example, TableNo
                                // values 1 and 2 mean two templates are cut from the body.
                                rowCount = dataSet.Tables[2].AsEnumerable().Select(row => new GroupedKeyValuePair
                                {
                                    TableNo = row.Field<int>("TableNo"),
                                    RowNo = row.Field<int>("RowNo"),
                                    Key = row.Field<string>("Key"),
                                    Value = row.Field<string>("Value"),
                                    IsEmbeddedImage = row.Field<bool>("IsEmbeddedImage"),
                                    IsStaticKey = row.Field<bool>("IsStaticKey")
                                }).ToList().Max(row => row.TableNo);

                                for (int i = 1; i <= rowCount; i++)
                                {
                                    // BetweenStrings returns the inner tbody content of the
                                    // <data-each-i> block, or null when either tag pair is
                                    // missing. The template is replaced in the body by
                                    // {{localTableBody_i}} and kept for the grouped pass, which
                                    // fills it once per row.
                                    localTableBody = this.BetweenStrings(processedEvent.Body, i.ToString());

                                    if (!string.IsNullOrWhiteSpace(localTableBody))
                                    {
                                        // String.Replace swaps every occurrence of the template
                                        // text, so identical markup elsewhere in the body is
                                        // replaced too.
                                        processedEvent.Body = processedEvent.Body.Replace(localTableBody, "{{localTableBody_" + i.ToString() + "}}");
                                    }

                                    // The entry is stored even when it is null, so the grouped
                                    // pass finds a value for every index from 1 to rowCount.
                                    localTableBodies[i] = localTableBody;
                                }
                            }

                            //simple keys
                            if (dataSet.Tables[1].Rows.Count > 0)
                            {
                                // With EncryptValue off, the stored value is used as read, or
                                // decrypted first when IsKeyValueEncrypted is set. With
                                // EncryptValue on, the plain value is encrypted with the domain
                                // key and then URL-encoded once. The same domain key serves both
                                // directions.
                                keyValuePairs = dataSet.Tables[1].AsEnumerable().Select(row => new KeyValuePair
                                {
                                    Key = row.Field<string>("Key"),

                                    Value = !row.Field<bool>("EncryptValue") ?
                                            (!row.Field<bool>("IsKeyValueEncrypted") ? row.Field<string>("Value") :
                                            ClsEncryption.DecryptString(row.Field<string>("Value"), encryptionKey)) :
                                            HttpUtility.UrlEncode(
                                                ClsEncryption.EncryptString
                                                (!row.Field<bool>("IsKeyValueEncrypted") ? row.Field<string>("Value") :
                                                ClsEncryption.DecryptString(row.Field<string>("Value"), encryptionKey),
                                                encryptionKey)),
                                    CSS = row.Field<string>("css"),
                                    IsEmbeddedImage = row.Field<bool>("IsEmbeddedImage"),
                                    IsStaticKey = row.Field<bool>("IsStaticKey")
                                }).ToList();

                                // Embedded-image keys map to a cid reference instead of their
                                // value. With language 2, the static key "{{Logo Image}}" becomes
                                // "cid:2_Logo__Image", and the non-static value
                                // "banner~images/b.png" becomes "cid:2_banner". Duplicate keys
                                // make ToDictionary throw, which drops this language.
                                stringDictionary = keyValuePairs.ToDictionary(key =>
                                        key.Key,
                                    value =>
                                    value.IsEmbeddedImage ? value.IsStaticKey ?
                                    "cid:" + Convert.ToString(readyToProcess.Language_ID) + "_" + value.Key.Replace(" ", "__").Replace("{{", "").Replace("}}", "") : "cid:" + Convert.ToString(readyToProcess.Language_ID) + "_" + value.Value.Split('~')[0]

                                    : value.Value);

                                // Each key also gets a CSS placeholder: "{{Name}}" becomes
                                // "{{CSS_Name}}" and is replaced by that row's css text.
                                keyCSSPair = keyValuePairs.ToDictionary(key =>
                                        key.Key.Replace("{{", "{{CSS_"),
                                        value =>
                                        value.CSS);

                                // Images are produced only for embedded keys that have a value.
                                // Their ContentID is the cid reference above without "cid:", so
                                // the markup and the attachments line up. A non-static value needs
                                // '~' with the link after it. For example, "banner~images/b.png"
                                // gives ContentID "2_banner" and Link "images/b.png".
                                keyValuePairs.
                                Where(isEmbeddedImage => isEmbeddedImage.IsEmbeddedImage
                                && !string.IsNullOrEmpty(isEmbeddedImage.Value))
                                .Select(image => new InlineImage
                                {
                                    ContentID = image.IsStaticKey ?
                                    Convert.ToString(readyToProcess.Language_ID) + "_" + image.Key.Replace(" ", "__").Replace("{{", "").Replace("}}", "") : Convert.ToString(readyToProcess.Language_ID) + "_" + image.Value.Split('~')[0],

                                    Link = image.IsStaticKey ? image.Value : image.Value.Split('~')[1],
                                }).ToList().ForEach(item => inlineImages.Add(item));

                                // CSS placeholders are replaced before values, so a value
                                // placeholder inside inserted CSS text is still filled by the next
                                // pass. Keys enter the pattern unescaped, so any regex characters
                                // in a key act as regex syntax.
                                strRegex = @"(?<placeholder>" + string.Join("|", keyCSSPair.Keys) + ")";

                                processedEvent.Body =
                                    Regex.Replace(processedEvent.Body, strRegex,
                                        (Match m) => keyCSSPair[m.Groups["placeholder"].Value],
                                        RegexOptions.ExplicitCapture);

                                strRegex = @"(?<placeholder>" + string.Join("|", stringDictionary.Keys) + ")";

                                // When the AI flag is set, the subject and body keep their simple
                                // placeholders and objectType is left unchanged. Any placeholder
                                // still present at the end then causes the "invalid mail body."
                                // fail flag.
                                if (!processedEvent.IsAIApplied)
                                {
                                    // A null subject is treated as empty, so the result is an
                                    // empty string rather than null.
                                    processedEvent.Subject =
                    Regex.Replace(processedEvent.Subject ?? string.Empty, strRegex,
                        (Match m) => stringDictionary[m.Groups["placeholder"].Value],
                        RegexOptions.ExplicitCapture);

                                    processedEvent.Body =
                                        Regex.Replace(processedEvent.Body, strRegex,
                                            (Match m) => stringDictionary[m.Groups["placeholder"].Value],
                                            RegexOptions.ExplicitCapture);

                                    objectType = "Communication Service";
                                }
                            }

                            //Grouped keys
                            if (dataSet.Tables[2].Rows.Count > 0)
                            {
                                // Grouped keys carry TableNo and RowNo. Every embedded grouped key
                                // becomes an inline image, without the non-empty check that simple
                                // keys pass through.
                                tableKeyValuePairs = dataSet.Tables[2].AsEnumerable().Select(row => new GroupedKeyValuePair
                                {
                                    TableNo = row.Field<int>("TableNo"),
                                    RowNo = row.Field<int>("RowNo"),
                                    Key = row.Field<string>("Key"),
                                    Value = row.Field<string>("Value"),
                                    IsEmbeddedImage = row.Field<bool>("IsEmbeddedImage"),
                                    IsStaticKey = row.Field<bool>("IsStaticKey"),
                                    CSS = row.Field<string>("css")
                                }).ToList();

                                tableKeyValuePairs.
                                Where(isEmbeddedImage => isEmbeddedImage.IsEmbeddedImage)
                                .Select(image => new InlineImage
                                {
                                    ContentID = image.IsStaticKey ?
                                    Convert.ToString(readyToProcess.Language_ID) + "_" + image.Key.Replace(" ", "__").Replace("{{", "").Replace("}}", "") : Convert.ToString(readyToProcess.Language_ID) + "_" + image.Value.Split('~')[0],

                                    Link = image.IsStaticKey ? image.Value : image.Value.Split('~')[1],
                                }).ToList().ForEach(item => inlineImages.Add(item));

                                // Each table's template is repeated once per row number, from 1 up
                                // to that table's highest RowNo. With RowNo 1 to 3 the template
                                // appears three times, each copy filled from its own row's keys.
                                // Every number in between needs at least one key. An empty key set
                                // builds the pattern "(?<placeholder>)", whose empty match fails
                                // the dictionary lookup and drops the language. A table number
                                // with no rows makes Max throw.
                                for (int i = 1; i <= rowCount; i++)
                                {
                                    localTableBody = string.Empty;

                                    rowIndex = tableKeyValuePairs.Where(x => x.TableNo == i).ToList().Max(row => row.RowNo);

                                    for (int j = 1; j <= rowIndex; j++)
                                    {
                                        tableRowBody = string.Empty;

                                        // Every row starts from the same untouched template, so
                                        // values from one row never carry into the next.
                                        tableRowBody = localTableBodies[i];

                                        if (!string.IsNullOrWhiteSpace(tableRowBody))
                                        {
                                            stringDictionary = tableKeyValuePairs.Where(x => x.TableNo == i && x.RowNo == j).ToDictionary(key =>
                                                key.Key,
                                            value =>
                                              value.IsEmbeddedImage ? value.IsStaticKey ?
                                              "cid:" + Convert.ToString(readyToProcess.Language_ID) + "_" + value.Key.Replace(" ", "__").Replace("{{", "").Replace("}}", "") : "cid:" + Convert.ToString(readyToProcess.Language_ID) + "_" + value.Value.Split('~')[0]

                                              : value.Value);

                                            keyCSSPair = tableKeyValuePairs.Where(x => x.TableNo == i && x.RowNo == j).ToDictionary(key =>
                                                key.Key.Replace("{{", "{{CSS_"),
                                                value =>
                                                value.CSS);

                                            // The row's CSS placeholders go first, as in the
                                            // simple-key pass.
                                            strRegex = @"(?<placeholder>" + string.Join("|", keyCSSPair.Keys) + ")";

                                            tableRowBody =
                                                Regex.Replace(tableRowBody, strRegex,
                                                    (Match m) => keyCSSPair[m.Groups["placeholder"].Value],
                                                    RegexOptions.ExplicitCapture);
                                            strRegex = @"(?<placeholder>" + string.Join("|", stringDictionary.Keys) + ")";

                                            tableRowBody =
                                                Regex.Replace(tableRowBody, strRegex,
                                                    (Match m) => stringDictionary[m.Groups["placeholder"].Value],
                                                    RegexOptions.ExplicitCapture);
                                        }
                                        // When no template was cut for this table, nothing is
                                        // appended, and its placeholder was never inserted into
                                        // the body.
                                        localTableBody = localTableBody + tableRowBody;
                                    }

                                    // One Replace puts all filled rows back where the template
                                    // originally stood.
                                    processedEvent.Body = processedEvent.Body.Replace("{{localTableBody_" + i.ToString() + "}}",
                                        localTableBody);
                                }
                            }

                            //Signature
                            if (dataSet.Tables[3].Rows.Count > 0)
                            {
                                // Only the first signature row is used.
                                signature = dataSet.Tables[3].AsEnumerable().Select(row => row.Field<string>("Signature")).ToList().FirstOrDefault();
                            }

                            //Signature Simple Keys
                            if (dataSet.Tables[4].Rows.Count > 0)
                            {
                                // Signature keys are decrypted when stored encrypted but are never
                                // re-encrypted and carry no CSS. Only value placeholders are
                                // filled in the signature.
                                signatureKeys = dataSet.Tables[4].AsEnumerable().Select(row => new KeyValuePair
                                {
                                    Key = row.Field<string>("Key"),
                                    Value = !row.Field<bool>("IsKeyValueEncrypted") ? row.Field<string>("Value") : ClsEncryption.DecryptString(row.Field<string>("Value"), encryptionKey),
                                    IsEmbeddedImage = row.Field<bool>("IsEmbeddedImage"),
                                    IsStaticKey = row.Field<bool>("IsStaticKey")
                                }).ToList();

                                // Signature images use the same ContentID scheme as body keys. A
                                // static key used in both body and signature therefore adds the
                                // same ID twice to the inline list.
                                signatureKeys.
                           Where(isEmbeddedImage => isEmbeddedImage.IsEmbeddedImage)
                           .Select(image => new InlineImage
                           {
                               ContentID = image.IsStaticKey ?
                                Convert.ToString(readyToProcess.Language_ID) + "_" + image.Key.Replace(" ", "__").Replace("{{", "").Replace("}}", "") : Convert.ToString(readyToProcess.Language_ID) + "_" + image.Value.Split('~')[0],

                               Link = image.IsStaticKey ? image.Value : image.Value.Split('~')[1],
                           }).ToList().ForEach(item => inlineImages.Add(item));

                                stringDictionary = signatureKeys.ToDictionary(key =>
                                    key.Key,
                                    value =>
                                     value.IsEmbeddedImage ? value.IsStaticKey ?
                                "cid:" + Convert.ToString(readyToProcess.Language_ID) + "_" + value.Key.Replace(" ", "__").Replace("{{", "").Replace("}}", "") : "cid:" + Convert.ToString(readyToProcess.Language_ID) + "_" + value.Value.Split('~')[0]

                                : value.Value);

                                strRegex = @"(?<placeholder>" + string.Join("|", stringDictionary.Keys) + ")";

                                processedEvent.Signature =
                                    Regex.Replace(signature, strRegex,
                                        (Match m) => stringDictionary[m.Groups["placeholder"].Value],
                                        RegexOptions.ExplicitCapture);

                                // The filled signature gets "<br/>" appended when ContentType is
                                // HTML, ignoring case; other content types get nothing appended.
                                processedEvent.Signature = processedEvent.Signature + (processedEvent.ContentType.Equals("HTML", StringComparison.OrdinalIgnoreCase) ? "<br/>" : "");
                            }
                            else
                            {
                                // Without signature keys the text is used as read. The line break
                                // is added only when some text exists, so an empty signature adds
                                // nothing.
                                processedEvent.Signature = signature;

                                if (!string.IsNullOrEmpty(signature))
                                {
                                    processedEvent.Signature = processedEvent.Signature + (processedEvent.ContentType.Equals("HTML", StringComparison.OrdinalIgnoreCase) ? "<br/>" : "");
                                }
                            }

                            // The signature follows the body. With several languages, each
                            // language's body carries its own signature before the next body
                            // begins.
                            if (string.IsNullOrWhiteSpace(processedEvent.Signature))
                                processedEvent.Body = processedEvent.Body;
                            else
                                processedEvent.Body = processedEvent.Body + processedEvent.Signature;

                            if (processedEvent.IsEmbedImage)
                            {
                                // GetAllImageSrc finds img sources with an image extension and
                                // gives each distinct link a new Guid as ContentID. Each link is
                                // then replaced everywhere in the body by "cid:" plus that ID.
                                emailImages = GetAllImageSrc(processedEvent.Body);

                                if (emailImages.Count > 0)
                                {
                                    // GetAllImageSrc has already removed repeated links, so
                                    // ToDictionary meets no duplicate keys here.
                                    emdedImageDictionary = emailImages.ToDictionary(key => key.Link, value => "cid:" + value.ContentID);

                                    // Links are joined into the pattern unescaped. The '.' in
                                    // "images/a.png" matches any character, and characters such as
                                    // '?' or '(' in a link are read as regex syntax.
                                    strRegex = @"(?<placeholder>" + string.Join("|", emdedImageDictionary.Keys) + ")";

                                    processedEvent.Body =
                                        Regex.Replace(processedEvent.Body, strRegex,
                                            (Match m) => emdedImageDictionary[m.Groups["placeholder"].Value],
                                            RegexOptions.ExplicitCapture);

                                    // These images join the key-based ones in the list serialized
                                    // into InlineImages at the end.
                                    emailImages.ToList().ForEach(item => inlineImages.Add(item));
                                }
                            }

                            // Only languages that reach this point are merged below, so skipped
                            // languages leave no gap in processedEvents.
                            processedEvents.Add(processedEvent);
                        }
                    }
                    catch
                    {
                    }
                }

                // Bodies are joined in language order into the first event, which also supplies
                // the subject, recipients and codes. Example: two languages with bodies "B1" and
                // "B2" give "B1B2" plus the footer. A blank body is skipped. When the first body
                // is blank, processedEvent stays the object last built in the loop, and later
                // bodies are appended to it.
                for (int i = 0; i < processedEvents.Count; i++)
                {
                    if (!string.IsNullOrWhiteSpace(processedEvents[i].Body))
                    {
                        if (i == 0)
                        {
                            processedEvent = processedEvents[i];
                        }
                        else
                        {
                            processedEvent.Body = processedEvent.Body + processedEvents[i].Body;
                        }

                        // The footer is appended once, after the last entry, and only when that
                        // entry's body is non-blank and the content type is HTML. It lists the
                        // event and template identifiers, Extras and the process code.
                        if (i == processedEvents.Count - 1)
                        {
                            // The two footer styles differ only in colour, font size and the extra
                            // objectType line.
                            if (objectType.Equals("This Emails Personalized by AI.", StringComparison.OrdinalIgnoreCase))
                            {
                                processedEvent.Body = processedEvent.Body + (processedEvent.ContentType.Equals("HTML", StringComparison.OrdinalIgnoreCase) ?
                                                                                            @"<p style=""color:transparent;font-size: 0.1px""><br/>" + processedEvent.EventIdentifier + "<br/>" + processedEvent.TemplateIdentifier + "<br/>" + processedEvent.Extras + "<br/>" + processedEvent.ProcessCode.ToString() + "<br/>" + objectType + "</p>" : "");
                            }
                            else
                            {
                                processedEvent.Body = processedEvent.Body + (processedEvent.ContentType.Equals("HTML", StringComparison.OrdinalIgnoreCase) ?
                                                                                            @"<p style=""color:#FFFFFF;font-size: 5px""><br/>" + processedEvent.EventIdentifier + "<br/>" + processedEvent.TemplateIdentifier + "<br/>" + processedEvent.Extras + "<br/>" + processedEvent.ProcessCode.ToString() + "</p>" : "");
                            }
                        }
                    }
                }

                // All inline images from every language are serialized as one JSON array. With no
                // images the field is an empty string.
                processedEvent.InlineImages = inlineImages.Count > 0 ? Newtonsoft.Json.JsonConvert.SerializeObject(inlineImages) : "";
                processedEvent.ResponsibleDeveloper = readyToProcess.ResponsibleDeveloper;
                processedEvent.SupportEmailID = readyToProcess.SupportEmailID;
                processedEvent.SupportManager = readyToProcess.SupportManager;
                // The process code is kept separately so that the outer catch can flag it. It is
                // Guid.Empty if the failure happens before this line.
                processCode1 = processedEvent.ProcessCode;
                processedEvent.ThreadID = readyToProcess.ThreadID;

                // An empty body means no language produced a usable row. The event is flagged but
                // still returned to the caller.
                if (string.IsNullOrWhiteSpace(processedEvent.Body))
                {
                    UpdateFailFlag(processCode1, "either template not defined or not available or not approved.");
                }
                else
                {
                    // The unsubscribe placeholder is ignored here because Send fills it per
                    // recipient. Any other "{{ ... }}" left flags the event as invalid, and Send
                    // later refuses to deliver it.
                    if (processedEvent.Body.Replace("{{User_Unsubscribe_Link}}", "").Contains("{{") && processedEvent.Body.Replace("{{User_Unsubscribe_Link}}", "").Contains("}}"))
                    {
                        UpdateFailFlag(processCode1, "invalid mail body.");
                    }
                }

                return processedEvent;
            }
            catch (Exception ex)
            {
                // The fail flag is written before the exception is rethrown. Because
                // UpdateFailFlag swallows its own errors, the caller receives the original
                // exception.
                UpdateFailFlag(processCode1, ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Sends a prompt to the streaming chat service and collects the chunks. When the stream
        /// completes, the whole text is deserialized as one JSON clsBotResponse. On a stream error
        /// the returned message carries the error text instead, and the response stays the default
        /// object created above.
        /// </summary>
        public async Task<(clsBotResponse, string)> chatWithBot(string prompt)
        {
            clsBotResponse objOutputtemplate = new clsBotResponse();
            string ReturnMsg = string.Empty;

            try
            {
                var client = new HttpClient();

                var service = new ChatGptService(configuration, client);

                var fullResponse = new StringBuilder();


                // Chunks are appended in the order the callback receives them. The text is parsed
                // only once, on completion, because a single chunk is not a complete JSON
                // document.
                await service.StreamResponseAsync(prompt, chunk =>
                {
                    fullResponse.Append(chunk);

                }, () =>
                {
                    objOutputtemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<clsBotResponse>(fullResponse.ToString());
                }, error =>
                {
                    ReturnMsg = $"Stream error: {error.Message}";
                });
            }
            catch (Exception)
            {
                throw;
            }
            // The tuple is returned after the await finishes, so both values reflect whichever
            // callbacks ran.
            return (objOutputtemplate, ReturnMsg);

        }

        /// <summary>
        /// Passes the pending event's identity, batch, audience, language and DeleteEntry to
        /// GetDataToProcessEvent and returns its dataset unchanged. GetProcessedEvents calls this
        /// once per language, with Language_ID and DeleteEntry already set, and expects five tables
        /// in a fixed order.
        /// </summary>
        public DataSet GetProcessedEventDataSet(ReadyToProcess readyToProcess)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection param = new DataHelper.DataHelper.DBParameterCollection();

                DataHelper.DataHelper.DBParameter dbParam = new DataHelper.DataHelper.DBParameter(
                                                                        name: "@EventTriggerCode",
                                                                        value: readyToProcess.EventTriggerCode,
                                                                        type: DbType.Guid,
                                                                        direction: ParameterDirection.Input
                                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                            name: "@Event_Identifier",
                            value: readyToProcess.EventIdentifier,
                            type: DbType.String,
                            direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                            name: "@Template_Code",
                            value: readyToProcess.Template_Code,
                            type: DbType.Guid,
                            direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                            name: "@Event_Status",
                            value: readyToProcess.EventStatus,
                            type: DbType.String,
                            direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                            name: "@Batch_Code",
                            value: readyToProcess.BatchCode,
                            type: DbType.Guid,
                            direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                            name: "@ObjectID",
                            value: readyToProcess.ObjectID,
                            type: DbType.String,
                            direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                            name: "@Ref_User_ID",
                            value: readyToProcess.UserID,
                            type: DbType.Int64,
                            direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                            name: "@Ref_Domain_ID",
                            value: readyToProcess.DomainID,
                            type: DbType.Int64,
                            direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                            name: "@Group_Code",
                            value: readyToProcess.GroupCode,
                            type: DbType.Guid,
                            direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                // @Mode_Code takes readyToProcess.Mode, the communication mode code from the
                // pending row.
                dbParam = new DataHelper.DataHelper.DBParameter(
                            name: "@Mode_Code",
                            value: readyToProcess.Mode,
                            type: DbType.Guid,
                            direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                            name: "@Ref_Language_ID",
                            value: readyToProcess.Language_ID,
                            type: DbType.Int64,
                            direction: ParameterDirection.Input
                        );
                param.Add(dbParam);


                dbParam = new DataHelper.DataHelper.DBParameter(
                           name: "@IsDefault",
                           value: readyToProcess.IsDefault,
                           type: DbType.Boolean,
                           direction: ParameterDirection.Input
                       );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                              name: "@To",
                              value: readyToProcess.To,
                              type: DbType.String,
                              direction: ParameterDirection.Input
                          );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                              name: "@CC",
                              value: readyToProcess.CC,
                              type: DbType.String,
                              direction: ParameterDirection.Input
                          );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                name: "@BCC",
                                value: readyToProcess.BCC,
                                type: DbType.String,
                                direction: ParameterDirection.Input
                            );
                param.Add(dbParam);

                // GetProcessedEvents sets this to true only for the last language's call.
                dbParam = new DataHelper.DataHelper.DBParameter(
                            name: "@DeleteEntry",
                            value: readyToProcess.DeleteEntry,
                            type: DbType.Boolean,
                            direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                // ThreadID is also copied onto the rendered event after the language loop.
                dbParam = new DataHelper.DataHelper.DBParameter(
                          name: "@ThreadID",
                          value: readyToProcess.ThreadID,
                          type: DbType.String,
                          direction: ParameterDirection.Input
                      );
                param.Add(dbParam);



                DataHelper.DataHelper.MSSqlDBHelper sqlHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                return sqlHelper.ExecuteDataSet(
                                                "[Communication].[GetDataToProcessEvent]",
                                                param,
                                                CommandType.StoredProcedure
                                            );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads one user's pending direct events in one domain through USP_GetDirectEventsForUser
        /// and maps each row to a ReadyToProcess. Group_Code is the only GUID read as nullable, so
        /// a NULL in another non-nullable column such as Batch_Code or IsDefault makes the mapping
        /// throw. No rows gives an empty list.
        /// </summary>
        public IList<ReadyToProcess> GetUserPendingDirectEvents(string eventIdentifier, long userID, long domainID, string userCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection param = new DataHelper.DataHelper.DBParameterCollection();

                DataHelper.DataHelper.DBParameter dbParam = new DataHelper.DataHelper.DBParameter(
                                                                        name: "@EventIdentifier",
                                                                        value: eventIdentifier,
                                                                        type: DbType.String,
                                                                        direction: ParameterDirection.Input
                                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                      name: "@UserID",
                      value: userID,
                      type: DbType.Int64,
                      direction: ParameterDirection.Input
                 );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                                      name: "@DomainID",
                                                                      value: domainID,
                                                                      type: DbType.Int64,
                                                                      direction: ParameterDirection.Input
                                                                      );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                                      name: "@UserCode",
                                                                      value: userCode,
                                                                      type: DbType.String,
                                                                      direction: ParameterDirection.Input
                                                                      );
                param.Add(dbParam);



                DataHelper.DataHelper.MSSqlDBHelper sqlHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                using (DataTable dt = sqlHelper.ExecuteDataTable(
                                                                "[Communication].[USP_GetDirectEventsForUser]",
                                                                param,
                                                                CommandType.StoredProcedure
                                                                ))
                {
                    IList<ReadyToProcess> readyToProcessLists = new List<ReadyToProcess>();
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Tags and ThreadID pass through unchanged; GetProcessedEvents copies both
                        // onto the rendered event.
                        readyToProcessLists = dt.AsEnumerable().Select(row => new ReadyToProcess
                        {
                            EventTriggerCode = row.Field<Guid>("EventTriggers_Code"),
                            EventIdentifier = row.Field<string>("Event_Identifier"),
                            Template_Code = row.Field<Guid>("Template_Code"),
                            Mode = row.Field<Guid>("Communication_Mode_Code"),
                            EventStatus = row.Field<string>("Event_Status"),
                            BatchCode = row.Field<Guid>("Batch_Code"),
                            ObjectID = row.Field<string>("ObjectID"),
                            UserID = row.Field<long>("Ref_User_ID"),
                            GroupCode = row.Field<Guid?>("Group_Code"),
                            DomainID = row.Field<long>("Ref_Domain_ID"),
                            IsDefault = row.Field<bool>("IsDefault"),
                            To = row.Field<string>("To"),
                            CC = row.Field<string>("CC"),
                            BCC = row.Field<string>("BCC"),
                            ResponsibleDeveloper = row.Field<string>("ResponsibleDeveloper"),
                            SupportEmailID = row.Field<string>("SupportEmailID"),
                            SupportManager = row.Field<string>("SupportManager"),
                            DomainName = row.Field<string>("DomainName"),
                            TemplateName = row.Field<string>("TemplateName"),
                            Tags = row.Field<string>("Tags"),
                            ThreadID = row.Field<string>("ThreadID")
                        }).ToList();
                    }
                    return readyToProcessLists;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the raw settings table. SendCommunicationToUser reads DomainName,
        /// IsInternationalSMSAllowed, EmailStrategy and EncryptionKey from its first row and
        /// disposes the table.
        /// </summary>
        public DataTable GetDomainGlobalSettings(long domainID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection param = new DataHelper.DataHelper.DBParameterCollection();

                DataHelper.DataHelper.DBParameter dbParam = new DataHelper.DataHelper.DBParameter(
                                                                            name: "@Ref_Domain_ID",
                                                                            value: domainID,
                                                                            type: DbType.Int64,
                                                                            direction: ParameterDirection.Input
                                                                            );
                param.Add(dbParam);

                DataHelper.DataHelper.MSSqlDBHelper sqlHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                return sqlHelper.ExecuteDataTable(
                                                  "[Communication].[USP_GetDomainGlobalSettings]",
                                                  param,
                                                  CommandType.StoredProcedure
                                                  );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the audience languages for an event. GetProcessedEvents reads Ref_Language_ID
        /// and Sequence from each row and renders one language per row.
        /// </summary>
        public DataTable GetAudienceLanguage(ReadyToProcess readyToProcess)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection param = new DataHelper.DataHelper.DBParameterCollection();

                DataHelper.DataHelper.DBParameter dbParam = new DataHelper.DataHelper.DBParameter(
                        name: "@EventIdentifier",
                        value: readyToProcess.EventIdentifier,
                        type: DbType.String,
                        direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                            name: "@Template_Code",
                                            value: readyToProcess.Template_Code,
                                            type: DbType.Guid,
                                            direction: ParameterDirection.Input
                                            );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                            name: "@Ref_User_ID",
                                            value: readyToProcess.UserID,
                                            type: DbType.Int64,
                                            direction: ParameterDirection.Input
                                            );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                            name: "@Ref_Domain_ID",
                                            value: readyToProcess.DomainID,
                                            type: DbType.Int64,
                                            direction: ParameterDirection.Input
                                            );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                            name: "@Mode",
                                            value: readyToProcess.Mode,
                                            type: DbType.Guid,
                                            direction: ParameterDirection.Input
                                            );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                           name: "@IsDefault",
                           value: readyToProcess.IsDefault,
                           type: DbType.Boolean,
                           direction: ParameterDirection.Input
                       );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                              name: "@To",
                              value: readyToProcess.To,
                              type: DbType.String,
                              direction: ParameterDirection.Input
                          );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                              name: "@CC",
                              value: readyToProcess.CC,
                              type: DbType.String,
                              direction: ParameterDirection.Input
                          );
                param.Add(dbParam);

                DataHelper.DataHelper.MSSqlDBHelper sqlHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                return sqlHelper.ExecuteDataTable(
                                                "[Communication].[USP_GetTargetAudienceLanguages]",
                                                param,
                                                CommandType.StoredProcedure
                                            );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Finds image sources in HTML and returns each distinct one with a new content ID. The
        /// pattern needs at least one character between "&lt;img" and "src", and at least one
        /// character after the closing quote before '&gt;'. So &lt;img src="a.png" alt="x"&gt;
        /// matches, while &lt;img src="a.png"&gt; matches only if another '&gt;' follows on the
        /// same line.
        /// </summary>
        public List<InlineImage> GetAllImageSrc(string strHTML)
        {
            List<InlineImage> imgSrcs = new List<InlineImage>();
            try
            {
                string pattern = @"<img.+?src=[\""'](.+?)[\""'].+?>";
                // Because Singleline is not set, '.' does not cross line breaks, so a tag split
                // over several lines is not found. Multiline affects only ^ and $, which the
                // pattern does not use.
                Regex reg = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                MatchCollection imgs = reg.Matches(strHTML);
                foreach (Match match in imgs)
                {
                    string source = match.Groups[1].Value;
                    // Path.GetExtension takes everything from the last '.' after the last slash,
                    // so "images/a.png?v=2" gives ".png?v=2" and is skipped. Only .png, .jpeg,
                    // .jpg and .gif pass, ignoring case.
                    string sourceExt = Path.GetExtension(source);
                    if (sourceExt.Equals(".png", StringComparison.OrdinalIgnoreCase) || sourceExt.Equals(".jpeg", StringComparison.OrdinalIgnoreCase) || sourceExt.Equals(".jpg", StringComparison.OrdinalIgnoreCase) || sourceExt.Equals(".gif", StringComparison.OrdinalIgnoreCase))
                    {
                        // A link seen twice keeps its first ContentID, so the body replacement
                        // maps every occurrence to one inline image.
                        if (imgSrcs.Where(x => x.Link == source).Count() == 0)
                        {
                            imgSrcs.Add(new InlineImage
                            {
                                ContentID = Guid.NewGuid().ToString(),
                                Link = source
                            });
                        }
                    }
                }
            }
            catch
            {
            }
            // Any exception ends the scan, and the images found up to that point are returned.
            return imgSrcs;
        }

        /// <summary>
        /// First takes the text between &lt;data-each-N&gt; and &lt;/data-each-N&gt;, then the text
        /// between &lt;tbody&gt; and &lt;/tbody&gt; inside it. Both captures are greedy and match
        /// any character, including line breaks, so each spans from the first opening tag to the
        /// last closing tag. Index "1" does not match &lt;data-each-10&gt;, because '&gt;' must
        /// follow the number directly.
        /// </summary>
        public string BetweenStrings(string input, string index)
        {
            try
            {
                input = Convert.ToString((from Match m in Regex.Matches(input, ".*<data-each-" + index + @">([\s\S\w\W]*)</data-each-" + index + ">.*")
                                          select m.Groups[1].Value).FirstOrDefault());

                // A blank first capture returns null before the second regex runs, and a missing
                // tbody pair also yields null.
                input = string.IsNullOrWhiteSpace(input) ? null : Convert.ToString((from Match m in Regex.Matches(input, @".*<tbody>([\s\S\w\W]*)</tbody>.*") select m.Groups[1].Value).FirstOrDefault());

                return input;
            }
            catch { throw; }
        }

        /// <summary>
        /// Writes one log row for a queue item and recipient through USP_AddInLogs, with CreatedBy
        /// fixed to "System". Send calls this for messages it does not hand to a provider, so
        /// Response carries the reason. Errors propagate to Send's catch.
        /// </summary>
        public void AddInLogs(QueueItem queueItem, Guid logCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection param = new DataHelper.DataHelper.DBParameterCollection();

                DataHelper.DataHelper.DBParameter dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@Queue_Code",
                                                        value: queueItem.Queue_Code,
                                                        type: DbType.Guid,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@Event_Identifier",
                                                        value: queueItem.EventIdentifier,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@Template_Identifier",
                                                        value: queueItem.TemplateIdentifier,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@From",
                                                        value: queueItem.From,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@To",
                                                        value: queueItem.To,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@CC",
                                                        value: queueItem.CC,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                        name: "@BCC",
                                        value: queueItem.BCC,
                                        type: DbType.String,
                                        direction: ParameterDirection.Input
                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@Subject",
                                                        value: queueItem.Subject,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@Body",
                                                        value: queueItem.Body,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@Attachment",
                                                        value: queueItem.Attachment,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@PN_DeepLink",
                                                        value: queueItem.PN_DeepLink,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@Data",
                                                        value: queueItem.Data,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@Tags",
                                                        value: queueItem.Tags,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                        name: "@InlineImages",
                                        value: queueItem.InlineImages,
                                        type: DbType.String,
                                        direction: ParameterDirection.Input
                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@ScheduledOn",
                                                        value: queueItem.ScheduledOn,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@TestMode",
                                                        value: queueItem.TestMode,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@RecipientVariables",
                                                        value: queueItem.RecipientVariables,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@Extras",
                                                        value: queueItem.Extras,
                                                        type: DbType.String,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                        name: "@Communication_Mode",
                                        value: queueItem.Communication_Mode,
                                        type: DbType.Guid,
                                        direction: ParameterDirection.Input
                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                                        name: "@Ref_Domain_ID",
                                                        value: queueItem.Ref_Domain_ID,
                                                        type: DbType.Int64,
                                                        direction: ParameterDirection.Input
                                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                        name: "@CreatedBy",
                                        value: "System",
                                        type: DbType.String,
                                        direction: ParameterDirection.Input
                                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                        name: "@Response",
                                        value: queueItem.Response,
                                        type: DbType.String,
                                        direction: ParameterDirection.Input
                                        );
                param.Add(dbParam);

                // This is the per-recipient log code from Send, the same value that is encrypted
                // into that recipient's unsubscribe link.
                dbParam = new DataHelper.DataHelper.DBParameter(
                                        name: "@LogCode",
                                        value: logCode,
                                        type: DbType.Guid,
                                        direction: ParameterDirection.Input
                                        );
                param.Add(dbParam);

                DataHelper.DataHelper.MSSqlDBHelper sqlHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                sqlHelper.ExecuteNonQuery("[Communication].[USP_AddInLogs]",
                                                param,
                                                CommandType.StoredProcedure
                                            );
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Records an exception message against a process code through USP_UpdateFailFlag. The
        /// empty catch swallows every error, which lets this method run inside other catch blocks
        /// without replacing their exception. A failed write is simply lost.
        /// </summary>
        public void UpdateFailFlag(Guid processCode, string exceptionMessage)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection param = new DataHelper.DataHelper.DBParameterCollection();

                DataHelper.DataHelper.DBParameter dbParam = new DataHelper.DataHelper.DBParameter(
                        name: "@ProcessCode",
                        value: processCode,
                        type: DbType.Guid,
                        direction: ParameterDirection.Input
                        );
                param.Add(dbParam);

                dbParam = new DataHelper.DataHelper.DBParameter(
                                            name: "@ExceptionMessage",
                                            value: exceptionMessage,
                                            type: DbType.String,
                                            direction: ParameterDirection.Input
                                            );
                param.Add(dbParam);

                DataHelper.DataHelper.MSSqlDBHelper sqlHelper = new DataHelper.DataHelper.MSSqlDBHelper(configuration);

                sqlHelper.ExecuteNonQuery("[Communication].[USP_UpdateFailFlag]",
                                                param,
                                                CommandType.StoredProcedure
                                            );
            }
            catch
            {
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
