/*
 * Maps admin domain-setting operations onto SQL Server stored procedures. Each public method
 * builds a DBParameterCollection from its arguments or an entity, creates a fresh MSSqlDBHelper
 * from the injected IConfiguration and runs one procedure, mostly wrapped in Task.Run. It then
 * turns the returned DataTable, DataSet or scalar into entity lists or a status string. The only
 * state kept between calls is the configuration, so methods can be called in any order on any
 * instance. AddModifyDomain chains domain creation, first-user creation, a parent-domain
 * file-location lookup and IIS and Route 53 steps; AddModifyDomainPackage follows its package
 * write with a text batch of module inserts. GetDomainHierarchies builds a nested tree from a flat
 * table through two private recursive helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Galravia.API.DataAccessLayer.Common;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Domain_Setting;
using Galravia.API.Entity.Admin.Report;
using Galravia.API.Security;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Galravia.API.DataAccessLayer.Admin.Domain_Setting
{
    /// <summary>
    /// Holds no connection or other resource of its own, and Dispose is empty. That is why
    /// AddModifyDomain can wrap a second instance in a using block just to reach GetFileLocationDA,
    /// with no cost beyond the object itself.
    /// </summary>
    public class DomainSettingDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Configuration handed to every MSSqlDBHelper this class creates. It is set once in the
        /// constructor and never reassigned by any method shown here, so all calls on one instance
        /// go through the same settings.
        /// </summary>
        IConfiguration _configuration;
        /// <summary>
        /// Nothing is read from the configuration here. It is only stored, then passed on to each
        /// MSSqlDBHelper created inside the methods, so a bad setting first shows up when a method
        /// runs, not at construction.
        /// </summary>
        public DomainSettingDataAccessLayer(IConfiguration configuration)
        {
            this._configuration = configuration;
        }
        /// <summary>
        /// Saves an API key and secret pair for a client through
        /// [API].[AddModifyDomainAPISecretKey] and returns the rows the procedure sends back, each
        /// with its Response text. The secret is passed through ClsEncryption.Encrypt before it
        /// becomes a parameter. The SecretKey column in the returned rows is mapped as it comes
        /// back, with no decryption step in this method, so callers receive whatever form the
        /// procedure returns.
        /// </summary>
        public async Task<List<ClsDomainAPISecretKey>> AddModifyDomainAPISecretKey(string UserCode, ClsDomainAPISecretKey Obj)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@ClientID", Obj.ClientID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ClientName", Obj.ClientName, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@APIKey", Obj.APIKey, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@SecretKey", ClsEncryption.Encrypt(Obj.SecretKey, " ", true) , DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ExpiredOn", Obj.ExpiredOn, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@IsActive", Obj.IsActive, DbType.Boolean);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);

                // A new helper is built for this single call from the shared configuration; no
                // helper is kept in a field, so nothing carries over between calls or between
                // methods.
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // Task.Run moves the blocking helper call onto a thread-pool thread and the
                // awaited Task rethrows any exception from the procedure here, where the catch
                // below passes it on to the caller.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyDomainAPISecretKey]", paramCol, CommandType.StoredProcedure));

                List<ClsDomainAPISecretKey> List = new List<ClsDomainAPISecretKey>();
                // A null table gives an empty list, and so does a table with zero rows, since
                // Select over no rows adds nothing; the Rows.Count checks used in some other
                // methods change nothing in that respect.
                if (Result != null)
                {
                    // Field<long> and Field<bool> throw InvalidCastException when the column holds
                    // DBNull, so the procedure has to return non-null Ref_Client_ID and IsActive
                    // values; the string columns map DBNull to null instead. A missing column name
                    // throws as well, so these names must match the result set exactly.
                    IList<ClsDomainAPISecretKey> result = Result.AsEnumerable().Select(row =>
                        new ClsDomainAPISecretKey
                        {
                            ClientID = row.Field<long>("Ref_Client_ID"),
                            ClientName = row.Field<string>("ClientName"),
                            APIKey = row.Field<string>("APIKey"),
                            SecretKey = row.Field<string>("SecretKey"),
                            ExpiredOn = row.Field<string>("ExpiredOn"),
                            IsActive = row.Field<bool>("IsActive"),
                            Response = row.Field<string>("Response")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends a domain ID and an action string to [API].[ManageDomain] and returns its single
        /// scalar as text. Convert.ToString turns both a null scalar and DBNull into an empty
        /// string, so callers should test for an empty result, not for null, when the procedure
        /// returns nothing.
        /// </summary>
        public async Task<string> ManageDomain(string UserCode, ClsManageDomain objConfiguration)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objConfiguration.DomainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Action", objConfiguration.Action, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[ManageDomain]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Records or updates a clean-up activity for a domain. ObjectIDs and UserIDs are each sent
        /// as one string parameter with no splitting or checking here, so any list they carry must
        /// already be packed into a single string by the caller. The procedure's scalar comes back
        /// as text, empty when it returns nothing.
        /// </summary>
        public async Task<string> AddModifyDomainCleanUpActivity(string UserCode, ClsDomainCleanUpActivity objConfiguration)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objConfiguration.DomainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ActivityID", objConfiguration.ActivityID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ObjectType", objConfiguration.ObjectType, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ObjectIDs", objConfiguration.ObjectIDs, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserIDs", objConfiguration.UserIDs, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@FileCleanUp", objConfiguration.FileCleanUp, DbType.Boolean);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Status", objConfiguration.Status, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyDomainCleanUpActivity]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads clean-up activities with no filter parameter and maps five columns only. DomainID,
        /// ObjectIDs and UserIDs keep their default values in the returned objects, so passing one
        /// of these objects straight back to AddModifyDomainCleanUpActivity would send those
        /// defaults unless the caller fills them in again.
        /// </summary>
        public async Task<List<ClsDomainCleanUpActivity>> GetDomainCleanUpActivity()
        {
            try
            {
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetDomainCleanUpActivity]", CommandType.StoredProcedure));

                List<ClsDomainCleanUpActivity> List = new List<ClsDomainCleanUpActivity>();
                // The Rows.Count check only skips the mapping step; zero rows and a null table
                // both end with the empty list created above.
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsDomainCleanUpActivity> result = Result.AsEnumerable().Select(row =>
                        new ClsDomainCleanUpActivity
                        {
                            ActivityID = row.Field<long>("Ref_DC_ID"),
                            DomainName = row.Field<string>("DomainName"),
                            ObjectType = row.Field<string>("ObjectType"),
                            FileCleanUp = row.Field<bool>("FileCleanUp"),
                            Status = row.Field<string>("Status")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Creates or edits a category linked to one or more domains; DomainIDs is one string and
        /// Sequence is sent as a string as well. The returned rows use the same column names
        /// GetDomainCategory reads, plus Response, which only this method maps.
        /// </summary>
        public async Task<List<ClsDomainCategory>> AddModifyDomainCategory(string UserCode, ClsDomainCategory objCategory)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@DomainIDs", objCategory.DomainIDs, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@CategoryID", objCategory.ID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@CategoryName", objCategory.Name, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Description", objCategory.Description, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Sequence", objCategory.Sequence, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ActiveFlag", objCategory.ActiveFlag, DbType.Boolean);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyDomainCategory]", paramCol, CommandType.StoredProcedure));

                List<ClsDomainCategory> List = new List<ClsDomainCategory>();
                if (Result != null)
                {
                    IList<ClsDomainCategory> result = Result.AsEnumerable().Select(row =>
                        new ClsDomainCategory
                        {
                            ID = row.Field<long>("Ref_Category_ID"),
                            DomainIDs = row.Field<string>("DomainIDs"),
                            Name = row.Field<string>("Category_Name"),
                            Sequence = row.Field<string>("Category_Sequence"),
                            Description = row.Field<string>("Category_Description"),
                            ActiveFlag = row.Field<bool>("ActiveFlag"),
                            Response = row.Field<string>("Response")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads all categories without parameters; the mapping matches AddModifyDomainCategory
        /// except that Response is left unset. Category_Sequence is read here as a string but as an
        /// int in GetDomainCategoryAndSwitchList, so each procedure's column type has to match its
        /// own mapping or Field throws InvalidCastException.
        /// </summary>
        public async Task<List<ClsDomainCategory>> GetDomainCategory()
        {
            try
            {
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetDomainCategory]", CommandType.StoredProcedure));

                List<ClsDomainCategory> List = new List<ClsDomainCategory>();
                if (Result != null)
                {
                    IList<ClsDomainCategory> result = Result.AsEnumerable().Select(row =>
                        new ClsDomainCategory
                        {
                            ID = row.Field<long>("Ref_Category_ID"),
                            DomainIDs = row.Field<string>("DomainIDs"),
                            Name = row.Field<string>("Category_Name"),
                            Sequence = row.Field<string>("Category_Sequence"),
                            Description = row.Field<string>("Category_Description"),
                            ActiveFlag = row.Field<bool>("ActiveFlag"),
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns domains with their parent link, abbreviation and active flag. ParentID is read
        /// as a non-nullable long, so every row, top-level domains included, has to come back with
        /// a numeric ParentID rather than NULL or the mapping throws.
        /// </summary>
        public async Task<List<ClsDomainConfiguration>> GetAllDomainList(string UserCode)
        {
            try
            {
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetAllDomainList]", CommandType.StoredProcedure));

                List<ClsDomainConfiguration> List = new List<ClsDomainConfiguration>();
                // The procedure runs with no parameters, so the list returned is the same
                // whichever caller asks.
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsDomainConfiguration> result = Result.AsEnumerable().Select(row =>
                        new ClsDomainConfiguration
                        {
                            domainID = row.Field<long>("Ref_Domain_ID"),
                            parentDomainID = row.Field<long>("ParentID"),
                            domainName = row.Field<string>("DomainName"),
                            abbreviation = row.Field<string>("Abbreviation"),
                            isActive = row.Field<bool>("ACTIVE_FLAG")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Inserts or updates a domain and returns one of DOMAINADDED, DOMAINUPDATED, DOMAINEXISTS,
        /// SUBDOMAINALREADYEXISTS or AWSROUTE53BINDINGISPADDING. The case is chosen from the ID
        /// returned by [API].[AddModifyDomain] together with the ID the caller sent. A positive
        /// returned ID with input 0 is a new domain and triggers the follow-up steps. A positive
        /// returned ID with a positive input is an update. Anything else, meaning a returned ID of
        /// 0 or below, is DOMAINEXISTS.
        /// </summary>
        public async Task<string> AddModifyDomain(string UserCode, ClsDomainConfiguration objDomainConfiguration)
        {
            try
            {
                // Default status. It stays unchanged for a new domain when the parent's
                // CDNRequired value is anything but NO, because then neither the IIS check nor the
                // Route 53 step runs.
                string Result = "DOMAINADDED";
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objDomainConfiguration.domainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ParentDomainID", objDomainConfiguration.parentDomainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@DomainSettingID", objDomainConfiguration.domainSettingID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ThemeID", objDomainConfiguration.themeID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PackageID", objDomainConfiguration.packageID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@DomainName", objDomainConfiguration.domainName, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Abbreviation", objDomainConfiguration.abbreviation, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Description", objDomainConfiguration.description, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@LogoUrl", objDomainConfiguration.logoUrl, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);


                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // Unlike most calls in this class this one runs synchronously, and it has to
                // finish first: the new domain ID it returns feeds the first-user insert and the
                // encryption key lookup. A null scalar converts to 0 and lands in the DOMAINEXISTS
                // branch.
                long domainID = Convert.ToInt64(objDBHelper.ExecuteScalar("[API].[AddModifyDomain]", paramCol, CommandType.StoredProcedure));

                //First time entry of user for a particular Domain.
                if (domainID > 0 && objDomainConfiguration.domainID == 0)
                {
                    // ClsCommon is asked for the key belonging to the newly returned domainID, and
                    // that key is used with ClsEncryption.EncryptString to build the @Password
                    // parameter. Because the key lookup takes the new ID, this block can only run
                    // after the insert above.
                    ClsCommon business = new ClsCommon(_configuration);
                    DataHelper.DataHelper.DBParameterCollection paramCol1 = new DataHelper.DataHelper.DBParameterCollection();
                    DataHelper.DataHelper.DBParameter j = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64);
                    paramCol1.Add(j);
                    j = new DataHelper.DataHelper.DBParameter("@UserEmailID", objDomainConfiguration.userEmailID, DbType.String);
                    paramCol1.Add(j);
                    j = new DataHelper.DataHelper.DBParameter("@PhoneNumber", objDomainConfiguration.phoneNumber, DbType.String);
                    paramCol1.Add(j);
                    j = new DataHelper.DataHelper.DBParameter("@PlainPassword", objDomainConfiguration.password, DbType.String);
                    paramCol1.Add(j);
                    j = new DataHelper.DataHelper.DBParameter("@Password", ClsEncryption.EncryptString(objDomainConfiguration.password, business.GetEncryptionKey(domainID)), DbType.String);
                    paramCol1.Add(j);

                    // The scalar from [API].[AddDomainFirstUser] is discarded. Only an exception
                    // from it changes the outcome, by leaving the method through the catch before
                    // any status is returned.
                    await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddDomainFirstUser]", paramCol1, CommandType.StoredProcedure));
                    ClsFileUpload fileUpload = new ClsFileUpload();
                    // The lookup uses the parent domain ID and an empty module name. The CDN flag,
                    // server IP address and hosted zone used below therefore come from the parent
                    // domain's settings, not from the domain just created. Disposing this second
                    // instance does nothing, since Dispose is empty.
                    using (var objUserNotificationConfigurationDataAccessLayer = new DomainSettingDataAccessLayer(_configuration))
                    {
                        fileUpload = await objUserNotificationConfigurationDataAccessLayer.GetFileLocationDA(objDomainConfiguration.parentDomainID, "");
                    }

                    Admin.DomainSetting.IISConfiguration objIISConfiguration = new Admin.DomainSetting.IISConfiguration();
                    // GetFileLocationDA runs every column through Convert.ToString, which turns
                    // DBNull into an empty string. A NULL CDNRequired column therefore compares
                    // unequal to NO and skips this branch, leaving DOMAINADDED. ToUpper lets no,
                    // No and NO all take the branch.
                    if(fileUpload.CDNRequired.ToUpper() == "NO")
                    {
                        // The domain name is checked against existing IIS sites first. A name
                        // already present gives SUBDOMAINALREADYEXISTS and no DNS binding is
                        // attempted.
                        if (!objIISConfiguration.CheckSiteExistsInIIS(objDomainConfiguration.domainName))
                        {
                            // AWSRoute53Binding receives the domain name with the parent's
                            // ServerIPAddess and HostedZoneID. A true result keeps DOMAINADDED and
                            // false gives AWSROUTE53BINDINGISPADDING. In both cases the domain and
                            // its first user have already been written by the earlier calls.
                            if (objIISConfiguration.AWSRoute53Binding(objDomainConfiguration.domainName, fileUpload.ServerIPAddess, fileUpload.HostedZoneID))
                            {
                                Result = "DOMAINADDED";
                            }
                            else
                            {
                                Result = "AWSROUTE53BINDINGISPADDING";
                            }
                        }
                        else
                        {
                            Result = "SUBDOMAINALREADYEXISTS";
                        }
                    }                    
                }
                else if (domainID > 0 && objDomainConfiguration.domainID > 0)
                {
                    // Example: the caller sends domainID 12 and the procedure returns 12, or any
                    // other positive ID, so the status is DOMAINUPDATED. No user, file-location,
                    // IIS or DNS step runs for updates.
                    Result = "DOMAINUPDATED";
                }
                else
                {
                    // Reached whenever the procedure returns 0 or a negative number, whatever the
                    // caller sent. For instance, input 0 with a returned 0 gives DOMAINEXISTS, and
                    // no follow-up step runs.
                    Result = "DOMAINEXISTS";
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns file, hosting and API settings for a domain and module from
        /// [API].[GetFileLocation], reading the first row only. Each property goes through
        /// Convert.ToString, so DBNull columns become empty strings rather than null. When the
        /// procedure returns no rows, the object keeps whatever defaults ClsFileUpload gives it,
        /// and rows after the first are ignored.
        /// </summary>
        public async Task<ClsFileUpload> GetFileLocationDA(long DomainID, string ModuleName)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                // Both parameters name ParameterDirection.Input explicitly, whereas most methods
                // here use the three-argument DBParameter constructor.
                DataHelper.DataHelper.DBParameter objParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);
                objParam = new DataHelper.DataHelper.DBParameter("@ModuleName", ModuleName, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var table = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetFileLocation]", ObJParameterCOl, CommandType.StoredProcedure));
                ClsFileUpload file = new ClsFileUpload();
                if (table != null && table.Rows.Count > 0)
                {
                    file.DomainUrl = Convert.ToString(table.Rows[0]["DomainUrl"]);
                    file.Abbreviation = Convert.ToString(table.Rows[0]["Abbreviation"]);
                    file.File_Location = Convert.ToString(table.Rows[0]["File_Location"]);
                    file.SFTPRequired = Convert.ToString(table.Rows[0]["SFTPRequired"]);
                    file.ServerIPAddess = Convert.ToString(table.Rows[0]["ServerIPAddess"]);
                    file.HostedZoneID = Convert.ToString(table.Rows[0]["HostedZoneID"]);
                    file.CDNRequired = Convert.ToString(table.Rows[0]["CDNRequired"]);
                    file.ApplicationPath = Convert.ToString(table.Rows[0]["ApplicationPath"]);
                    file.VimeoAccessToken = Convert.ToString(table.Rows[0]["VimeoAccessToken"]);
                    file.ApiUrl = Convert.ToString(table.Rows[0]["ApiUrl"]);
                }
                return file;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns the menu entries for a domain and user as a flat list in the order the procedure
        /// returns them. Each entry carries its Parent_ID and Sequence, but nothing here sorts or
        /// nests them. Display_Order is read as an int and the two ID columns as longs, so NULLs in
        /// any of those three columns make the mapping throw.
        /// </summary>
        public async Task<List<ClsUserMenuStructure>> GetUserMenuStructure(long DomainID, string UserCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);


                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var table = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserMenuStructure]", paramCol, CommandType.StoredProcedure));

                List<ClsUserMenuStructure> List = new List<ClsUserMenuStructure>();
                if (table != null)
                {
                    IList<ClsUserMenuStructure> result = table.AsEnumerable().Select(row =>
                        new ClsUserMenuStructure
                        {
                            Ref_MenuStructure_ID = row.Field<long>("Ref_MenuStructure_ID"),
                            Parent_ID = row.Field<long>("Parent_ID"),
                            Sequence = row.Field<int>("Display_Order"),
                            Name = row.Field<string>("Display_Name"),
                            PageUrl = row.Field<string>("PageUrl"),
                            ImagePath = row.Field<string>("ImagePath"),
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<List<ClsDomainAnalyticsWidget>> AddModifyDomainAnalyticsWidget(string UserCode, ClsDomainAnalyticsWidget ObjAnalyticsWidget)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@DomainID", ObjAnalyticsWidget.DomainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@AnalyticID", ObjAnalyticsWidget.AnalyticID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@AnalyticsTab", ObjAnalyticsWidget.AnalyticsTab, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@WidgetType", ObjAnalyticsWidget.WidgetType, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@WidgetIdentifier", ObjAnalyticsWidget.WidgetIdentifier, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@WidgetName", ObjAnalyticsWidget.WidgetName, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@WidgetAPIUrl", ObjAnalyticsWidget.WidgetAPIUrl, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@WidgetUI", ObjAnalyticsWidget.WidgetUI, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@WidgetInfo", ObjAnalyticsWidget.WidgetInfo, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@WidgetSequence", ObjAnalyticsWidget.WidgetSequence, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@IsActive", ObjAnalyticsWidget.IsActive, DbType.Boolean);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyDomainAnalyticsWidget]", paramCol, CommandType.StoredProcedure));

                List<ClsDomainAnalyticsWidget> List = new List<ClsDomainAnalyticsWidget>();
                // When the procedure returns no rows the caller gets an empty list and no Response
                // text, so an empty result is the only signal that nothing was echoed back.
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsDomainAnalyticsWidget> result = Result.AsEnumerable().Select(row =>
                        new ClsDomainAnalyticsWidget
                        {
                            AnalyticID = row.Field<long>("Ref_Analytics_ID"),
                            AnalyticsTab = row.Field<string>("AnalyticsTab"),
                            WidgetType = row.Field<string>("WidgetType"),
                            WidgetIdentifier = row.Field<string>("WidgetIdentifier"),
                            WidgetName = row.Field<string>("WidgetName"),
                            WidgetAPIUrl = row.Field<string>("WidgetAPIUrl"),
                            WidgetUI = row.Field<string>("WidgetUI"),
                            WidgetInfo = row.Field<string>("WidgetInfo"),
                            WidgetSequence = row.Field<string>("WidgetSequence"),
                            IsActive = row.Field<bool>("ACTIVE_FLAG"),
                            Response = row.Field<string>("Response"),
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The only public method here besides Dispose that does not return a Task: the helper is
        /// called directly, so the calling thread blocks until the procedure finishes. One
        /// ClsDomainSettings is produced per returned row with only Switch_Options set, and an
        /// empty list comes back when no row matches the domain and switch name.
        /// </summary>
        public List<ClsDomainSettings> GetDomainSettingsUsingSwitchNameDA(long DomainID, string SwitchName)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter objParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);
                objParam = new DataHelper.DataHelper.DBParameter("@SwitchName ", SwitchName, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var table = objDBHelper.ExecuteDataTable("API.[GetDomainSettingsUsingSwitchName]", ObJParameterCOl, CommandType.StoredProcedure);

                List<ClsDomainSettings> List = new List<ClsDomainSettings>();
                if (table != null && table.Rows.Count > 0)
                {
                    IList<ClsDomainSettings> result = table.AsEnumerable().Select(row =>
                               new ClsDomainSettings
                               {
                                   SwitchOptions = row.Field<string>("Switch_Options"),
                               }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Saves a panel configuration for a domain. Response is sent in as a parameter and also
        /// read back from each returned row. PanelSize travels as Int32 and PanelSequence as a
        /// string. DomainID is not mapped into the returned panels, so it holds its default value
        /// there.
        /// </summary>
        public async Task<List<ClsPanelConfiguration>> AddModifyDomainPanelConfiguration(string UserCode, ClsPanelConfiguration ObjPanelConfiguration)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@DomainID", ObjPanelConfiguration.DomainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PanelID", ObjPanelConfiguration.PanelID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PanelIdentifier", ObjPanelConfiguration.PanelIdentifier, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PanelName", ObjPanelConfiguration.PanelName, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@APIUrl", ObjPanelConfiguration.APIUrl, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ChildAPIUrl", ObjPanelConfiguration.ChildAPIUrl, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PanelSize", ObjPanelConfiguration.PanelSize, DbType.Int32);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PanelSequence", ObjPanelConfiguration.PanelSequence, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ViewAfterLogin", ObjPanelConfiguration.ViewAfterLogin, DbType.Boolean);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@IsActive", ObjPanelConfiguration.IsActive, DbType.Boolean);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Response", ObjPanelConfiguration.Response, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[AddModifyDomainPanelConfiguration]", paramCol, CommandType.StoredProcedure));

                List<ClsPanelConfiguration> List = new List<ClsPanelConfiguration>();
                // A null table and a table with zero rows both return the empty list, so the
                // caller cannot tell those two cases apart.
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsPanelConfiguration> result = Result.AsEnumerable().Select(row =>
                        new ClsPanelConfiguration
                        {
                            PanelID = row.Field<long>("Ref_Panel_ID"),
                            PanelIdentifier = row.Field<string>("PanelIdentifier"),
                            PanelName = row.Field<string>("PanelName"),
                            APIUrl = row.Field<string>("APIUrl"),
                            ChildAPIUrl = row.Field<string>("ChildAPIUrl"),
                            PanelSize = row.Field<int>("PanelSize"),
                            PanelSequence = row.Field<string>("PanelSequence"),
                            ViewAfterLogin = row.Field<bool>("ViewAfterLogin"),
                            IsActive = row.Field<bool>("ACTIVE_FLAG"),
                            Response = row.Field<string>("Response"),
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Saves a package, then writes its module links, then works out a status code. The ID
        /// returned by [API].[AddModifyDomainPackage] drives both later steps: modules are written
        /// only when it is positive. The status follows the same rule as AddModifyDomain: positive
        /// with input 0 gives PACKAGEADDED, positive with a positive input gives PACKAGEUPDATED,
        /// and anything else gives PACKAGEEXISTS.
        /// </summary>
        public async Task<string> AddModifyDomainPackage(string UserCode, ClsDomainPackageList ObjDomainPackage)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@DomainID", ObjDomainPackage.domainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Ref_Package_ID", ObjDomainPackage.packageID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PackageName", ObjDomainPackage.packageName, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PackageType", ObjDomainPackage.packageType, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Description", ObjDomainPackage.description, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PackageThumbnail", ObjDomainPackage.packageThumbnail, DbType.String);
                paramCol.Add(i);
                // TotalCost and MaxDiscountInAmount are sent as strings, while
                // GetDomainPackageList reads the same fields back as decimal.
                i = new DataHelper.DataHelper.DBParameter("@TotalCost", ObjDomainPackage.totalCost, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@MaxDiscountInAmount", ObjDomainPackage.maxDiscountInAmount, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ValidityInDays", ObjDomainPackage.validityInDays, DbType.Int16);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ActiveFlag", ObjDomainPackage.active_Flag, DbType.Boolean);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Res = await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyDomainPackage]", paramCol, CommandType.StoredProcedure));
                // Convert.ToInt64 turns a null scalar into 0. That skips the module step and leads
                // to PACKAGEEXISTS.
                long packageID = Convert.ToInt64(Res);

                if (packageID > 0)
                {
                    // Builds one text batch with an EXEC per module, each starting with two spaces
                    // so consecutive statements stay separated. Example: packageID 42 and a module
                    // with ModuleType Video, moduleID 7, moduleValue a%27b (URL-decoded to a'b,
                    // then quote-doubled), noOfTimeAccess 3, validityInDays 30 and UserCode U1 add
                    // the statement EXEC [API].[AddModifyPackageModule]
                    // 42,'Video',7,'a''b',3,30,'U1'.
                    StringBuilder moduleSting = new StringBuilder();
                    ObjDomainPackage.packageModule.ForEach(module =>
                    {
                        moduleSting.Append("  EXEC [API].[AddModifyPackageModule] " + Convert.ToString(packageID) + ",'" + EscapeSqlLiteral(module.ModuleType) + "'," + Convert.ToString(module.moduleID) + ",'" + EscapeSqlLiteral(System.Web.HttpUtility.UrlDecode(module.moduleValue)) + "'," + module.noOfTimeAccess.ToString() + "," + module.validityInDays.ToString() + ",'" + EscapeSqlLiteral(UserCode) + "'");
                    });
                    // An empty module list leaves the builder empty, and no batch is sent. The
                    // batch runs synchronously after the package write and before the status is
                    // chosen, so an error in it leaves through the catch and no status string is
                    // returned.
                    if (Convert.ToString(moduleSting) != "")
                        objDBHelper.ExecuteNonQuery(Convert.ToString(moduleSting), CommandType.Text);
                }

                string Result;

                // packageID here is the value returned by the procedure, and
                // ObjDomainPackage.packageID is the one the caller sent; comparing the two is what
                // separates an add from an update.
                if (packageID > 0 && ObjDomainPackage.packageID == 0)
                {
                    Result = "PACKAGEADDED";
                }
                else if (packageID > 0 && ObjDomainPackage.packageID > 0)
                {
                    Result = "PACKAGEUPDATED";
                }
                else
                {
                    Result = "PACKAGEEXISTS";
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Doubles every single quote so the value stays inside the quoted literal it is placed in;
        /// for example it's becomes it''s. Null stays null, and concatenating null adds nothing, so
        /// a null value ends up as the empty literal '' in the batch.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }
        /// <summary>
        /// Reads packages and their modules from a two-table result: table 0 holds one row per
        /// package and table 1 holds module rows. Each package's module list is built by scanning
        /// all of table 1 for rows with the same Ref_Package_ID, and that scan repeats for every
        /// package, so the work grows with packages times modules. A package with no matching
        /// module rows gets an empty list.
        /// </summary>
        public async Task<List<ClsDomainPackageList>> GetDomainPackageList(long DomainID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetDomainPackageList]", paramCol, CommandType.StoredProcedure));

                List<ClsDomainPackageList> List = new List<ClsDomainPackageList>();
                // The first table must have rows for anything to be mapped; when it has none, the
                // caller gets an empty list even if module rows exist.
                if (Result != null && Result.Tables.Count > 0 && Result.Tables[0].Rows.Count > 0)
                {
                    IList<ClsDomainPackageList> result = Result.Tables[0].AsEnumerable().Select(row =>
                        new ClsDomainPackageList
                        {
                            packageID = row.Field<long>("Ref_Package_ID"),
                            packageName = row.Field<string>("Name"),
                            packageType = row.Field<string>("PackageType"),
                            description = row.Field<string>("Description"),
                            totalCost = row.Field<decimal>("TotalCost"),
                            maxDiscountInAmount = row.Field<decimal>("MaxDiscountInAmount"),
                            packageThumbnail = row.Field<string>("ThumbnailImageUrl"),
                            validityInDays = row.Field<int>("ValidityInDays"),
                            assignmentCount = row.Field<int>("AssignmentCount"),
                            active_Flag = row.Field<bool>("ACTIVE_FLAG"),
                            packageModule = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_Package_ID") == row.Field<long>("Ref_Package_ID")).Select(module =>
                              new ClsDomainPackageModuleList
                              {
                                  ModuleType = module.Field<string>("ModuleType"),
                                  moduleID = module.Field<long>("Ref_Module_ID"),
                                  moduleName = module.Field<string>("ModuleName"),
                                  moduleValue = module.Field<string>("ModuleValue"),
                                  noOfTimeAccess = module.Field<int>("NoOfTimeAccess"),
                                  validityInDays = module.Field<int>("ValidityInDays")
                              }).ToList()
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Loads every domain in one call to [dbo].[GetDomainHierarchy] and builds the tree in
        /// memory, starting from parent ID 0, so the top-level nodes are the rows whose Parent_ID
        /// is 0.
        /// </summary>
        public async Task<List<DomainHierarchy>> GetDomainHierarchies()
        {
            try
            {
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var dtDomain = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[GetDomainHierarchy]", CommandType.StoredProcedure));

                long parentID = 0;
                return GetDomainHierarchicalList(dtDomain, parentID);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Prepares the inputs for the recursive build: the sorted distinct Parent_ID values, a
        /// starting level and a flat list of nodes. The level is the position of ParentID among
        /// those values. The query returns ParentID when some row has it and 0 otherwise, the
        /// default long from FirstOrDefault, and IndexOf gives -1 if that value is absent too.
        /// Example: Parent_IDs 5, 0, 1, 1 give parents [0, 1, 5], and ParentID 0 gives level 0.
        /// </summary>
        private List<DomainHierarchy> GetDomainHierarchicalList(DataTable dtDomain, long ParentID)
        {
            long[] parents = dtDomain.AsEnumerable().Select(row => row.Field<long>("Parent_ID")).Distinct().OrderBy(x => x).ToArray();

            // Because the array is sorted, the starting level is the rank of ParentID among
            // distinct parents, e.g. 1 in [0, 1, 5] gives level 1.
            int level = Array.IndexOf(parents, (from x in dtDomain.AsEnumerable()
                                                where x.Field<long>("Parent_ID") == ParentID
                                                select x.Field<long>("Parent_ID")).FirstOrDefault());
            // Each row is copied once into a flat list with IsSelected false. The recursion then
            // filters this list instead of reading the DataTable again.
            List<DomainHierarchy> objDomainList = dtDomain.AsEnumerable().Select(row =>
                      new DomainHierarchy
                      {
                          Ref_Domain_ID = row.Field<long>("Ref_Domain_ID"),
                          DomainName = row.Field<string>("DomainName"),
                          Parent_ID = row.Field<long>("Parent_ID"),
                          HasChildren = row.Field<bool>("HasChildren"),
                          IsSelected = false,
                      }).ToList();
            return CreateDomainHierarchicalList(objDomainList, parents, ParentID, level);
        }

        /// <summary>
        /// Builds the children of ParentID recursively, adding 1 to level at each depth and
        /// stopping when level reaches the number of distinct parent IDs. The tree therefore never
        /// gets deeper than that count, even if the data loops back on itself. Example: rows A(1,
        /// parent 0), B(2, parent 1) and C(3, parent 2) give parents [0,1,2]. Level 0 returns A,
        /// level 1 puts B under A, level 2 puts C under B, and at level 3 C gets an empty Children
        /// list.
        /// </summary>
        private List<DomainHierarchy> CreateDomainHierarchicalList(List<DomainHierarchy> objDomainList, long[] parents, long ParentID, int level)
        {
            // Starts empty, so a node with no children, or one at the depth limit, gets an empty
            // list rather than null, and callers can walk Children without null checks.
            List<DomainHierarchy> Domainrows = new List<DomainHierarchy>();
            if (level < parents.Length)
            {
                // Every matching row becomes a new node, and its Children come from a call one
                // level deeper with its own Ref_Domain_ID as the parent. The tree does not share
                // node objects with the flat list.
                Domainrows = objDomainList.Where(x => x.Parent_ID == ParentID).Select(row =>
                    new DomainHierarchy
                    {
                        Ref_Domain_ID = row.Ref_Domain_ID,
                        DomainName = row.DomainName,
                        Parent_ID = row.Parent_ID,
                        HasChildren = row.HasChildren,
                        IsSelected = false,
                        Children = CreateDomainHierarchicalList(objDomainList, parents, row.Ref_Domain_ID, level + 1)
                    }).ToList();
            }
            return Domainrows;
        }

        public async Task<List<ClsLanguageDomain>> GetLanguageByDomain(string DomainIDs, bool IsGlobal = false)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter ObjParam = new DataHelper.DataHelper.DBParameter("@RefDomainID", DomainIDs, DbType.String);
                paramCol.Add(ObjParam);
                ObjParam = new DataHelper.DataHelper.DBParameter("@IsGlobal", IsGlobal, DbType.Boolean);
                paramCol.Add(ObjParam);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var table = await Task.Run(() => objDBHelper.ExecuteDataTable("dbo.GetLanguagesWRTMultipleDomains", paramCol, CommandType.StoredProcedure));

                List<ClsLanguageDomain> List = new List<ClsLanguageDomain>();
                if (table != null)
                {
                    IList<ClsLanguageDomain> result = table.AsEnumerable().Select(row =>
                        new ClsLanguageDomain
                        {
                            Ref_Language_ID = row.Field<long>("Ref_Language_ID"),
                            Language_Name = row.Field<string>("Language_Name"),
                            DefaultLanguage = row.Field<bool?>("DefaultLanguage"),
                            Subscribers = row.Field<int>("Subscribers")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

       /// <summary>
       /// Builds a three-level structure from a three-table result: categories from table 0, their
       /// switch labels from table 1 matched on Ref_Category_ID, and each label's options from
       /// table 2 matched on Ref_Label_ID. Example: category 4 collects the table 1 rows whose
       /// Ref_Category_ID is 4, and label 10 among them collects the table 2 rows whose
       /// Ref_Label_ID is 10. Each match scans the whole inner table again for every parent row.
       /// </summary>
       public async Task<List<ClsDomainSwitchCategory>> GetDomainCategoryAndSwitchList(string UserCode, long Ref_Domain_ID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter ObjParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64);
                paramCol.Add(ObjParam);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                DataSet Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetDomainCategoryAndSwitchList]", paramCol, CommandType.StoredProcedure));

                List<ClsDomainSwitchCategory> List = new List<ClsDomainSwitchCategory>();
                // Only Tables.Count is checked before mapping, and the nested queries read tables
                // 1 and 2 as the procedure returns them.
                if (Result != null && Result.Tables.Count > 0)
                {
                    // A category with no label rows gets an empty domainSwitch list, and a label
                    // with no option rows gets an empty domainSwitchOptions list, never null.
                    // Category_Sequence and FieldSequence are read as ints here.
                    IList<ClsDomainSwitchCategory> result = Result.Tables[0].AsEnumerable().Select(category =>
                        new ClsDomainSwitchCategory
                        {
                            CategoryID = category.Field<long>("Ref_Category_ID"),
                            CategoryName = category.Field<string>("Category_Name"),
                            Sequence = category.Field<int>("Category_Sequence"),
                            DomainIDs = category.Field<string>("DomainIDs"),
                            ActiveFlag = category.Field<bool>("ActiveFlag"),
                            domainSwitch = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_Category_ID") == category.Field<long>("Ref_Category_ID")).Select(label => 
                                new ClsDomainSwitchList
                                {
                                    Ref_Label_ID = label.Field<long>("Ref_Label_ID"),
                                    ParentID = label.Field<long>("ParentID"),
                                    LabelName = label.Field<string>("Label_Name"),
                                    Description = label.Field<string>("Description"),
                                    LabelControlKey = label.Field<string>("Label_Control_Name"),
                                    ControlType = label.Field<string>("Control_Type"),
                                    TextType = label.Field<string>("Text_Type"),
                                    Instruction = label.Field<string>("Instruction"),
                                    FileLocation = label.Field<string>("FileLocation"),
                                    Sequence = label.Field<int>("FieldSequence"),
                                    ActiveFlag = label.Field<bool>("ActiveFlag"),
                                    domainSwitchOptions = Result.Tables[2].AsEnumerable().Where(x => x.Field<long>("Ref_Label_ID") == label.Field<long>("Ref_Label_ID")).Select(options => 
                                      new ClsDomainSwitchOptions
                                      {
                                        Ref_Control_Type_ID = options.Field<long>("Ref_Control_Type_ID"),
                                        ControlsOptions = options.Field<string>("Controls_Options"),
                                        Default_Value = options.Field<string>("Default_Value"),
                                      }).ToList(),
                                }).ToList(),
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates or edits a switch definition under a category, including its control type,
        /// options string, default value, instruction and file location. The procedure's scalar
        /// comes back as text, empty when it returns nothing. ControlsOptions and DefaultValue go
        /// through as single strings, so any list of options must already be packed into one string
        /// by the caller.
        /// </summary>
        public async Task<string> AddModifyDomainSwitch(string UserCode, ClsDomainSwitch objDomainSwitch)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Category_ID", objDomainSwitch.Ref_Category_ID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Ref_Label_ID", objDomainSwitch.Ref_Label_ID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@LabelName", objDomainSwitch.LabelName, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Description", objDomainSwitch.Description, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Sequence", objDomainSwitch.Sequence, DbType.Int32);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ControlType", objDomainSwitch.ControlType, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@TextType", objDomainSwitch.TextType, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ControlsOptions", objDomainSwitch.ControlsOptions, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@DefaultValue", objDomainSwitch.DefaultValue, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Instruction", objDomainSwitch.Instruction, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@FileLocation", objDomainSwitch.FileLocation, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ActiveFlag", objDomainSwitch.ActiveFlag, DbType.Boolean);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyDomainSwitch]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Applies one action to several categories of a domain, with the IDs packed in
        /// CategoryIDs. Each returned row is mapped back into CategoryIDs from the Name column
        /// together with its Response, so in the result CategoryIDs holds a name per row rather
        /// than the IDs that were sent.
        /// </summary>
        public async Task<List<ClsManageDomainCategory>> ManageDomainCategory(string UserCode, ClsManageDomainCategory ObjDomainCategory)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@DomainID", ObjDomainCategory.DomainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@CategoryIDs", ObjDomainCategory.CategoryIDs, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Action", ObjDomainCategory.Action, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ManageDomainCategory]", paramCol, CommandType.StoredProcedure));

                List<ClsManageDomainCategory> List = new List<ClsManageDomainCategory>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    // DomainID and Action are not mapped back, so each returned object carries
                    // only the Name value and the Response text.
                    IList<ClsManageDomainCategory> result = Result.AsEnumerable().Select(row =>
                        new ClsManageDomainCategory
                        {
                            CategoryIDs = row.Field<string>("Name"),
                            Response = row.Field<string>("Response")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<string> AddModifyDomainTheme(string UserCode, ClsDomainThemes ObjDomainTheme)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@DomainID", ObjDomainTheme.domainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Ref_Theme_ID", ObjDomainTheme.themeID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ThemeName", ObjDomainTheme.themeName, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ThemeType", ObjDomainTheme.themeType, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ThemeUrl", ObjDomainTheme.themeUrl, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PrimaryColor", ObjDomainTheme.primaryColor, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@SecondaryColor", ObjDomainTheme.secondaryColor, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ThemeThumbnail", ObjDomainTheme.themeThumbnail, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Description", ObjDomainTheme.description, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ActiveFlag", ObjDomainTheme.active_Flag, DbType.Boolean);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyDomainTheme]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists themes for a domain, leaving any filtering by name and type to
        /// [API].[GetDomainThemeList]; the name and type strings are sent as given, nulls included.
        /// domainID is not mapped into the returned objects. Unlike most methods here the catch
        /// rethrows with throw, which keeps the original exception unchanged.
        /// </summary>
        public async Task<List<ClsDomainThemes>> GetDomainThemeList(string UserCode, long DomainID, string ThemeName, string ThemeType)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ThemeName", ThemeName, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ThemeType", ThemeType, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetDomainThemeList]", paramCol, CommandType.StoredProcedure));

                List<ClsDomainThemes> List = new List<ClsDomainThemes>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsDomainThemes> result = Result.AsEnumerable().Select(row =>
                        new ClsDomainThemes
                        {
                            themeID = row.Field<long>("Ref_Theme_ID"),
                            themeName = row.Field<string>("ThemeName"),
                            themeType = row.Field<string>("ThemeType"),
                            themeUrl = row.Field<string>("ThemeUrl"),
                            primaryColor = row.Field<string>("PrimaryColor"),
                            secondaryColor = row.Field<string>("SecondaryColor"),
                            themeThumbnail = row.Field<string>("ThemeThumbnail"),
                            description = row.Field<string>("Description"),
                            active_Flag = row.Field<bool>("ACTIVE_FLAG")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Sets the value of one switch for one domain and returns the procedure's scalar as text.
        /// AddModifyDomainSettings takes switch IDs and values as two strings for many switches,
        /// where this method takes a single ID and value.
        /// </summary>
        public async Task<string> AddModifyDomainSwitchValue(string UserCode, ClsDomainSwitchValue objDomainSwitch)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objDomainSwitch.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@SwitchID", objDomainSwitch.SwitchID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@SwitchValue", objDomainSwitch.SwitchValue, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyDomainSwitchValue]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns ID and name pairs from [API].[GetCustomMenuDomainList]; no parameters are sent,
        /// and an empty list means the procedure returned no rows or no table.
        /// </summary>
        public async Task<List<ClsCustomMenuDomain>> GetCustomMenuDomainList()
        {
            try
            {
                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetCustomMenuDomainList]", CommandType.StoredProcedure));

                List<ClsCustomMenuDomain> List = new List<ClsCustomMenuDomain>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsCustomMenuDomain> result = Result.AsEnumerable().Select(row =>
                        new ClsCustomMenuDomain
                        {
                            DomainID = row.Field<long>("Ref_Domain_ID"),
                            DomainName = row.Field<string>("DomainName"),
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Lists app revisions for a domain. The major, minor and patch parts come back as separate
        /// ints, so the list keeps the procedure's row order and nothing here compares versions.
        /// RevisionSubmissionDate is read as a non-nullable DateTime, so a NULL there throws.
        /// Ref_Domain_ID is not mapped back into the results.
        /// </summary>
        public async Task<List<ClsAppRevision>> GetAppRevisionList(long DomainID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetAppRevisionList]", paramCol, CommandType.StoredProcedure));

                List<ClsAppRevision> List = new List<ClsAppRevision>();
                // Only null is checked; a table with no rows falls through and returns the empty
                // list.
                if (Result != null)
                {
                    IList<ClsAppRevision> result = Result.AsEnumerable().Select(row =>
                        new ClsAppRevision
                        {
                            AppBundleID = row.Field<string>("AppBundleID"),
                            PlatFormName = row.Field<string>("PlatformName"),
                            MajorRevision = row.Field<int>("Major_Revision"),
                            MinorRevision = row.Field<int>("Minor_Revision"),
                            PatchRevision = row.Field<int>("Patch_Revision"),
                            PromptToUser = row.Field<bool>("PromptToUser"),
                            IsUpdateRequired = row.Field<bool>("IsUpdateRequired"),
                            ReleaseNote = row.Field<string>("ReleaseNote"),
                            RevisionSubmissionDate = row.Field<DateTime>("RevisionSubmissionDate"),
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends one revision to [API].[ReleaseNewAppRevision]; the method and procedure names
        /// differ, which matters when tracing calls between code and database. Unlike most writers
        /// in this class it takes no UserCode. The procedure's scalar is returned as text.
        /// </summary>
        public async Task<string> AddNewAppRevision(ClsAppRevision objAppRevision)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objAppRevision.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@AppBundleID", objAppRevision.AppBundleID, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PlatFormName", objAppRevision.PlatFormName, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@MajorRevision", objAppRevision.MajorRevision, DbType.Int32);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@MinorRevision", objAppRevision.MinorRevision, DbType.Int32);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PatchRevision", objAppRevision.PatchRevision, DbType.Int32);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PromptToUser", objAppRevision.PromptToUser, DbType.Boolean);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@IsUpdateRequired", objAppRevision.IsUpdateRequired, DbType.Boolean);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@ReleaseNote", objAppRevision.ReleaseNote, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@RevisionSubmissionDate", objAppRevision.RevisionSubmissionDate, DbType.DateTime);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[ReleaseNewAppRevision]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies one action to several packages of a domain, with the IDs packed in packageIDs.
        /// As in ManageDomainCategory, the result reuses packageIDs to hold each returned row's
        /// Package column beside its Response, so the list does not echo the IDs that were sent.
        /// </summary>
        public async Task<List<ClsManagePackage>> ManageDomainPackage(string UserCode, ClsManagePackage ObjDomainPackage)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@DomainID", ObjDomainPackage.domainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@PackageIDs", ObjDomainPackage.packageIDs, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Action", ObjDomainPackage.Action, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ManageDomainPackage]", paramCol, CommandType.StoredProcedure));

                List<ClsManagePackage> List = new List<ClsManagePackage>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsManagePackage> result = Result.AsEnumerable().Select(row =>
                        new ClsManagePackage
                        {
                            packageIDs = row.Field<string>("Package"),
                            Response = row.Field<string>("Response")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Stores switch ordering within a category. SwitchSequence goes out as one string,
        /// unparsed here, together with the category and switch IDs, and the procedure's scalar
        /// comes back as text.
        /// </summary>
        public async Task<string> AddModifyDomainSwitchSequence(string UserCode, ClsDomainSwitchSequence objDomainSwitch)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Category_ID", objDomainSwitch.Ref_Category_ID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Ref_Switch_ID", objDomainSwitch.Ref_Switch_ID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@SwitchSequence", objDomainSwitch.SwitchSequence, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyDomainSwitchSequence]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs an action against a switch and returns the procedure's scalar as text, empty when
        /// it returns nothing.
        /// </summary>
        public async Task<string> ManageDomainSwitch(string UserCode, string SwitchID, string Action)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@SwitchID", SwitchID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@Action", Action, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[ManageDomainSwitch]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Saves switch values for one domain in a single call. DomainSwitchIDs and
        /// DomainSwitchValues are sent as two separate strings, unchanged, so any pairing of IDs
        /// with values happens inside [API].[AddModifyDomainSettings].
        /// </summary>
        public async Task<string> AddModifyDomainSettings(string UserCode, ClsDomainSwitchValues objDomainSwitch)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", objDomainSwitch.Ref_Domain_ID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@DomainSwitchIDs", objDomainSwitch.DomainSwitchIDs, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@DomainSwitchValues", objDomainSwitch.DomainSwitchValues, DbType.String);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                return Convert.ToString(await Task.Run(() => objDBHelper.ExecuteScalar("[API].[AddModifyDomainSettings]", paramCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Modules available to one domain for one user, mapped to ID and name only. An overload
        /// with the same name takes a string of domain IDs and calls a different procedure.
        /// </summary>
        public async Task<List<ClsDomainModules>> GetDomainModules(long DomainID, string UserCode)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64);
                paramCol.Add(i);
                i = new DataHelper.DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var table = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetDomainModules]", paramCol, CommandType.StoredProcedure));

                List<ClsDomainModules> List = new List<ClsDomainModules>();
                if (table != null)
                {
                    IList<ClsDomainModules> result = table.AsEnumerable().Select(row =>
                        new ClsDomainModules
                        {
                            moduleID = row.Field<long>("Ref_Module_ID"),
                            moduleName = row.Field<string>("ModuleName")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<List<ClsParentDomainLIObjectList>> GetParentDomainLIObjectList(long DomainID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter objParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objParam);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var From = new List<ClsParentDomainLIObjectList>();
                await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetParentDomainLIObjectList]", ObJParameterCOl, CommandType.StoredProcedure));

                return From;
            }

            catch
            {
                throw;
            }
        }
        public async Task<List<ClsDomainModules>> GetDomainModules(string DomainIDs)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", DomainIDs, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var table = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetModulesWRTMultipleDomains]", paramCol, CommandType.StoredProcedure));

                List<ClsDomainModules> List = new List<ClsDomainModules>();
                if (table != null)
                {
                    IList<ClsDomainModules> result = table.AsEnumerable().Select(row =>
                        new ClsDomainModules
                        {
                            moduleID = row.Field<long>("Ref_Module_ID"),
                            moduleName = row.Field<string>("ModuleName")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns pages for a module ID string from USP_GetPageByModule. ModuleID is read back as
        /// a string, while PageModuleCRUD sends the same property with DbType.Int64.
        /// </summary>
        public async Task<List<ClsPageModules>> GetPageByModules(string ModuleID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter i = new DataHelper.DataHelper.DBParameter("@ModuleId", ModuleID, DbType.String);
                paramCol.Add(i);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var table = await Task.Run(() => objDBHelper.ExecuteDataTable("USP_GetPageByModule", paramCol, CommandType.StoredProcedure));

                List<ClsPageModules> List = new List<ClsPageModules>();
                if (table != null)
                {
                    IList<ClsPageModules> result = table.AsEnumerable().Select(row =>
                        new ClsPageModules
                        {
                            PageID = row.Field<long>("PageID"),
                            PageName = row.Field<string>("PageName"),
                            ModuleID = row.Field<string>("ModuleID")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the other methods here, failures do not propagate: the catch returns the
        /// exception message as the result string. Callers therefore get either the procedure's
        /// scalar as text or an error message through the same return value, and have to tell them
        /// apart by content.
        /// </summary>
        public async Task<string> PageModuleCRUD(ClsPageModules clsPage)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection parameterCollection = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter dBParameter = new DataHelper.DataHelper.DBParameter("@ModuleID", clsPage.ModuleID, DbType.Int64, ParameterDirection.Input);
                parameterCollection.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@PageName", clsPage.PageName, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@CreatedBy", clsPage.CREATED_BY, DbType.Int64, ParameterDirection.Input);
                parameterCollection.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@UpdatedBy", clsPage.LAST_UPDATED_BY, DbType.Int64, ParameterDirection.Input);
                parameterCollection.Add(dBParameter);
                dBParameter = new DataHelper.DataHelper.DBParameter("@Result", "", DbType.String, ParameterDirection.Output);
                parameterCollection.Add(dBParameter);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                // The scalar is converted with ToString inside the Task.Run lambda, so that
                // conversion also runs on the thread-pool thread, and anything it throws reaches
                // the catch below.
                return await Task.Run(() => objDBHelper.ExecuteScalar("PageByModuleCRUD", parameterCollection, CommandType.StoredProcedure).ToString());
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }
        }

        public async Task<List<ClsLanguageDomain>> GetLanguageByDomain(long DomainID = 0, bool IsGlobal = false)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter ObjParam = new DataHelper.DataHelper.DBParameter("@RefDomainID", DomainID, DbType.Int64);
                paramCol.Add(ObjParam);
                ObjParam = new DataHelper.DataHelper.DBParameter("@IsGlobal", IsGlobal, DbType.Boolean);
                paramCol.Add(ObjParam);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var table = await Task.Run(() => objDBHelper.ExecuteDataTable("USP_GetLanguageDomains", paramCol, CommandType.StoredProcedure));

                List<ClsLanguageDomain> List = new List<ClsLanguageDomain>();
                if (table != null)
                {
                    IList<ClsLanguageDomain> result = table.AsEnumerable().Select(row =>
                        new ClsLanguageDomain
                        {
                            Ref_Language_ID = row.Field<long>("Ref_Language_ID"),
                            Language_Name = row.Field<string>("Language_Name"),
                            Subscribers = row.Field<int>("Subscribers")
                        }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// True only when the procedure returns at least one row and the first cell of the first
        /// row converts to true. For example, a first cell of 1 gives true, 0 gives false, and no
        /// rows gives false without any cell being read, thanks to the short-circuit &amp;&amp;.
        /// </summary>
        public async Task<bool> CheckIfDomainIsParentDomain(long Ref_Domain_ID)
        {
            try
            {
                DataHelper.DataHelper.DBParameterCollection paramCol = new DataHelper.DataHelper.DBParameterCollection();
                DataHelper.DataHelper.DBParameter ObjParam = new DataHelper.DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64);
                paramCol.Add(ObjParam);

                DataHelper.DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                var table = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[USP_CheckIfDomainIsParentDomain]", paramCol, CommandType.StoredProcedure));

                return (table.Rows.Count > 0 && Convert.ToBoolean(table.Rows[0][0]));
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Maps every domain with its parent, abbreviation and IsGlobalParent flag. IsGlobalParent
        /// is read with Field&lt;int&gt;, so the procedure has to return an integer column there; a
        /// bit column would make the mapping throw InvalidCastException. Unlike the other readers,
        /// the helper is called with the procedure name alone.
        /// </summary>
        public async Task<List<ClsGetAllDomain>> GetAllDomains()
        {
            try
            {
                DataTable Result = new DataTable();
                DataHelper.DataHelper.MSSqlDBHelper ObjDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(_configuration);
                Result = await Task.Run(() => ObjDBHelper.ExecuteDataTable("[API].[GeAllDomains]"));

                List<ClsGetAllDomain> List = new List<ClsGetAllDomain>();
                if (Result != null && Result.Rows.Count > 0)
                {
                    IList<ClsGetAllDomain> result = Result.AsEnumerable().Select(row => new ClsGetAllDomain
                    {
                        Ref_Domain_ID = row.Field<long>("Ref_Domain_ID"),
                        DomainName = row.Field<string>("DomainName"),
                        IsGlobalParent = row.Field<int>("IsGlobalParent"),
                        Parent_ID = row.Field<long>("Parent_ID"),
                        Abbreviation = row.Field<string>("Abbreviation"),
                    }).ToList();
                    List.AddRange(result);
                }
                return List;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Empty because the only field is the configuration, which this class receives but does
        /// not own. Each helper is created inside the method that uses it, so there is nothing left
        /// here to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
