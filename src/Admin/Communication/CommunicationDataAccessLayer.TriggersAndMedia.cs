/*
 * These methods of a partial data-access class each run one SQL Server stored procedure. Each one
 * builds a DBParameterCollection, creates a new MSSqlDBHelper from the shared _configuration, and
 * runs the procedure, so the methods share no state besides that configuration. The async readers
 * wrap the synchronous helper call in Task.Run, then turn DataTable rows into entity objects with
 * LINQ. Failures are handled differently per method: some rethrow, CreateMediaUploader returns the
 * exception text as its string result, and GetMediaUploader returns an empty list.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Communication;

namespace Galravia.API.DataAccessLayer.Admin.Communication
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    public partial class CommunicationDataAccessLayer : IDisposable
    {
        /// <summary>
        /// The call returns after the procedure has run, and exceptions rethrown here reach the
        /// caller.
        /// </summary>
        public void TriggerEventForAudience(EventTriggerRequestParameters requestParameters, string userCode)
        {
            // The catch only rethrows, so any exception from building parameters or running the
            // procedure reaches the caller unchanged.
            try
            {

                // Each parameter is added to the collection under the name the procedure expects,
                // with an explicit DbType and Input direction.
                DataHelper.DBParameterCollection ObJParameterCOl = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter objParm;

                objParm = new DataHelper.DBParameter("@Ref_Domain_ID", requestParameters.DomainID, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objParm);

                // The audience codes are joined into one comma-separated string, so two codes A
                // and B arrive in the procedure as "A,B". The event and template codes below are
                // passed the same way.
                objParm = new DataHelper.DBParameter("@Audience_Code", string.Join(",", requestParameters.Audiene_Code), DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParm);

                objParm = new DataHelper.DBParameter("@Event_Code", string.Join(",", requestParameters.Event_Code), DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParm);

                objParm = new DataHelper.DBParameter("@Template_Code", string.Join(",", requestParameters.Template_Code), DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParm);

                objParm = new DataHelper.DBParameter("@CreatedBy", userCode, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParm);
                objParm = new DataHelper.DBParameter("@Campaign", requestParameters.Campaign, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParm);

                // DisableResend is sent with DbType.String, not Boolean, so whatever value the
                // request holds is passed as text.
                objParm = new DataHelper.DBParameter("@DisableResend", requestParameters.DisableResend, DbType.String, ParameterDirection.Input);
                ObJParameterCOl.Add(objParm);


                objParm = new DataHelper.DBParameter("@IsDeleteAfterSent", requestParameters.IsDeleteAfterSent, DbType.Boolean, ParameterDirection.Input);
                ObJParameterCOl.Add(objParm);
                // NoOfDays and Priority are sent as 32-bit integers, while ThreadCount below and
                // DomainID above are sent as 64-bit integers.
                objParm = new DataHelper.DBParameter("@NoOfDays", requestParameters.NoOfDays, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(objParm);

                objParm = new DataHelper.DBParameter("@Priority", requestParameters.Priority, DbType.Int32, ParameterDirection.Input);
                ObJParameterCOl.Add(objParm);

                objParm = new DataHelper.DBParameter("@ThreadCount", requestParameters.ThreadCount, DbType.Int64, ParameterDirection.Input);
                ObJParameterCOl.Add(objParm);
               
                // A new helper is created from _configuration on each call; no helper or
                // connection object is kept on the instance.
                DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // ExecuteNonQuery's return value is discarded, so the caller learns nothing from
                // the procedure except through an exception.
                objDbHelper.ExecuteNonQuery("[dbo].[USP_TriggerEventForAudience]", ObJParameterCOl, CommandType.StoredProcedure);

              
               
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// getOnlyActive defaults to true, so a call with no argument returns only domains whose
        /// State is "active".
        /// </summary>
        public async Task<List<MailgunDomains>> GetDomains(bool getOnlyActive = true)
        {
            try
            {
                DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);


                        // Task.Run moves the blocking ExecuteDataTable call onto the thread pool;
                        // the LINQ chain then runs on the returned table once it arrives.
                        var dataList = (await Task.Run(() =>
                        {
                            // This procedure takes no parameters, and rows are filtered in memory.
                            // With getOnlyActive true, "Active" and "ACTIVE" also match because
                            // the comparison ignores case. Rows are then sorted by LogPriority in
                            // ascending order before mapping.
                            return objDbHelper.ExecuteDataTable("[Mailgun].[GetDomain]",CommandType.StoredProcedure);
                        })).AsEnumerable()
                                        .Where(x=> getOnlyActive? x.Field<string>("State") .Equals("active", StringComparison.OrdinalIgnoreCase) : x.Field<string>("State") .Equals(x.Field<string>("State")))
                                        .OrderBy(row => row.Field<int>("LogPriority"))
                                        .Select(row => new MailgunDomains
                                        {
                                            CreatedAt = row.Field<string>("CreatedAt"),
                                            Name = row.Field<string>("DomainName"),
                                            SMTPLogin = row.Field<string>("SMTPLogin"),
                                            SMTPPassword = row.Field<string>("SMTPPassword"),
                                            SpamAction = row.Field<string>("SpamAction"),
                                            State = row.Field<string>("State"),
                                            WildCard = row.Field<bool>("WildCard")
                                        })
                                        .ToList();
                        // The list keeps the LogPriority order, so lower LogPriority values come
                        // first.
                        return dataList;
                    

                
            }
            catch (Exception)
            {

                // A bare throw keeps the original stack trace when the exception reaches the
                // caller.
                throw;
            } 
        }
       
        /// <summary>
        /// The procedure's scalar result is returned as a string via ToString. Because the catch
        /// returns ex.ToString(), a caller gets a string both on success and on failure and has to
        /// inspect the text to tell them apart.
        /// </summary>
        public async Task<string> CreateMediaUploader(MediaUploader obj, string UserCode)
        {
            try
            {

                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter param;              
                // These DBParameter calls pass no direction, unlike TriggerEventForAudience; the
                // helper's default applies.
                param = new DataHelper.DBParameter("@FileName", obj.FileName, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@FilePath", obj.FilePath, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@Ref_Domain_Id", obj.Ref_Domain_Id, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);               
                // Flag is passed through as given and is the only value here that does not
                // describe the file, its domain or the user.
                param = new DataHelper.DBParameter("@Flag", obj.Flag, DbType.String);
                paramCol.Add(param);
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                return await Task.Run(() =>
                {
                    // ExecuteScalar returns the first column of the first row. Calling ToString on
                    // it inside Task.Run means any exception it throws is caught by the catch
                    // below.
                    return objDBHelper.ExecuteScalar("[dbo].[USP_ManageMediaAsset]", paramCol, CommandType.StoredProcedure).ToString();
                });
            }
            catch (Exception ex)
            {

                return ex.ToString();
            }
        }
        public async Task<List<MediaUploader>> GetMediaUploader(long Ref_Domain_Id, string UserCode)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter param;
                param = new DataHelper.DBParameter("@Ref_Domain_Id", Ref_Domain_Id, DbType.Int64);
                paramCol.Add(param);              
                param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
                // Each row of the returned table becomes one MediaUploader. CREATED_BY is read
                // into UserCode and CREATED_DATETIME into CreatedDatetime.
                return (await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataTable("[dbo].[USP_ManageMediaAsset]", paramCol, CommandType.StoredProcedure);
                })).AsEnumerable().Select(row => new MediaUploader
                {
                    FileName = row.Field<string>("FileName"),
                    FilePath = row.Field<string>("FilePath"),
                    UserCode = row.Field<string>("CREATED_BY"),
                    CreatedDatetime = row.Field<DateTime>("CREATED_DATETIME")

                }).ToList();
            }
            catch (Exception)
            {
                // Any failure, including a column missing from the result, yields an empty list,
                // which the caller cannot tell apart from a domain with no media.
                return new List<MediaUploader>();
            }
        }
        /// <summary>
        /// One procedure call both applies the change described by Action and returns the resulting
        /// recipient rows.
        /// </summary>
        public async Task<List<ClsInvalidRecipients>> AddModifyInvalidRecipients(string UserCode, ClsInvalidRecipients ObjRecipients)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter param;

                param = new DataHelper.DBParameter("@DomainID", ObjRecipients.DomainID, DbType.Int64);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@RecipientID", ObjRecipients.RecipientID, DbType.Int64);
                paramCol.Add(param);
                // ModeCode is sent as a Guid and read back as a Guid from the first result table.
                param = new DataHelper.DBParameter("@ModeCode", ObjRecipients.ModeCode, DbType.Guid);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@RecipientContains", ObjRecipients.RecipientContains, DbType.String);
                paramCol.Add(param);
                param = new DataHelper.DBParameter("@Action", ObjRecipients.Action, DbType.String);
                paramCol.Add(param);                
                param = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(param);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // ExecuteDataSet is used rather than ExecuteDataTable, and only the first table of
                // the set is read below.
                var ds = await Task.Run(() =>
                {
                    return objDBHelper.ExecuteDataSet("[API].[AddModifyInvalidRecipients]", paramCol, CommandType.StoredProcedure);
                });

                List<ClsInvalidRecipients> list = new List<ClsInvalidRecipients>();
                // A null data set or one with no tables returns an empty list rather than failing.
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Ref_RC_ID is mapped to RecipientID. DomainID and Action are not read back,
                    // so they keep their defaults in the returned objects.
                    IList<ClsInvalidRecipients> filterList = ds.Tables[0].AsEnumerable().Select(row => new ClsInvalidRecipients
                    {
                        RecipientID = row.Field<long>("Ref_RC_ID"),
                        ModeCode = row.Field<Guid>("ModeCode"), 
                        RecipientContains = row.Field<string>("RecipientContains"),
                        Status = row.Field<string>("Status"),
                        IsActive = row.Field<bool>("IsActive")
                    }).ToList();
                    list.AddRange(filterList);
                }
                return list;

               
                 
            }catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Dispose does nothing, because each method creates its own helper and the shown code
        /// holds no disposable fields.
        /// </summary>
        public void Dispose()
        {
        }

    }
}
