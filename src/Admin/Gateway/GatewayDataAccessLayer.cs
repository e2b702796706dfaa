/*
 * Gateway admin data access: each method packs its arguments into a DBParameterCollection, runs
 * one stored procedure through objDBHelper on a pool thread via Task.Run, and maps the returned
 * rows into entity objects. When the procedure returns no rows, lookups give an empty result or 0,
 * while database and mapping errors propagate to the caller. No method sets a field, so calls may
 * come in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Gateway;

namespace Galravia.API.DataAccessLayer.Admin.Gateway
{
    /// <summary>
    /// Queries go through objDBHelper rather than a helper built inside each method.
    /// </summary>
    public class GatewayDataAccessLayer : BaseDataAccessLayer, IDisposable
    {
        private readonly IConfiguration _configuration;

        static GatewayDataAccessLayer()
        {
            // Adds a handler to the process-wide ServicePointManager callback once per process,
            // when the type is first used. It accepts a certificate only when the policy reports
            // no errors.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// The stored configuration is not read by the methods below, which reach the database only
        /// through objDBHelper.
        /// </summary>
        public GatewayDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;

        }
        /// <summary>
        /// IsActive is passed as given, including null, and GatewayCode is sent as a string
        /// although the result column is read back as a Guid.
        /// </summary>
        public async Task<GatewayDetailsResponseInfo> getGateWayDetails(long Ref_domain_Id, string GatewayCode, bool? IsActive)
        {
            DBParameterCollection ObJParameterCOl = new DBParameterCollection();
            GatewayDetailsResponseInfo objGatewayResponseInfo = new GatewayDetailsResponseInfo();
            try
            {
                ObJParameterCOl.Add(new DBParameter() { Name = "@GatewayCode", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = GatewayCode });
                ObJParameterCOl.Add(new DBParameter() { Name = "@Ref_Domain_Id", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = Ref_domain_Id });
                ObJParameterCOl.Add(new DBParameter() { Name = "@IsActive", ParamDirection = ParameterDirection.Input, Type = DbType.Boolean, Value = IsActive });


                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[USP_GetGatewayDetails]", ObJParameterCOl, CommandType.StoredProcedure));
                // With a null table or no rows, objGatewayInfo stays as the new response object
                // set it, and that object is still returned.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Field<Guid>, Field<int> and Field<bool> throw InvalidCastException on a
                    // DBNull cell, while Field<string> gives null, so those value columns must
                    // hold data in every row.
                    objGatewayResponseInfo.objGatewayInfo = dataTable.AsEnumerable().Select(row =>
                    new GatewayInfo
                    {
                        GatewayCode = row.Field<Guid>("GatewayCode"),
                        GatewayIdentifier = row.Field<string>("GatewayIdentifier"),
                        GatewaySequence = row.Field<int>("GatewaySequence"),
                        GatewayName = row.Field<string>("GatewayName"),
                        GatewayDescription = row.Field<string>("Description"),
                        IsDefault = row.Field<bool>("IsDefault"),
                        IsActive = row.Field<bool>("IsActive"),
                    }).ToList();

                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return objGatewayResponseInfo;
        }

        public async Task<int> GetAvailableSequenceNumber(string Flag, long Ref_Domain_ID, Guid? FilterCode)
        {
            DBParameterCollection ObJParameterCOl = new DBParameterCollection();
            int result = 0;
            try
            {
                ObJParameterCOl.Add(new DBParameter() { Name = "@Flag", ParamDirection = ParameterDirection.Input, Type = DbType.String, Value = Flag });
                ObJParameterCOl.Add(new DBParameter() { Name = "@Ref_Domain_ID", ParamDirection = ParameterDirection.Input, Type = DbType.Int64, Value = Ref_Domain_ID });
                ObJParameterCOl.Add(new DBParameter() { Name = "@FilterCode", ParamDirection = ParameterDirection.Input, Type = DbType.Guid, Value = FilterCode });
                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[USP_GetAvailableGatewaySequence]", ObJParameterCOl, CommandType.StoredProcedure));
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Only the first row counts: a row holding 3 returns 3. A DBNull cell makes
                    // Convert.ToInt32 throw InvalidCastException, and an empty result keeps the 0
                    // set above, so 0 also means no row.
                    result = Convert.ToInt32(dataTable.Rows[0]["SequenceNumber"]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// These parameters use the three-argument DBParameter constructor and set no direction
        /// explicitly.
        /// </summary>
        public async Task<List<ClsGatewayData>> ActivateDeactivateGateway(string Usercode, ClsGatewayData objGatewayData)
        {
            DBParameterCollection ObJParameterCOl;
            try
            {
                ObJParameterCOl = new DBParameterCollection();
                DBParameter objDBParameter = new DBParameter("@UserCode", Usercode, DbType.String);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Ref_Domain_ID", objGatewayData.ref_Domain_ID, DbType.Int64);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@GatewayCode", objGatewayData.GatewayCode, DbType.String);
                ObJParameterCOl.Add(objDBParameter);
                objDBParameter = new DBParameter("@Action", objGatewayData.action, DbType.String);
                ObJParameterCOl.Add(objDBParameter);
                DataSet ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[USP_ActivateDeactivateGateway]", ObJParameterCOl, CommandType.StoredProcedure));
                List<ClsGatewayData> lstGatewayId = new List<ClsGatewayData>();
                // Only the first table is read; if there is none, the empty list is returned
                // rather than null.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Each item's GatewayCode is filled from the GatewayName column and response
                    // from Response; other ClsGatewayData fields keep their defaults.
                    var gate = ds.Tables[0].AsEnumerable().Select(row =>
                                    new ClsGatewayData
                                    {
                                        GatewayCode = row.Field<string>("GatewayName"),
                                        response = row.Field<string>("Response")
                                    }).ToList();

                    lstGatewayId.AddRange(gate);
                }
                return lstGatewayId;
            }
            catch
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        public void Dispose()
        {

        }
    }
}
