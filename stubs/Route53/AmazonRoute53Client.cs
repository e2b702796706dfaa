// Stand-in for the AWS SDK's Amazon.Route53 client, which is not served here: keeps each hosted zone's record sets in a local JSON file.
using System.Text.Json;
using Amazon.Route53.Model;

namespace Amazon.Route53
{
    /// <summary>
    /// Applies change batches to hosted zones kept on this machine: zone Z is the file Z.json (a list of
    /// record sets) in the folder named by the environment variable ROUTE53_ZONES, else route53 in the
    /// temp folder. As in Route 53, an unknown zone fails, a batch is applied whole or not at all, and
    /// CREATE (the one action used) fails when a record set of that name and type exists.
    /// </summary>
    public class AmazonRoute53Client
    {
        private static readonly object gate = new object();

        private readonly string zoneFolder = Environment.GetEnvironmentVariable("ROUTE53_ZONES") ?? Path.Combine(Path.GetTempPath(), "route53");

        public ChangeResourceRecordSetsResponse ChangeResourceRecordSets(ChangeResourceRecordSetsRequest request)
        {
            string zoneFile = Path.Combine(zoneFolder, request.HostedZoneId + ".json");
            lock (gate)
            {
                if (!File.Exists(zoneFile))
                    throw new NoSuchHostedZoneException("No hosted zone found with ID: " + request.HostedZoneId);
                List<ResourceRecordSet> records = JsonSerializer.Deserialize<List<ResourceRecordSet>>(File.ReadAllText(zoneFile)) ?? new List<ResourceRecordSet>();
                foreach (Change change in request.ChangeBatch.Changes)
                {
                    ResourceRecordSet set = change.ResourceRecordSet;
                    string name = set.Name.TrimEnd('.') + ".";
                    if (records.Any(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase) && r.Type == set.Type))
                        throw new InvalidChangeBatchException("Tried to create resource record set [name='" + name + "', type='" + set.Type + "'] but it already exists");
                    records.Add(new ResourceRecordSet { Name = name, TTL = set.TTL, Type = set.Type, ResourceRecords = set.ResourceRecords });
                }
                File.WriteAllText(zoneFile, JsonSerializer.Serialize(records));
            }
            return new ChangeResourceRecordSetsResponse();
        }
    }

    public class NoSuchHostedZoneException : Exception
    {
        public NoSuchHostedZoneException(string message) : base(message)
        {
        }
    }

    public class InvalidChangeBatchException : Exception
    {
        public InvalidChangeBatchException(string message) : base(message)
        {
        }
    }

    public static class RRType
    {
        public const string A = "A";
    }

    public static class ChangeAction
    {
        public const string CREATE = "CREATE";
    }
}

namespace Amazon.Route53.Model
{
    public class ResourceRecordSet
    {
        public string Name { get; set; }
        public long TTL { get; set; }
        public string Type { get; set; }
        public List<ResourceRecord> ResourceRecords { get; set; }
    }

    public class ResourceRecord
    {
        public string Value { get; set; }
    }

    public class Change
    {
        public ResourceRecordSet ResourceRecordSet { get; set; }
        public string Action { get; set; }
    }

    public class ChangeBatch
    {
        public List<Change> Changes { get; set; }
    }

    public class ChangeResourceRecordSetsRequest
    {
        public string HostedZoneId { get; set; }
        public ChangeBatch ChangeBatch { get; set; }
    }

    public class ChangeResourceRecordSetsResponse
    {
    }
}
