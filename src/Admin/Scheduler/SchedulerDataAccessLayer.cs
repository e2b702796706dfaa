/*
 * Reads and writes scheduler records in SQL Server through stored procedures, and maps the
 * returned rows onto scheduler entity objects. Each public method builds a DBParameterCollection,
 * creates a new MSSqlDBHelper from the stored configuration, runs one procedure inside Task.Run
 * and converts the result. Scheduler headers go through [Scheduler].[USP_ManageScheduler], whose
 * @Task code ("I", "U", "D", "ACTIVATE", "DE-ACTIVATE", "S", "SA") picks the operation. Condition
 * rows go through USP_ManageSchedulerConditions, and lookup lists come from USP_GetRequiredData as
 * seven result sets. The only shared state is the configuration, so the methods need no call
 * order, and every call passes the domain ID as @Ref_Domain_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.Scheduler;

namespace Galravia.API.DataAccessLayer.Admin.Scheduler
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    /// <summary>
    /// Scheduler Data Access Layer
    /// </summary>
    public class SchedulerDataAccessLayer : IDisposable
    {
        #region Variables

        /// <summary>
        /// Handed to every MSSqlDBHelper this class creates; it is the only state the instance
        /// keeps between calls.
        /// </summary>
        private IConfiguration _configuration;

        #endregion

        #region Constructor
        /// <summary>
        /// Only stores the configuration. No helper or connection is created here, so each method
        /// builds its own when it runs.
        /// </summary>
        public SchedulerDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Loads the lookup lists for one domain in a single round trip and maps each result set by
        /// position onto one list of RequiredData. It always returns a RequiredData instance, but
        /// the lists are filled only when exactly seven tables come back.
        /// </summary>
        public async Task<RequiredData> GetRequiredData(long domainID)
        {
            try
            {
                RequiredData requiredData = new RequiredData();
                DataHelper.DBParameterCollection dBParameterCollection = new DataHelper.DBParameterCollection();
                // Domain ID is the only input; the procedure returns the same seven lists for
                // every caller in that domain.
                DataHelper.DBParameter dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                // Task.Run moves the synchronous ExecuteDataSet call onto a thread-pool thread so
                // the caller's thread is not blocked; the database call itself still runs
                // synchronously on that worker.
                var dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[Scheduler].[USP_GetRequiredData]", dBParameterCollection, CommandType.StoredProcedure));
                // Tables are read by index, so the count check guards the indexing below. With six
                // or eight tables nothing is mapped and a RequiredData with unfilled lists is
                // returned without an error.
                if (dataSet != null && dataSet.Tables.Count == 7)
                {
                    // Table 0 holds the frequencies. Field<string> yields null for a DBNull cell,
                    // while Field<Guid> and other value-type reads further down throw
                    // InvalidCastException on DBNull.
                    requiredData.frequencies = dataSet.Tables[0].AsEnumerable().Select(row => new Frequency
                    {
                        identifier = row.Field<string>("Identifier"),
                        name = row.Field<string>("Name")
                    }).ToList();

                    // Table 1 holds the schedule parameters, keyed by the ScheduleParameterCode
                    // column rather than a "_Code"-suffixed name like the tables after it.
                    requiredData.parameters = dataSet.Tables[1].AsEnumerable().Select(row => new Parameter
                    {
                        code = row.Field<Guid>("ScheduleParameterCode"),
                        name = row.Field<string>("Name")
                    }).ToList();

                    // Table 2 holds the reference points. A reordered SELECT in the procedure
                    // would make these column names miss and throw at run time, not at compile
                    // time.
                    requiredData.referencePoints = dataSet.Tables[2].AsEnumerable().Select(row => new ModuleReferencePoint
                    {
                        code = row.Field<Guid>("ReferencePoint_Code"),
                        name = row.Field<string>("Name")
                    }).ToList();

                    // Table 3 holds the events; they carry an identifier instead of a name.
                    requiredData.events = dataSet.Tables[3].AsEnumerable().Select(row => new ModuleEvent
                    {
                        code = row.Field<Guid>("Event_Code"),
                        identifier = row.Field<string>("Identifier")
                    }).ToList();

                    // Table 4 holds the communication modes.
                    requiredData.modes = dataSet.Tables[4].AsEnumerable().Select(row => new Mode
                    {
                        code = row.Field<Guid>("Mode_Code"),
                        name = row.Field<string>("Name")
                    }).ToList();

                    // Table 5 holds the templates. Each row carries Event_Code and Mode_Code, the
                    // same columns that identify rows in tables 3 and 4, which links a template to
                    // one event and one mode.
                    requiredData.templates = dataSet.Tables[5].AsEnumerable().Select(row => new ModuleTemplate
                    {
                        eventCode = row.Field<Guid>("Event_Code"),
                        modeCode = row.Field<Guid>("Mode_Code"),
                        code = row.Field<Guid>("Template_Code"),
                        identifier = row.Field<string>("Identifier")
                    }).ToList();

                    // Table 6 holds the activities, each tagged with the name of its module.
                    requiredData.activities = dataSet.Tables[6].AsEnumerable().Select(row => new ModuleActivity
                    {
                        code = row.Field<Guid>("Activity_Code"),
                        moduleName = row.Field<string>("Module_Name"),
                        name = row.Field<string>("Activity_Name")
                    }).ToList();
                }
                // Reached both after a full mapping and when the table count check failed, so
                // callers cannot tell an empty domain from a shape mismatch.
                return requiredData;
            }
            catch
            {
                // A bare throw rethrows the same exception with its original stack trace, so the
                // caller sees the helper's error unchanged.
                throw;
            }
        }


        public async Task<string> AddScheduler(long domainID, string userCode, SchedulerParameter schedulerParameter)
        {
            try
            {
                DataHelper.DBParameterCollection dBParameterCollection = new DataHelper.DBParameterCollection();
                // The @Task value selects the branch inside USP_ManageScheduler. The same
                // procedure also handles update, delete, activate, deactivate and both reads, so
                // these codes must match what it expects.
                DataHelper.DBParameter dBParameter = new DataHelper.DBParameter("@Task", "I", DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Identifier", schedulerParameter.identifier, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Name", schedulerParameter.name, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Description", schedulerParameter.description, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // Audience codes and the schedule are each passed as one string, exactly as
                // received; this method does not split or check them.
                dBParameter = new DataHelper.DBParameter("@AudienceCodes", schedulerParameter.audienceCodes, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // The event code is typed as a Guid, so the parameter object's eventCode value
                // must be convertible to a Guid.
                dBParameter = new DataHelper.DBParameter("@EventCode", schedulerParameter.eventCode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Frequency", schedulerParameter.frequency, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Schedule", schedulerParameter.schedules, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ObjectType", schedulerParameter.objectType, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ObjectID", schedulerParameter.objectID, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@IsActive", schedulerParameter.isActive, DbType.Boolean, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ActionBy", userCode, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                // ExecuteScalar reads a single value from the procedure's result; that value
                // becomes the method's return value.
                var returnCode = await Task.Run(() => objDBHelper.ExecuteScalar("[Scheduler].[USP_ManageScheduler]", dBParameterCollection, CommandType.StoredProcedure));
                // The scalar is converted with ToString, so a Guid or number returned by the
                // procedure reaches the caller in its text form.
                return returnCode.ToString();
            }
            catch
            {
                throw;
            }
        }

        public async Task<string> UpdateScheduler(long domainID, string userCode, SchedulerParameter schedulerParameter)
        {
            try
            {
                DataHelper.DBParameterCollection dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter dBParameter = new DataHelper.DBParameter("@Task", "U", DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // The scheduler code picks the row to change. It is the only parameter that
                // AddScheduler does not send.
                dBParameter = new DataHelper.DBParameter("@SchedulerCode", schedulerParameter.schedulerCode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Identifier", schedulerParameter.identifier, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Name", schedulerParameter.name, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Description", schedulerParameter.description, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@AudienceCodes", schedulerParameter.audienceCodes, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@EventCode", schedulerParameter.eventCode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Frequency", schedulerParameter.frequency, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Schedule", schedulerParameter.schedules, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ObjectType", schedulerParameter.objectType, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ObjectID", schedulerParameter.objectID, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@IsActive", schedulerParameter.isActive, DbType.Boolean, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ActionBy", userCode, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                // Uses the same procedure and the same text conversion of the scalar as
                // AddScheduler.
                var returnCode =await Task.Run(() => objDBHelper.ExecuteScalar("[Scheduler].[USP_ManageScheduler]", dBParameterCollection, CommandType.StoredProcedure));
                return returnCode.ToString();
            }
            catch
            {
                throw;
            }
        }
        
        public async Task AddSchedulerCondition(long domainID, string userCode, SchedulerTemplateParameter schedulerTemplateParameter)
        {
            try
            {
                DataHelper.DBParameterCollection dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter dBParameter = new DataHelper.DBParameter("@Task", "I", DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // Ties the new condition to its parent scheduler, normally a code returned by
                // AddScheduler or listed by GetSchedulers.
                dBParameter = new DataHelper.DBParameter("@SchedulerCode", schedulerTemplateParameter.schedulerCode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ModeCode", schedulerTemplateParameter.modeCode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@TemplateCode", schedulerTemplateParameter.templateCode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // To, CC and BCC are each passed as a single string; this method does not split or
                // validate the recipients.
                dBParameter = new DataHelper.DBParameter("@To", schedulerTemplateParameter.to, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@CC", schedulerTemplateParameter.cc, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@BCC", schedulerTemplateParameter.bcc, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // The parameter name must match the procedure's declared name character for
                // character; renaming it on only one side breaks the call.
                dBParameter = new DataHelper.DBParameter("@ConitionBased", schedulerTemplateParameter.isConditionBased, DbType.Boolean, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ActivityCode", schedulerTemplateParameter.activityCode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // The reference point code comes from the referencePoints list that
                // GetRequiredData loads.
                dBParameter = new DataHelper.DBParameter("@ReferencePoint", schedulerTemplateParameter.referencePointCode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@IsNegate", schedulerTemplateParameter.isNegate, DbType.Boolean, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // All three numeric values below are sent on every call, whatever the comparison
                // type is; this method does not choose between them.
                dBParameter = new DataHelper.DBParameter("@ComparisionType", schedulerTemplateParameter.comparisionType, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // Value, FromValue and ToValue are typed Int32, so the parameter object's values
                // must fit a 32-bit integer.
                dBParameter = new DataHelper.DBParameter("@Value", schedulerTemplateParameter.value, DbType.Int32, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@FromValue", schedulerTemplateParameter.fromValue, DbType.Int32, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ToValue", schedulerTemplateParameter.toValue, DbType.Int32, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ActionBy", userCode, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                // ExecuteNonQuery's return value is discarded, so a call that affects no rows
                // still completes normally.
                await Task.Run(() => objDBHelper.ExecuteNonQuery("[Scheduler].[USP_ManageSchedulerConditions]", dBParameterCollection, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
        }

        public async Task DeleteSchedulerTemplate(long domainID, string userCode, Guid scheduleTemplateMappingCode)
        {
            try
            {
                DataHelper.DBParameterCollection dBParameterCollection = new DataHelper.DBParameterCollection();
                // "D" is also the delete code for USP_ManageScheduler in DeleteScheduler; each
                // procedure reads @Task on its own, so the same letter means a different delete
                // there.
                DataHelper.DBParameter dBParameter = new DataHelper.DBParameter("@Task", "D", DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ScheduleCommunicationTemplateModeMappingCode", scheduleTemplateMappingCode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);
               
                dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ActionBy", userCode, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                await Task.Run(() => objDBHelper.ExecuteNonQuery("[Scheduler].[USP_ManageSchedulerConditions]", dBParameterCollection, CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
        }

        public async Task<string> DeActivateScheduler(long domainID, string userCode, string[] schedulerCodes)
        {
            try
            {
                DataHelper.DBParameterCollection dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter dBParameter = new DataHelper.DBParameter("@Task", "DE-ACTIVATE", DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // string.Join turns ["a1", "b2"] into "a1,b2" and an empty array into an empty
                // string; a null array makes string.Join throw ArgumentNullException before any
                // database call.
                dBParameter = new DataHelper.DBParameter("@SchedulerCodes", string.Join(",", schedulerCodes), DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ActionBy", userCode, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                // Sends the same four parameters as ActivateScheduler and DeleteScheduler; only
                // the @Task value differs.
                var returnCode = await Task.Run(() => objDBHelper.ExecuteScalar("[Scheduler].[USP_ManageScheduler]", dBParameterCollection, CommandType.StoredProcedure));
                return returnCode.ToString();
            }
            catch
            {
                throw;
            }
        }

        public async Task<string> ActivateScheduler(long domainID, string userCode, string[] schedulerCodes)
        {
            try
            {
                DataHelper.DBParameterCollection dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter dBParameter = new DataHelper.DBParameter("@Task", "ACTIVATE", DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // The codes are joined without trimming or de-duplication, so repeated codes are
                // sent as many times as they appear.
                dBParameter = new DataHelper.DBParameter("@SchedulerCodes", string.Join(",", schedulerCodes), DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ActionBy", userCode, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                var returnCode = await Task.Run(() => objDBHelper.ExecuteScalar("[Scheduler].[USP_ManageScheduler]", dBParameterCollection, CommandType.StoredProcedure));
                return returnCode.ToString();
            }
            catch
            {
                throw;
            }
        }

        public async Task<string> DeleteScheduler(long domainID, string userCode, string[] schedulerCodes)
        {
            try
            {
                DataHelper.DBParameterCollection dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter dBParameter = new DataHelper.DBParameter("@Task", "D", DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                // An empty array still reaches the procedure, as an empty string.
                dBParameter = new DataHelper.DBParameter("@SchedulerCodes", string.Join(",", schedulerCodes), DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@ActionBy", userCode, DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                var returnCode = await Task.Run(() => objDBHelper.ExecuteScalar("[Scheduler].[USP_ManageScheduler]", dBParameterCollection, CommandType.StoredProcedure));
                return returnCode.ToString();
            }
            catch
            {
                throw;
            }
        }

        public async Task<List<ClsScheduler>> GetSchedulers(long domainID)
        {
            try
            {
                List<ClsScheduler> schedulers = new List<ClsScheduler>();

                DataHelper.DBParameterCollection dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter dBParameter = new DataHelper.DBParameter("@Task", "SA", DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                DataTable dataTable = await Task.Run(() => objDBHelper.ExecuteDataTable("[Scheduler].[USP_ManageScheduler]", dBParameterCollection, CommandType.StoredProcedure));
                // A null table or one with zero rows leaves the list created above in place, so
                // callers get an empty list rather than null.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // SchedulerCode and IsActive are read as non-nullable Guid and bool, so a
                    // DBNull in either column throws InvalidCastException.
                    schedulers = dataTable.AsEnumerable().Select(row => new ClsScheduler
                    {
                        schedulerCode = row.Field<Guid>("SchedulerCode"),
                        identifier = row.Field<string>("Identifier"),
                        name = row.Field<string>("Name"),
                        description = row.Field<string>("Description"),
                        isActive = row.Field<bool>("IsActive")
                    }).ToList();
                }
                return schedulers;
            }
            catch
            {
                throw;
            }
        }

        public async Task<SchedulerData> GetSchedulerData(long domainID,Guid schedulerCode)
        {
            try
            {
                // This default instance is returned unchanged when the procedure does not return
                // exactly two tables.
                SchedulerData schedulerData = new SchedulerData();

                DataHelper.DBParameterCollection dBParameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter dBParameter = new DataHelper.DBParameter("@Task", "S", DbType.String, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@Ref_Domain_ID", domainID, DbType.Int64, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                dBParameter = new DataHelper.DBParameter("@SchedulerCode", schedulerCode, DbType.Guid, ParameterDirection.Input);
                dBParameterCollection.Add(dBParameter);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(this._configuration);
                var dataSet = await Task.Run(() => objDBHelper.ExecuteDataSet("[Scheduler].[USP_ManageScheduler]", dBParameterCollection, CommandType.StoredProcedure));
                // Any count other than two skips mapping, so the new SchedulerData created above
                // is returned instead of an error.
                if (dataSet != null && dataSet.Tables.Count == 2)
                {
                    // Every row of table 1 is attached to the scheduler without filtering, so
                    // table 1 must hold only this scheduler's templates. For example, one header
                    // row and three template rows give one SchedulerData with three templates.
                    // First() throws InvalidOperationException if table 0 is empty.
                    schedulerData = dataSet.Tables[0].AsEnumerable().Select(row => new SchedulerData
                    {
                        schedulerCode = row.Field<Guid>("SchedulerCode"),
                        identifier = row.Field<string>("Identifier"),
                        name = row.Field<string>("Name"),
                        description = row.Field<string>("Description"),
                        isActive = row.Field<bool>("IsActive"),
                        eventCode = row.Field<Guid>("EventCode"),
                        frequency = row.Field<string>("Frequency"),
                        schedules = row.Field<string>("Schedule"),
                        audienceCodes = row.Field<string>("AudienceCodes"),
                        objectType = row.Field<string>("ObjectType"),
                        objectID = row.Field<string>("ObjectID"),
                        schedulerTemplates = dataSet.Tables[1].AsEnumerable().Select(template => new SchedulerTemplate
                        {
                            scheduleTemplateModeMappingCode = template.Field<Guid>("ScheduleCommunicationTemplateModeMappingCode"),
                            identifier = template.Field<string>("Identifier"),
                            moduleName = template.Field<string>("Module_Name"),
                            activity = template.Field<string>("Activity"),
                            basedOn = template.Field<string>("BasedOn"),
                            comparisionType = template.Field<string>("ComparisionType"),
                            value = template.Field<string>("Value"),
                            to = template.Field<string>("To"),
                            cc = template.Field<string>("CC"),
                            bcc = template.Field<string>("BCC"),
                        }).ToList()
                    }).First();
                }
                // This is either the mapped scheduler or the default instance when the table count
                // did not match.
                return schedulerData;
            }
            catch
            {
                throw;
            }
        }


        #endregion

        #region  Disposing

        /// <summary>
        /// Holds no disposable resources: each MSSqlDBHelper is local to its method call, so
        /// Dispose has nothing to release and using blocks around this class are harmless.
        /// </summary>
        public void Dispose()
        {

        }

        #endregion
    }
}
