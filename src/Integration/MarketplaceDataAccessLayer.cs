/*
 * Stores the configuration passed to its constructor and implements IDisposable with a Dispose
 * that releases nothing.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Galravia.API.DataHelper.DataHelper;

namespace Galravia.API.DataAccessLayer.Integration
{
    public class MarketplaceDataAccessLayer : IDisposable
    {
        private IConfiguration configuration;
        public MarketplaceDataAccessLayer(IConfiguration iconfiguration)
        {
            configuration = iconfiguration;
        }

        /// <summary>
        /// Has an empty body, so disposing changes nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
