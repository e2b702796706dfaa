/*
 * Wraps the reward-related stored procedures in the API schema for points, coins, the reward
 * master list and coin redemption. Each method copies its arguments into a DBParameterCollection,
 * builds a fresh MSSqlDBHelper from the stored configuration, and runs the procedure through
 * Task.Run so the blocking helper call runs on a thread-pool thread. Write methods return the
 * procedure's scalar result as a string. List methods return the result table serialized to JSON,
 * or an empty string when no rows come back. The only state between calls is the configuration, so
 * the methods can be called in any order.
 */
using System.Data;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Reward;

namespace Galravia.API.DataAccessLayer.Admin.Reward
{
    /// <summary>
    /// Keeps only the configuration between calls. It implements IDisposable, but disposing it
    /// releases nothing.
    /// </summary>
    public class RewardDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Set once in the constructor and handed to every MSSqlDBHelper this class creates.
        /// </summary>
        IConfiguration _configuration;
        public RewardDataAccessLayer(IConfiguration iconfiguration)
        {
            _configuration = iconfiguration;
        }

        /// <summary>
        /// Sends the domain, reward reference, point id, title, point number, active flag and
        /// caller's user code to AddModifyPoints. Whether a row is inserted or updated is decided
        /// inside the procedure, not here.
        /// </summary>
        public async Task<string> AddModifyPoints(string UserCode, ClsPointDetails ObjPointDetails)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@DomainID", ObjPointDetails.DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Reward_ID", ObjPointDetails.Ref_Reward_ID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Point_ID", ObjPointDetails.Ref_Point_ID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@PointTitle", ObjPointDetails.PointTitle, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@PointNo", ObjPointDetails.PointNo, DbType.Int32);
                paramCol.Add(param);
                // The entity's ActiveFlag property feeds the parameter named @IsActive, so the
                // property name and the parameter name differ.
                param = new DBParameter("@IsActive", ObjPointDetails.ActiveFlag, DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                // A new helper is built on every call, so no connection or helper object is held
                // on this instance.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // If the helper returns null, Convert.ToString turns it into an empty string, so
                // the caller gets "" rather than null.
                string strResult = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyPoints]", paramCol, CommandType.StoredProcedure)));
                return strResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the point list for one domain as JSON. The user code is passed along for the
        /// procedure's own use.
        /// </summary>
        public async Task<string> GetPointList(Int64 DomainID, string UserCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable objdata = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetPointList]", paramCol, CommandType.StoredProcedure));

                // An empty table yields "" rather than "[]", so callers must test for the empty
                // string. For example, zero rows gives "", while two rows gives a JSON array of
                // two objects keyed by column name.
                if (objdata.Rows.Count > 0)
                {
                    // Newtonsoft serializes a DataTable as an array with one object per row, so
                    // column names from the procedure become the JSON property names.
                    return JsonConvert.SerializeObject(objdata);
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The point ids travel as a single string parameter, so several ids go in one call. How
        /// the ids and the Action text are read is up to the procedure.
        /// </summary>
        public async Task<string> ManagePoints(string UserCode, ClsManageReward ObjPointDetails)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@DomainID", ObjPointDetails.DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@PointIDs", ObjPointDetails.PointIDs, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@Action", ObjPointDetails.Action, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The scalar result is returned as a string, the same way as in AddModifyPoints.
                string strResult = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[ManagePoints]", paramCol, CommandType.StoredProcedure)));
                return strResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the point and coin lists, this takes only the domain id and sends no user code.
        /// </summary>
        public async Task<string> GetRewardMasterList(long DomainID)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The result follows the same empty-or-JSON rule as the other list methods.
                DataTable objdata = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetRewardMasterList]", paramCol, CommandType.StoredProcedure));

                if (objdata.Rows.Count > 0)
                {
                    return JsonConvert.SerializeObject(objdata);
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as AddModifyPoints, but it sends the coin id, coin title and the coin amount
        /// as Int32 to AddModifyCoins.
        /// </summary>
        public async Task<string> AddModifyCoins(string UserCode, ClsCoinDetails ClsCoinDetails)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@DomainID", ClsCoinDetails.DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Reward_ID", ClsCoinDetails.Ref_Reward_ID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@Ref_Coin_ID", ClsCoinDetails.Ref_Coin_ID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@CoinTitle", ClsCoinDetails.CoinTitle, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@Coin", ClsCoinDetails.Coin, DbType.Int32);
                paramCol.Add(param);
                // This method also maps ActiveFlag to @IsActive.
                param = new DBParameter("@IsActive", ClsCoinDetails.ActiveFlag, DbType.Boolean);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                string strResult = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyCoins]", paramCol, CommandType.StoredProcedure)));
                return strResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same ClsManageReward type as ManagePoints, but reads CoinIDs instead of
        /// PointIDs. A caller must fill the id field that matches the method it calls.
        /// </summary>
        public async Task<string> ManageCoins(string UserCode, ClsManageReward ClsCoinDetails)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@DomainID", ClsCoinDetails.DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@CoinIDs", ClsCoinDetails.CoinIDs, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@Action", ClsCoinDetails.Action, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                string strResult = Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[ManageCoins]", paramCol, CommandType.StoredProcedure)));
                return strResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same shape as GetPointList, but it calls GetCoinList. No rows gives "", otherwise a JSON
        /// array of rows.
        /// </summary>
        public async Task<string> GetCoinList(Int64 DomainID, string UserCode)
        {
            try
            {
                DBParameterCollection paramCol = new DBParameterCollection();

                DBParameter param = new DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                DataTable objdata = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetCoinList]", paramCol, CommandType.StoredProcedure));
                if (objdata.Rows.Count > 0)
                {
                    return JsonConvert.SerializeObject(objdata);
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the domain and user ids from the redeem object's Ref_Domain_ID and Ref_User_ID,
        /// not from a DomainID field. The caller's UserCode is passed as its own parameter next to
        /// the user whose coins are redeemed.
        /// </summary>
        public async Task<string> RedeemUserCoins(string UserCode, ClsCoinRedeemDetails ObjCoin)
        {
            try
            {             
                DBParameterCollection paramCol = new DBParameterCollection();
                DBParameter param = new DBParameter("@Ref_Domain_ID", ObjCoin.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@Ref_User_ID", ObjCoin.Ref_User_ID, DbType.Int64);
                paramCol.Add(param);
                param = new DBParameter("@RedeemType", ObjCoin.RedeemType, DbType.String);
                paramCol.Add(param);                          
                // The redeemed amount is sent as Int32, so the value must fit in that range.
                param = new DBParameter("@CoinRedeem", ObjCoin.CoinRedeem, DbType.Int32);
                paramCol.Add(param);
                param = new DBParameter("@Comment", ObjCoin.Comment, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@InvoicePath", ObjCoin.InvoicePath, DbType.String);
                paramCol.Add(param);
                param = new DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);               
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);              
                // Here the string conversion also runs inside Task.Run. The result is the same as
                // in the other methods: a null scalar still becomes "".
                return await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[RedeemUserCoins]", paramCol, CommandType.StoredProcedure)));                        
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Has nothing to release, because each method creates and drops its own helper.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
