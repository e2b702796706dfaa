/*
 * Shared helpers for the data-access layer: screening strings for special characters with regular
 * expressions, random code generation, and two database lookups through MSSqlDBHelper. Both
 * lookups use the IConfiguration given to the constructor; the parameterless constructor leaves it
 * null and passes that along. The encryption-key lookup caches its result per domain in a
 * process-wide static dictionary, so the stored procedure runs at most once per domain while the
 * process lives. The file-location lookup copies the first row of a stored-procedure result into a
 * ClsFileUpload.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Domain_Setting;

namespace Galravia.API.DataAccessLayer.Common
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    /// <summary>
    /// Page to hold all the common methods
    /// </summary>
    public class ClsCommon : IDisposable
    {
        public static class EncryptionKey
        {
            /// <summary>
            /// Shared by every instance and thread, and entries are never removed. Keys look like
            /// "Key_42" for domain 42. GetEncryptionKey guards all access by locking on this
            /// dictionary.
            /// </summary>
            public static readonly Dictionary<string, string> Key = new Dictionary<string, string>();
        }
        /// <summary>
        /// Common class for sql action
        /// </summary>
        /// <remarks>
        /// charactor
        /// S-Select
        /// I-Insert
        /// U-Update
        /// D-Delete
        /// </remarks>
        public class SqlAction
        {
            /// <summary>
            /// Select
            /// </summary>
            public const char Select = 'S';
            /// <summary>
            /// Insert
            /// </summary>
            public const char Insert = 'I';
            /// <summary>
            /// Update
            /// </summary>
            public const char Update = 'U';
            /// <summary>
            /// Delete
            /// </summary>
            public const char Delete = 'D';
        }
        /// <summary>
        /// Handed to each MSSqlDBHelper that the database methods create.
        /// </summary>
        private IConfiguration configuration;

        public bool IsContainSpecialString(string StringValue)
        {
            // Null or whitespace input returns false without running the regex. The pattern is a
            // single character class, so '|' is also in the set. For example, "a@b" returns true
            // and "a-b" returns false.
            if (!string.IsNullOrWhiteSpace(StringValue) && Regex.IsMatch(StringValue, @"[*|{|}|$|!|#|%|^|&|=|+|\/|~|`|@|?|<|>]"))
            {
                return true;
            }
            return false;
        }

        public ClsCommon()
        {

        }
        public ClsCommon(IConfiguration iconfiguration)
        {
            configuration = iconfiguration;
        }

        /// <summary>
        /// Get Encryption key from database
        /// </summary>
        /// <returns></returns>
        public string GetEncryptionKey(long Ref_Domain_ID)
        {
            try
            {
                // The lock covers the check, the query and the Add together. Without it, two
                // threads asking for the same new domain could both query, and the second Add
                // would throw on the duplicate key.
                lock (EncryptionKey.Key)
                {
                if (!EncryptionKey.Key.ContainsKey("Key_" + Ref_Domain_ID.ToString()))
                {
                    DataHelper.DBParameterCollection lclsParams = new DataHelper.DBParameterCollection();
                    DataHelper.DBParameter lclsDBParameter;

                    lclsDBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, System.Data.DbType.Int64);
                    lclsParams.Add(lclsDBParameter);

                    // Only the first row's ENCRYPTION_KEY column is read. If the procedure returns
                    // no rows, Rows[0] throws and nothing is cached.
                    string returnval = Convert.ToString(new DataHelper.MSSqlDBHelper(configuration).ExecuteDataTable("[dbo].[USP_GetEncryptionKey]", lclsParams, System.Data.CommandType.StoredProcedure).Rows[0]["ENCRYPTION_KEY"]);
                    EncryptionKey.Key.Add("Key_" + Ref_Domain_ID.ToString(), returnval);
                    return returnval;
                }
                else
                {
                    return EncryptionKey.Key["Key_" + Ref_Domain_ID.ToString()];
                }
                }

            }
            catch
            {
                throw;
            }
        }

        public bool IsContainSpecialChar(string StringValue, string YourRegex)
        {
            bool isContain = false;
            // The pattern comes from the caller. Unlike IsContainSpecialString, this method does
            // not check for null or blank input, so a null StringValue makes Regex.IsMatch throw
            // ArgumentNullException.
            if (Regex.IsMatch(StringValue, YourRegex))
            {
                isContain = true;
            }

            return isContain;
        }

        public void Dispose()
        {
        }

        #region Randomize String generation
        /// <summary>
        /// Randomly generate the string from given alphabet 
        /// </summary>
        /// <param name="length">Length</param>
        /// <returns></returns>
        public string RandomString(int length)
        {
            // Each position is an independent pick from the 36 letters and digits, using the
            // cryptographic RandomNumberGenerator. For example, length 3 makes three picks, giving
            // a string such as "Q7Z". Length 0 gives an empty string, and a negative length makes
            // Enumerable.Repeat throw.
            return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", length)
                .Select(s => s[RandomNumberGenerator.GetInt32(s.Length)]).ToArray());
        }

        #endregion
        public ClsFileUpload GetFileLocationDA(long DomainID, string ModuleName)
        {
            try
            {
                DataHelper.DBParameterCollection lclsParams = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter lclsDBParameter;

                lclsDBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", DomainID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                lclsParams.Add(lclsDBParameter);

                lclsDBParameter = new DataHelper.DBParameter("@ModuleName", ModuleName, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                lclsParams.Add(lclsDBParameter);


                System.Data.DataTable dataTable = new DataHelper.MSSqlDBHelper(configuration).ExecuteDataTable("[API].[GetFileLocation]", lclsParams, System.Data.CommandType.StoredProcedure);

                ClsFileUpload Res = new ClsFileUpload();
                // When no rows come back, the caller gets a ClsFileUpload with default properties
                // rather than null. When several rows come back, only the first is used.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    Res.DomainUrl = Convert.ToString(dataTable.Rows[0]["DomainUrl"]);
                    Res.Abbreviation = Convert.ToString(dataTable.Rows[0]["Abbreviation"]);
                    Res.File_Location = Convert.ToString(dataTable.Rows[0]["File_Location"]);
                    Res.SFTPRequired = Convert.ToString(dataTable.Rows[0]["SFTPRequired"]);
                    Res.ServerIPAddess = Convert.ToString(dataTable.Rows[0]["ServerIPAddess"]);
                    Res.HostedZoneID = Convert.ToString(dataTable.Rows[0]["HostedZoneID"]);
                    Res.CDNRequired = Convert.ToString(dataTable.Rows[0]["CDNRequired"]);
                    Res.ApplicationPath = Convert.ToString(dataTable.Rows[0]["ApplicationPath"]);
                    Res.VimeoAccessToken = Convert.ToString(dataTable.Rows[0]["VimeoAccessToken"]);
                    Res.ApiUrl = Convert.ToString(dataTable.Rows[0]["ApiUrl"]);
                }

                return Res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
