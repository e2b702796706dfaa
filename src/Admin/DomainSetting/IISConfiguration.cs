/*
 * Checks whether the local IIS server has a site with a given name, and creates a DNS A record in
 * an Amazon Route 53 hosted zone that points a domain at an IP address. The two methods share no
 * state and need no call order.
 */
using Amazon.Route53;
using Amazon.Route53.Model;
using Microsoft.Web.Administration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galravia.API.DataAccessLayer.Admin.DomainSetting
{
    public class IISConfiguration : IDisposable
    {

        public bool CheckSiteExistsInIIS(string domainName)
        {
            bool result = false;
            try
            {
                using (ServerManager serverManager = new ServerManager())
                {
                    // The match ignores case on both sides, but only the argument is trimmed, so "
                    // Example.com " matches a site named "example.com".
                    var count = serverManager.Sites.Where(p => p.Name.ToLower().Equals(domainName.ToLower().Trim())).Count();
                    if (count == 0)
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            { }
            // Any exception, such as a null name or no access to IIS, ends here as false, which
            // looks the same as a missing site.
            return result;
        }

        public bool AWSRoute53Binding(string DomainName, string ServerIPAddess,string HostedZoneID)
        {
            try
            {
                // With no arguments, the client takes its credentials and region from the SDK's
                // default configuration.
                AmazonRoute53Client routeClient = new AmazonRoute53Client();
                ResourceRecordSet recordSet = new ResourceRecordSet
                {
                    Name = DomainName,
                    TTL = 60,
                    Type = RRType.A,
                    ResourceRecords = new List<ResourceRecord>
                    {
                        new ResourceRecord
                        {
                            Value = ServerIPAddess
                        }
                    }
                };

                // CREATE makes Route 53 reject the whole batch if an A record with this name
                // already exists in the zone.
                Change change = new Change
                {
                    ResourceRecordSet = recordSet,
                    Action = ChangeAction.CREATE
                };
                // Create a ChangeBatch:
                ChangeBatch changes = new ChangeBatch
                {
                    Changes = new List<Change>
                    {
                        change
                    }
                };

                ChangeResourceRecordSetsRequest changeRecordSetRequest = new ChangeResourceRecordSetsRequest
                {
                    HostedZoneId = HostedZoneID,
                    ChangeBatch = changes
                };

                routeClient.ChangeResourceRecordSets(changeRecordSetRequest);
                // True only means the request returned without an exception; failures reach the
                // caller as exceptions, never as false.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Dispose()
        {

        }
    }
}
