#region Namespace

using Galravia.API.Entity;
using Galravia.API.Security;
using Microsoft.Data.SqlClient;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.Configuration;
using System.Linq.Expressions;
using System;
using System.Net;
using Galravia.API.Entity.Admin;
using System.Net.Http.Json;
using Newtonsoft.Json;
using Microsoft.Data.SqlClient.Server;
using System.Net.Sockets;
using StackExchange.Redis;
using System.Web;

#endregion

namespace Galravia.API.DataAccessLayer.Admin.Assessment
{
    #region Class

    public partial class AssessmentDataAccessLayer : IDisposable
    {
        IConfiguration _configuration;
        private readonly RedisCacheService _cache;
        static AssessmentDataAccessLayer()
        {
            // The callback is process-wide, so it is added once per process rather than per instance.
            // It accepts a certificate only when the chain and name checks report no errors.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }
        /// <summary>
        /// Both dependencies are kept as given, and the cache is shared with other data operations
        /// rather than owned here.
        /// </summary>
        public AssessmentDataAccessLayer(IConfiguration iconfiguration, RedisCacheService cache)
        {
            _cache = cache;
            _configuration = iconfiguration;
        }
    }
    #endregion
}
