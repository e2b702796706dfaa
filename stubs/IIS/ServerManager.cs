// Stand-in for Microsoft.Web.Administration (IIS's ServerManager), which is not served here: reads the sites from an IIS applicationHost.config file.
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    /// <summary>
    /// The IIS configuration of this machine: the sites declared in applicationHost.config
    /// (system.applicationHost/sites/site). The file is the one named by the environment variable
    /// IIS_APPLICATIONHOST_CONFIG, else IIS's own place; it is read when the sites are first asked for,
    /// and a missing or unreadable file throws there, as ServerManager does.
    /// </summary>
    public sealed class ServerManager : IDisposable
    {
        private readonly string applicationHostConfigurationPath;
        private List<Site> sites;

        public ServerManager()
        {
            applicationHostConfigurationPath = Environment.GetEnvironmentVariable("IIS_APPLICATIONHOST_CONFIG")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "System32", "inetsrv", "config", "applicationHost.config");
        }

        public IReadOnlyList<Site> Sites => sites ??= XDocument.Load(applicationHostConfigurationPath)
            .Root.Element("system.applicationHost")?.Element("sites")?.Elements("site")
            .Select(site => new Site((string)site.Attribute("name"))).ToList() ?? new List<Site>();

        public void Dispose()
        {
        }
    }

    public sealed class Site
    {
        public Site(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
