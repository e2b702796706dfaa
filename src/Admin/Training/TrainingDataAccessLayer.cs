/*
 * Runs the admin training module's stored procedures and turns their results into entity lists for
 * classroom and virtual training batches, venues, trainers, feedback and attendance. Most methods
 * follow the same path. They copy inputs into a DBParameterCollection, build a fresh MSSqlDBHelper
 * from the injected IConfiguration, and run one named procedure on a thread-pool thread through
 * Task.Run. They then project the returned DataTable or DataSet rows into entity objects with
 * DataRowExtensions.Field. The configuration is the only state the class keeps, so nothing here
 * requires one call to come before another. Multi-result-set methods read the procedure's tables
 * by position and attach child lists either by matching key columns or by giving each parent row a
 * whole table. An empty or absent result yields an empty list rather than null, and every
 * exception goes back to the caller.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Galravia.API.Entity.Admin.Shared;
using Galravia.API.Entity.Admin.Training;

namespace Galravia.API.DataAccessLayer.Admin.Training
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    /// <summary>
    /// Holds only the configuration. Each call builds its own database helper and parameter
    /// collection, so calls on one instance share no per-call state, and an instance can be reused
    /// or called in parallel as far as this class is concerned.
    /// </summary>
    public class TrainingDataAccessLayer : IDisposable
    {
        #region "Configuration Settings"
        /// <summary>
        /// Passed to every MSSqlDBHelper this class creates, which is how each call reaches the
        /// database. It is read-only after construction and is never replaced.
        /// </summary>
        private readonly IConfiguration _configuration;

        /// <summary>
        /// Stores the configuration as given. No null check is done here, so a null configuration
        /// surfaces only later, when a method hands it to the helper.
        /// </summary>
        public TrainingDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        #endregion

        /// <summary>
        /// Returns the classroom training batch list that matches an optional set of filters. Blank
        /// text filters and zero session bounds become database nulls so the procedure can treat
        /// them as not set. The caller's UserCode is always sent as is. Rows come back from one
        /// DataTable and become one ClsBatchList each.
        /// </summary>
        public async Task<List<ClsBatchList>> GetClassRoomTrainingBatchList(string UserCode, ClsTrainingBatchFilter ObjBatchFilter)
        {
            try
            {
                // A new collection is built on every call, so parameters from one request never
                // leak into another, even with concurrent calls on the same instance.
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                // One variable is reused for each parameter. Each DBParameter is added to the
                // collection right after it is created, so reassigning the variable does not
                // affect parameters already added.
                DataHelper.DBParameter? dbParam = null;

                // DomainID is sent unchanged, with no null mapping. A zero domain therefore
                // reaches the procedure as zero, unlike the text filters below.
                dbParam = new DataHelper.DBParameter("@DomainID", ObjBatchFilter.DomainID, DbType.Int64);
                paramCol.Add(dbParam);

                // string.IsNullOrEmpty turns both null and "" into null, so an empty box in a
                // filter form arrives as a database null. Only the empty string is mapped: a
                // filter of a single space is not empty and is sent as the space itself.
                dbParam = new DataHelper.DBParameter("@TrainingIDs", string.IsNullOrEmpty(ObjBatchFilter.TrainingIDs) ? null : ObjBatchFilter.TrainingIDs, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainingType", string.IsNullOrEmpty(ObjBatchFilter.TrainingType) ? null : ObjBatchFilter.TrainingType, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@BatchName", string.IsNullOrEmpty(ObjBatchFilter.BatchName) ? null : ObjBatchFilter.BatchName, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@BatchIDs", string.IsNullOrEmpty(ObjBatchFilter.BatchIds) ? null : ObjBatchFilter.BatchIds, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@CategoryIDs", string.IsNullOrEmpty(ObjBatchFilter.CategoryIDs) ? null : ObjBatchFilter.CategoryIDs, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Level", string.IsNullOrEmpty(ObjBatchFilter.Level) ? null : ObjBatchFilter.Level, DbType.String);
                paramCol.Add(dbParam);

                // The LanguageIDs property feeds a parameter named @Ref_Language_ID. The parameter
                // name string, not the property name, is what the procedure receives, so renaming
                // the property does not affect the call but changing the string would.
                dbParam = new DataHelper.DBParameter("@Ref_Language_ID", string.IsNullOrEmpty(ObjBatchFilter.LanguageIDs) ? null : ObjBatchFilter.LanguageIDs, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainerName", string.IsNullOrEmpty(ObjBatchFilter.TrainerName) ? null : ObjBatchFilter.TrainerName, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@VenueIDs", string.IsNullOrEmpty(ObjBatchFilter.VenueIDs) ? null : ObjBatchFilter.VenueIDs, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainingStatus", string.IsNullOrEmpty(ObjBatchFilter.TrainingStatus) ? null : ObjBatchFilter.TrainingStatus, DbType.String);
                paramCol.Add(dbParam);

                // Dates are passed as text with DbType.String. Any date format the procedure
                // expects must already be applied by the caller, because no parsing or formatting
                // happens here.
                dbParam = new DataHelper.DBParameter("@TrainingStartDate", string.IsNullOrEmpty(ObjBatchFilter.TrainingStartDate) ? null : ObjBatchFilter.TrainingStartDate, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainingEndDate", string.IsNullOrEmpty(ObjBatchFilter.TrainingEndDate) ? null : ObjBatchFilter.TrainingEndDate, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@UserAcceptanceRange", string.IsNullOrEmpty(ObjBatchFilter.UserAcceptanceRange) ? null : ObjBatchFilter.UserAcceptanceRange, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@EnrolRange", string.IsNullOrEmpty(ObjBatchFilter.EnrolRange) ? null : ObjBatchFilter.EnrolRange, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@NominationRange", string.IsNullOrEmpty(ObjBatchFilter.NominationRange) ? null : ObjBatchFilter.NominationRange, DbType.String);
                paramCol.Add(dbParam);

                // Zero is the "no bound" marker. For example, TrainingSessionFrom = 0 and
                // TrainingSessionTo = 5 sends @NoOfSessionsFrom = null and @NoOfSessionsTo = 5.
                // This also means a real lower bound of zero cannot be requested; it is
                // indistinguishable from no filter.
                dbParam = new DataHelper.DBParameter("@NoOfSessionsFrom", ObjBatchFilter.TrainingSessionFrom == 0 ? null : ObjBatchFilter.TrainingSessionFrom, DbType.Int32);
                paramCol.Add(dbParam);

                // Same rule as the lower bound. A caller asking for at most zero sessions gets an
                // unbounded upper end instead.
                dbParam = new DataHelper.DBParameter("@NoOfSessionsTo", ObjBatchFilter.TrainingSessionTo == 0 ? null : ObjBatchFilter.TrainingSessionTo, DbType.Int32);
                paramCol.Add(dbParam);

                // IsMandatory travels as a string, not a Boolean. Its value is passed through as
                // the caller wrote it, apart from empty becoming null.
                dbParam = new DataHelper.DBParameter("@IsMandetory", string.IsNullOrEmpty(ObjBatchFilter.IsMandatory) ? null : ObjBatchFilter.IsMandatory, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainingBatchType", string.IsNullOrEmpty(ObjBatchFilter.TrainingBatchtype) ? null : ObjBatchFilter.TrainingBatchtype, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainingAcceptanceStatus", string.IsNullOrEmpty(ObjBatchFilter.TrainingAcceptanceStatus) ? null : ObjBatchFilter.TrainingAcceptanceStatus, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainingRequestedDateTime", string.IsNullOrEmpty(ObjBatchFilter.TrainingRequestedDateTime) ? null : ObjBatchFilter.TrainingRequestedDateTime, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@BatchType", string.IsNullOrEmpty(ObjBatchFilter.BatchType) ? null : ObjBatchFilter.BatchType, DbType.String);
                paramCol.Add(dbParam);

                // UserCode is not nulled even when empty. Whatever the caller supplies, including
                // null or "", is sent as given.
                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                // A new helper is created for each call from the shared configuration. No helper
                // or connection is kept on the instance between calls.
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // ExecuteDataTable is synchronous. Task.Run moves it onto a thread-pool thread so
                // the awaiting caller's thread is released, though that pool thread stays blocked
                // until the procedure returns. The lambda captures paramCol and objDBHelper, which
                // nothing else touches until the await completes.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[GetClassRoomTrainingBatchList]", paramCol, CommandType.StoredProcedure));

                // Created before the result check so the method returns an empty list, never null,
                // when the procedure returns nothing.
                List<ClsBatchList> TrainingBatchList = new List<ClsBatchList>();

                // Both a null table and a table with zero rows skip the mapping and leave the list
                // empty.
                if (Result != null && Result.Rows.Count > 0)
                {
                    // ToList runs the projection now, inside the try, so mapping errors reach the
                    // catch below. Field<string> yields null for a DBNull cell. Field<long>,
                    // Field<bool> and Field<int> throw InvalidCastException on DBNull or when the
                    // column's stored type differs, for example an int column read as long.
                    // Ref_TrainingBatch_ID, IsTrainingMandatory and TrainingSessionOrderNo must
                    // therefore come back non-null with exactly these types. A column name that is
                    // missing from the result raises ArgumentException.
                    var data = Result.AsEnumerable().Select(row =>
                            new ClsBatchList
                            {
                                TrainingBatchID = row.Field<long>("Ref_TrainingBatch_ID"),
                                BatchID = row.Field<string>("BatchID"),
                                BatchName = row.Field<string>("BatchName"),
                                TraininBatchType = row.Field<string>("TrainingBatchType"),
                                TrainingType = row.Field<string>("TrainingType"),
                                CategoryName = row.Field<string>("CategoryName"),
                                TrainingName = row.Field<string>("TrainingName"),
                                TrainerName = row.Field<string>("TrainerName"),
                                IsTrainingMandatory = row.Field<bool>("IsTrainingMandatory"),
                                TrainingSession = row.Field<string>("TrainingSession"),
                                TrainingSessionOrder = row.Field<int>("TrainingSessionOrderNo"),
                                venue = row.Field<string>("VenueName"),
                                sessionName = row.Field<string>("SessionName"),                                
                                sessionStartDate = row.Field<string>("SessionStartDate"),
                                sessionStartTime = row.Field<string>("SessionStartTime"),
                                sessionEndDate = row.Field<string>("SessionEndDate"),
                                sessionEndTime = row.Field<string>("SessionEndTime"),
                                InitiateFeedbackOn = row.Field<string>("InitiateFeedbackOn"),
                                FeedBackStatus = row.Field<string>("FeedBackStatus"),
                                QrCodeFilePath = row.Field<string>("QrCodeFilePath"),
                                CancellationReason = row.Field<string>("CancellationReason"),
                                BatchActive = row.Field<string>("BatchActive"),
                                BatchStatus = row.Field<string>("BatchStatus"),
                                CreatedBy = row.Field<string>("Created_By"),
                                CreatedDate = row.Field<string>("CreatedDate"),
                            }).ToList();

                    // AddRange copies the already-materialised projection into the list created
                    // above, so the returned list holds exactly one entry per returned row, in row
                    // order.
                    TrainingBatchList.AddRange(data);
                }

                // Returns the list built above: either one entry per row or empty.
                return TrainingBatchList;
            
            }
            catch (Exception ex)
            {
                // Every exception, whether from parameter building, the database call or row
                // mapping, is rethrown to the caller; nothing is logged or turned into an empty
                // result here.
                throw ex;
            }
        }

        /// <summary>
        /// Sends a full set of venue fields and the caller's UserCode to the [dbo].[GetVenue]
        /// procedure. The returned rows are read as ClsVenueDetails, which carry venue and provider
        /// columns, session timing columns and a Response text. Unlike the filter-based list
        /// methods, no empty-to-null mapping is done, so empty strings reach the procedure as empty
        /// strings.
        /// </summary>
        public async Task<List<ClsVenueDetails>> GetSetVenue(string UserCode, ClsVenue objVenue)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                // The ID values are passed straight from the ClsVenue object as Int64. A zero ID
                // is sent as zero, so how zero is treated is up to the procedure.
                dbParam = new DataHelper.DBParameter("@DomainID", objVenue.domainID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@VenueID", objVenue.venueID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@VenueDetailID", objVenue.venueDetailID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@VCRProviderID", objVenue.VCR_ProviderID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TimeZoneID", objVenue.timeZoneID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@CityID", objVenue.cityID, DbType.Int64);
                paramCol.Add(dbParam);

                // Text fields go through unchanged. A null property reaches the procedure however
                // DBParameter passes null, and "" stays "".
                dbParam = new DataHelper.DBParameter("@VenueName", objVenue.name, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@DetailName", objVenue.detailName, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Description", objVenue.description, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@VenueType", objVenue.venueType, DbType.String);
                paramCol.Add(dbParam);

                // Capacity is the only numeric venue size field sent as Int32. The result mapping
                // below reads it back with Field<int>, so the column must also be a 32-bit integer
                // there.
                dbParam = new DataHelper.DBParameter("@Capacity", objVenue.capacity, DbType.Int32);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@ContactPerson", objVenue.contactPerson, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Company", objVenue.company, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Phone", objVenue.phone, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Email", objVenue.email, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Address", objVenue.address, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@GoogleAddress", objVenue.googleaddress, DbType.String);
                paramCol.Add(dbParam);

                // Meters, latitude and longitude are sent as text. No numeric validation or range
                // check on coordinates happens in this method.
                dbParam = new DataHelper.DBParameter("@Meters", objVenue.meters, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Latitude", objVenue.latitude, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Longitude", objVenue.longitude, DbType.String);
                paramCol.Add(dbParam);

                // The acting user's code is added last. Order in the collection does not change
                // which value each named parameter carries.
                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);


                // A helper per call, built from the shared configuration, as in the other methods.
                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // Runs the synchronous helper on a thread-pool thread and awaits it. Only the
                // first table of the result is used, since ExecuteDataTable returns one table.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[GetVenue]", paramCol, CommandType.StoredProcedure));

                List<ClsVenueDetails> objClsVenues = new List<ClsVenueDetails>();

                if (Result != null && Result.Rows.Count > 0)
                {
                    // Each row becomes a ClsVenueDetails. Ref_VenueDetail_ID, VCRProviderID,
                    // OAuthEnabled and Capacity use non-nullable Field types and must not be
                    // DBNull. Batch and session columns are strings and may be null, which
                    // Field<string> passes through as null.
                    var data = Result.AsEnumerable().Select(row =>
                            new ClsVenueDetails
                            {
                                venueDetailID = row.Field<long>("Ref_VenueDetail_ID"),
                                VCRProviderID = row.Field<long>("VCRProviderID"),
                                ProviderName = row.Field<string>("ProviderName"),
                                OAuthEnabled = row.Field<bool>("OAuthEnabled"),
                                name = row.Field<string>("VenueName"),
                                venueType = row.Field<string>("VenueType"),
                                capacity = row.Field<int>("Capacity"),
                                batchID = row.Field<string>("BatchID"),
                                sessionName = row.Field<string>("SessionName"),
                                sessionStartDate = row.Field<string>("SessionStartDate"),
                                sessionStartTime = row.Field<string>("SessionStartTime"),
                                sessionEndDate = row.Field<string>("SessionEndDate"),
                                sessionEndTime = row.Field<string>("SessionEndTime"),
                                response = row.Field<string>("Response")
                            }).ToList();

                    objClsVenues.AddRange(data);
                }

                // Empty when the procedure returned no rows; otherwise one entry per returned row.
                return objClsVenues;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends one batch-name record with an Action string to [API].[AddModifyTrainingBatchName]
        /// and returns the rows of the first result table as ClsTrainingBatchName objects. Which
        /// operation runs for which Action value is decided in the procedure, not here.
        /// </summary>
        public async Task<List<ClsTrainingBatchName>> AddModifyTrainingBatchName(string UserCode, ClsTrainingBatchName ObjBatchFilter)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                dbParam = new DataHelper.DBParameter("@DomainID", ObjBatchFilter.DomainID, DbType.Int64);
                paramCol.Add(dbParam);

                // BatchID is typed Int64 here and read back from Ref_Batch_ID as long, so both
                // sides use 64-bit identifiers.
                dbParam = new DataHelper.DBParameter("@BatchID", ObjBatchFilter.BatchID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@BatchName", ObjBatchFilter.BatchName, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Description", ObjBatchFilter.Description, DbType.String);
                paramCol.Add(dbParam);

                // Action is passed as plain text with no check against a set of allowed values. An
                // unknown or empty Action reaches the procedure unchanged.
                dbParam = new DataHelper.DBParameter("@Action", ObjBatchFilter.Action, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // ExecuteDataSet is used, so the procedure may return several result sets, but
                // only the first table is mapped below.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[AddModifyTrainingBatchName]", paramCol, CommandType.StoredProcedure));

                List<ClsTrainingBatchName> objClsVenues = new List<ClsTrainingBatchName>();

                // The guard checks only that at least one table exists. A table with zero rows
                // passes the guard and simply produces an empty list.
                if (Result != null && Result.Tables.Count > 0)
                {
                    // Status, audit fields and the IsActive flag are read back for each row.
                    // IsActive and Ref_Batch_ID must be non-null, because Field<bool> and
                    // Field<long> throw on DBNull.
                    var data = Result.Tables[0].AsEnumerable().Select(row =>
                            new ClsTrainingBatchName
                            {
                                BatchID = row.Field<long>("Ref_Batch_ID"),
                                BatchName = row.Field<string>("BatchName"),
                                Description = row.Field<string>("Description"),
                                Status = row.Field<string>("Status"),
                                CreatedBy = row.Field<string>("CreatedBy"),
                                CreatedDate = row.Field<string>("CreatedDate"),
                                UpdatedBy = row.Field<string>("UpdatedBy"),
                                UpdatedDate = row.Field<string>("UpdatedDate"),
                                IsActive = row.Field<bool>("IsActive"),

                            }).ToList();

                    objClsVenues.AddRange(data);
                }

                return objClsVenues;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists virtual training batches for a domain by calling
        /// [API].[GetFutureVirtualTrainingList] with only the domain and the user code. There are
        /// no further filters, and the first result table is mapped to ClsFutureVirtualBatchList.
        /// </summary>
        public async Task<List<ClsFutureVirtualBatchList>> GetFutureVirtualTrainingList(string UserCode,long DomainID)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                dbParam = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // The procedure is called through ExecuteDataSet, and only table 0 is read. Any
                // extra result sets are ignored.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetFutureVirtualTrainingList]", paramCol, CommandType.StoredProcedure));

                List<ClsFutureVirtualBatchList> TrainingBatchList = new List<ClsFutureVirtualBatchList>();

                // A data set with at least one table, even an empty one, passes this check. Zero
                // rows give an empty list.
                if (Result != null && Result.Tables.Count > 0)
                {
                    // Ref_TrainingBatch_ID and Ref_VCR_Provider_ID must be non-null longs.
                    // TrainingDate is read as a string, so any date formatting comes from the
                    // procedure.
                    var data = Result.Tables[0].AsEnumerable().Select(row =>
                            new ClsFutureVirtualBatchList
                            {
                                TrainingBatchID = row.Field<long>("Ref_TrainingBatch_ID"),
                                ProviderID = row.Field<long>("Ref_VCR_Provider_ID"),
                                BatchID = row.Field<string>("BatchID"),
                                BatchName = row.Field<string>("BatchName"),
                                TrainingName = row.Field<string>("TrainingName"),
                                TrainerName = row.Field<string>("TrainerName"),
                                TrainingDate = row.Field<string>("TrainingDate")
                            }).ToList();

                    TrainingBatchList.AddRange(data);
                }

                return TrainingBatchList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches the stored details of one venue detail record by domain and VenueDetailID. It
        /// returns them as ClsVenue objects, the same type GetSetVenue takes as input. The result
        /// is a list, so the procedure may return zero, one or several rows.
        /// </summary>
        public async Task<List<ClsVenue>> GetVenueDetails(long DomainID, string UserCode, long VenueDetailID)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                dbParam = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dbParam);

                // VenueDetailID is sent as given. Zero or a non-existent ID simply yields whatever
                // rows the procedure returns, which may be none, and then an empty list.
                dbParam = new DataHelper.DBParameter("@VenueDetailID", VenueDetailID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // Single-table call. The returned DataTable is mapped as a whole, with no paging
                // or limit applied here.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[GetVenueDetails]", paramCol, CommandType.StoredProcedure));

                List<ClsVenue> objClsVenues = new List<ClsVenue>();

                if (Result != null && Result.Rows.Count > 0)
                {
                    // The column named Type fills venueType and ACTIVE_FLAG fills activeFlag.
                    // Ref_Venue_ID, the four other ID columns, Capacity, Meters and ACTIVE_FLAG
                    // use non-nullable Field types and must not be DBNull. Meters is read as int
                    // here.
                    var data = Result.AsEnumerable().Select(row =>
                            new ClsVenue
                            {
                                venueID = row.Field<long>("Ref_Venue_ID"),
                                venueDetailID = row.Field<long>("Ref_VenueDetail_ID"),
                                VCR_ProviderID = row.Field<long>("VCRProviderID"),
                                timeZoneID = row.Field<long>("TimeZoneID"),
                                cityID = row.Field<long>("CityID"),
                                name = row.Field<string>("VenueName"),
                                detailName = row.Field<string>("DetailName"),
                                contactPerson = row.Field<string>("ContactPerson"),
                                company = row.Field<string>("Company"),
                                phone = row.Field<string>("Phone"),
                                email = row.Field<string>("Email"),
                                venueType = row.Field<string>("Type"),
                                capacity = row.Field<int>("Capacity"),
                                meters = row.Field<int>("Meters"),
                                latitude = row.Field<string>("Latitude"),
                                longitude = row.Field<string>("Longitude"),
                                address = row.Field<string>("Address"),
                                googleaddress = row.Field<string>("GoogleAddress"),
                                description = row.Field<string>("Description"),
                                activeFlag = row.Field<bool>("ACTIVE_FLAG")

                            }).ToList();

                    objClsVenues.AddRange(data);
                }

                return objClsVenues;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends a string of venue detail IDs and an Action to [API].[ActiveDeactiveVenue]. Each
        /// returned row becomes a ClsActiveDeactiveVenue whose only filled field is response. The
        /// input object type is reused as the output type, so the input fields on returned items
        /// stay unset.
        /// </summary>
        public async Task<List<ClsActiveDeactiveVenue>> ActiveDeactiveVenue(string UserCode, ClsActiveDeactiveVenue objVenue)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                dbParam = new DataHelper.DBParameter("@DomainID", objVenue.domainID, DbType.Int64);
                paramCol.Add(dbParam);

                // The IDs travel as one string parameter. This method does not split, parse or
                // validate the list, so its format is whatever the procedure accepts.
                dbParam = new DataHelper.DBParameter("@VenueDetailIDs", objVenue.venueDetailIDs, DbType.String);
                paramCol.Add(dbParam);

                // The Action text selects the operation inside the procedure. It is passed
                // unchecked, like the other Action parameters in this class.
                dbParam = new DataHelper.DBParameter("@Action", objVenue.Action, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // Runs on a thread-pool thread via Task.Run. Only the Response column of the
                // returned table is read.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ActiveDeactiveVenue]", paramCol, CommandType.StoredProcedure));

                List<ClsActiveDeactiveVenue> objClsVenues = new List<ClsActiveDeactiveVenue>();

                if (Result != null && Result.Rows.Count > 0)
                {
                    // One response object per row. Response is a string, so a null cell gives a
                    // null response rather than an exception.
                    var data = Result.AsEnumerable().Select(row =>
                            new ClsActiveDeactiveVenue
                            {
                                response = row.Field<string>("Response"),
                            }).ToList();

                    objClsVenues.AddRange(data);
                }

                return objClsVenues;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads one training batch with its sessions, trainee feedback, manager ratings,
        /// attendance and assessments. It reads all of these from six positional result sets of one
        /// procedure call and nests them into ClsTrainingBatchWithSession. Session dates are read
        /// as DateTime here, unlike the string dates in the list methods.
        /// </summary>
        public async Task<List<ClsTrainingBatchWithSession>> GetTrainingBatchWithSessionDetails(string UserCode, long DomainID, long TrainingBatchID)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                dbParam = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainingBatchID", TrainingBatchID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // Result sets are used by position: 0 batch summary, 1 sessions, 2 feedback, 3
                // manager ratings, 4 attendance, 5 assessments. Reordering the procedure's SELECTs
                // would put the wrong rows into the wrong lists, or fail on column names.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetTrainingBatchWithSessionDetails]", paramCol, CommandType.StoredProcedure));

                // Within each session, preAssessments and postAssessments are the table 5 rows
                // whose SessionOrderNo equals the session's TrainingSessionOrderNo and whose
                // AssessmentType is exactly "Pre" or "Post". For example, with table 5 rows (2,
                // "Pre"), (2, "Post") and (3, "Pre"), session 2 gets one of each and session 3
                // gets one pre. The == comparison is case-sensitive, so "pre" matches neither
                // list.
                List<ClsTrainingBatchWithSession> TrainingBatchList = new List<ClsTrainingBatchWithSession>();
                
                // Requires a data set with more than one table and at least one batch row.
                // Otherwise the list stays empty, so an unknown batch ID returns an empty list,
                // not an error.
                if (Result != null && Result.Tables.Count > 1 && Result.Tables[0].Rows.Count > 0)
                {
                    // Every batch row receives every row of table 1 as its sessions, with no
                    // filter by batch ID. Likewise, the full tables 2, 3, 4 and 5 become its
                    // feedback, managerRating, attendance and assessment lists. With more than one
                    // batch row, each would carry identical child lists. The assessment list
                    // repeats all rows of table 5, including those already split into per-session
                    // pre and post lists. Rating is read as decimal, and marks and counts as int,
                    // so none of these may be DBNull.
                    var data = Result.Tables[0].AsEnumerable().Select(row =>
                            new ClsTrainingBatchWithSession
                            {
                                TrainingBatchID = row.Field<long>("Ref_TrainingBatch_ID"),
                                BatchID = row.Field<string>("BatchID"),
                                BatchName = row.Field<string>("BatchName"),
                                TrainingName = row.Field<string>("TrainingName"),
                                CategoryName = row.Field<string>("CategoryName"),
                                TrainingType = row.Field<string>("TrainingType"),
                                Agenda = row.Field<string>("Agenda"),
                                OrganiserName = row.Field<string>("OrganiserName"),
                                OrganiserEmail = row.Field<string>("OrganiserEmail"),
                                OrganiserPhone = row.Field<string>("OrganiserPhone"),
                                ManDays = row.Field<decimal>("ManDay"),
                                Capacity = row.Field<int>("Capacity"),
                                NoOfSession = row.Field<int>("NoOfSession"),
                                NoOfTrainee = row.Field<int>("NoOfTrainee"),
                                NoOfTraineeAccepted = row.Field<int>("NoOfTraineeAccepted"),
                                NoOfTraineeRejected = row.Field<int>("NoOfTraineeRejected"),
                                NoOfTraineeNoResponse = row.Field<int>("NoOfTraineeNoResponse"),
                                NoOfTraineePresent = row.Field<int>("NoOfTraineePresent"),
                                NoOfTraineeAbsent = row.Field<int>("NoOfTraineeAbsent"),
                                NoOfTraineeWalkIn = row.Field<int>("NoOfTraineeWalkIn"),
                                UserFeedbackSubmitted = row.Field<int>("UserFeedbackSubmitted"),
                                ManagerFeedbackSubmitted = row.Field<int>("ManagerFeedbackSubmitted"),
                                sessions = Result.Tables[1].AsEnumerable().Select(Session =>
                                new ClsTrainingBatchSessionList
                                {
                                    SessionID = Session.Field<long>("Ref_TBTiming_ID"),
                                    SessionName = Session.Field<string>("SessionName"),
                                    VenueName = Session.Field<string>("VenueName"),
                                    TrainerName = Session.Field<string>("TrainerName"),
                                    SessionOrderNo = Session.Field<int>("TrainingSessionOrderNo"),
                                    SessionStartDate = Session.Field<DateTime>("SessionStartDate"),
                                    SessionStartTime = Session.Field<string>("SessionStartTime"),
                                    SessionEndDate = Session.Field<DateTime>("SessionEndDate"),
                                    SessionEndTime = Session.Field<string>("SessionEndTime"),
                                    Duration = Session.Field<int>("Duration"),
                                    UserAbsentCount = Session.Field<int>("UserAbsentCount"),
                                    UserPresentCount = Session.Field<int>("UserPresentCount"),
                                    preAssessments = Result.Tables[5].AsEnumerable().Where(assessment => Session.Field<int>("TrainingSessionOrderNo") == assessment.Field<int>("SessionOrderNo") && assessment.Field<string>("AssessmentType") == "Pre").Select(ass => new ClsTrainingBatchAssessmentStatus
                                    {
                                        UserCode = ass.Field<string>("UserCode"),
                                        UserEmail= ass.Field<string>("UserEmail"),
                                        UserName = ass.Field<string>("UserName"),
                                        AssessmentType = ass.Field<string>("AssessmentType"),
                                        SessionID = ass.Field<long>("Ref_Session_ID"),
                                        SessionOrderNo = ass.Field<int>("SessionOrderNo"),
                                        AssessmentName = ass.Field<string>("AssessmentName"),
                                        AssessmentStatus = ass.Field<string>("AssessmentStatus"),
                                        AssessmentMarks = ass.Field<int>("AssessmentMarks"),
                                    }).ToList(),
                                    postAssessments = Result.Tables[5].AsEnumerable().Where(assessment => Session.Field<int>("TrainingSessionOrderNo") == assessment.Field<int>("SessionOrderNo") && assessment.Field<string>("AssessmentType") == "Post").Select(ass => new ClsTrainingBatchAssessmentStatus
                                    {
                                        UserCode = ass.Field<string>("UserCode"),
                                        UserEmail = ass.Field<string>("UserEmail"),
                                        UserName = ass.Field<string>("UserName"),
                                        AssessmentType = ass.Field<string>("AssessmentType"),
                                        SessionID = ass.Field<long>("Ref_Session_ID"),
                                        SessionOrderNo = ass.Field<int>("SessionOrderNo"),
                                        AssessmentName = ass.Field<string>("AssessmentName"),
                                        AssessmentStatus = ass.Field<string>("AssessmentStatus"),
                                        AssessmentMarks = ass.Field<int>("AssessmentMarks"),
                                    }).ToList(),
                                }).ToList(),
                                feedback = Result.Tables[2].AsEnumerable().Select(Session =>
                                new ClsTrainingBatchFeedbackStatus
                                {
                                    FeedbackType = Session.Field<string>("FeedbackType"),
                                    FeedbackName = Session.Field<string>("FeedbackName"),
                                    FeedbackCycle = Session.Field<string>("FeedbackCycle"),
                                    FeedbackQuestion = Session.Field<string>("FeedbackQuestion"),
                                    QuestionCategory = Session.Field<string>("QuestionCategory"),
                                    Rating = Session.Field<decimal>("Rating"),
                                }).ToList(),
                                managerRating = Result.Tables[3].AsEnumerable().Select(Session =>
                                new ClsTrainingBatchManagerRating
                                {
                                    UserCode = Session.Field<string>("UserCode"),
                                    UserName = Session.Field<string>("UserName"),
                                    FeedbackCycle = Session.Field<string>("FeedbackCycle"),
                                    Rating = Session.Field<decimal>("Rating")
                                }).ToList(),
                                attendance = Result.Tables[4].AsEnumerable().Select(Session =>
                                new ClsTrainingBatchAttendanceStatus
                                {
                                    UserCode = Session.Field<string>("UserCode"),
                                    UserEmail = Session.Field<string>("UserEmail"),
                                    UserName = Session.Field<string>("UserName"),
                                    SessionOrderNo = Session.Field<int>("SessionOrderNo"),
                                    DateOfTraining = Session.Field<string>("DateOfTraining"),
                                    AttendanceStatus = Session.Field<string>("AttendanceStatus")
                                }).ToList(),
                                assessment = Result.Tables[5].AsEnumerable().Select(Session =>
                                new ClsTrainingBatchAssessmentStatus
                                {
                                    UserCode = Session.Field<string>("UserCode"),
                                    UserEmail = Session.Field<string>("UserEmail"),
                                    UserName = Session.Field<string>("UserName"),
                                    SessionID = Session.Field<long>("Ref_Session_ID"),
                                    SessionOrderNo = Session.Field<int>("SessionOrderNo"),
                                    AssessmentType = Session.Field<string>("AssessmentType"),
                                    AssessmentName = Session.Field<string>("AssessmentName"),
                                    AssessmentStatus = Session.Field<string>("AssessmentStatus"),
                                    AssessmentMarks = Session.Field<int>("AssessmentMarks"),
                                }).ToList(),
                            }).ToList();

                    // The nested ToList calls have already built every child list, so the added
                    // entries are fully populated objects, independent of the DataSet.
                    TrainingBatchList.AddRange(data);
                }

                // Either empty or holding one entry per row of table 0.
                return TrainingBatchList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns training batches with their session timings by calling
        /// [API].[GetTrainingBatchNameListEquivalence]. It has the same shape and mapping as
        /// GetTrainingBatchNameList, differing only in the procedure name.
        /// </summary>
        public async Task<List<ClsBatchList>> GetTrainingBatchNameListEquivalence(string UserCode, long DomainID)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                dbParam = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // Two result sets are expected: batches in table 0 and their timings in table 1,
                // linked by Ref_TrainingBatch_ID.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetTrainingBatchNameListEquivalence]", paramCol, CommandType.StoredProcedure));

                List<ClsBatchList> objClsPages = new List<ClsBatchList>();

                // With fewer than two tables nothing is mapped, even if table 0 has batch rows,
                // and the list comes back empty.
                if (Result != null && Result.Tables.Count > 1)
                {
                    // For each batch, the timing list holds only the table 1 rows with the same
                    // Ref_TrainingBatch_ID. For example, with timing rows (7, 101), (7, 102) and
                    // (8, 103), batch 7 gets timings 101 and 102 and batch 8 gets 103. A batch
                    // with no timing rows gets an empty list, not null. Table 1 is scanned once
                    // per batch row.
                    var data = Result.Tables[0].AsEnumerable().Select(row =>
                            new ClsBatchList
                            {
                                TrainingBatchID = row.Field<long>("Ref_TrainingBatch_ID"),
                                BatchID = row.Field<string>("BatchID"),
                                BatchName = row.Field<string>("BatchName"),
                                batchTiming = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_TrainingBatch_ID") == row.Field<long>("Ref_TrainingBatch_ID")).Select(Session =>
                            new ClsTrainingBatchTimingAndTrainer
                            {
                                timing_ID = Session.Field<long>("Timing_ID"),
                                sessionName = Session.Field<string>("SessionName")
                            }).ToList()
                            }).ToList();

                    objClsPages.AddRange(data);
                }

                return objClsPages;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends one or more training batch IDs, an Action and a cancellation reason to
        /// [API].[ActiveDeactiveBatch]. Each returned row becomes a ClsActiveDeactiveBatch with
        /// only response set. The input type is reused for the output, as in ActiveDeactiveVenue.
        /// </summary>
        public async Task<List<ClsActiveDeactiveBatch>> ActiveDeactiveBatch(string UserCode, ClsActiveDeactiveBatch objBatch)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                dbParam = new DataHelper.DBParameter("@DomainID", objBatch.domainID, DbType.Int64);
                paramCol.Add(dbParam);

                // The batch IDs are sent as a single string. No splitting, trimming or validation
                // is done here.
                dbParam = new DataHelper.DBParameter("@TrainingBatchIDs", objBatch.trainingBatchIDs, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Action", objBatch.Action, DbType.String);
                paramCol.Add(dbParam);

                // The cancellation reason is always sent, whatever the Action. Whether it is used
                // is decided by the procedure.
                dbParam = new DataHelper.DBParameter("@CancellationReason", objBatch.cancellationReason, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // Single-table call. Only the Response column is read from its rows.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[ActiveDeactiveBatch]", paramCol, CommandType.StoredProcedure));

                List<ClsActiveDeactiveBatch> objClsVenues = new List<ClsActiveDeactiveBatch>();

                if (Result != null && Result.Rows.Count > 0)
                {
                    // One response per returned row. A null Response cell becomes a null string
                    // rather than an exception.
                    var data = Result.AsEnumerable().Select(row =>
                            new ClsActiveDeactiveBatch
                            {
                                response = row.Field<string>("Response"),
                            }).ToList();

                    objClsVenues.AddRange(data);
                }

                return objClsVenues;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends a full trainer record to [API].[GetTrainerDetails] and maps the returned rows to
        /// ClsTrainerDetails. The rows combine trainer data with per-session batch timing, trainer
        /// status and a Response text. Two user codes are involved: the trainer's own code from the
        /// object and the caller's code as the creator.
        /// </summary>
        public async Task<List<ClsTrainerDetails>> GetTrainerDetails(string UserCode, AdminClsTrainer objTrainerDetails)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                // The domain and ID fields are sent under Ref_-prefixed parameter names as Int64
                // values taken straight from the object. Zero IDs pass through as zero.
                dbParam = new DataHelper.DBParameter("@Ref_Domain_ID", objTrainerDetails.domain_ID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Ref_Trainer_ID", objTrainerDetails.trainer_ID, DbType.Int64);
                paramCol.Add(dbParam);

                // @UserCode here is the trainer's code from objTrainerDetails, not the method's
                // UserCode argument. The method argument goes to @CREATED_BY further down, so
                // swapping the two would record the wrong user.
                dbParam = new DataHelper.DBParameter("@UserCode", objTrainerDetails.userCode, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Ref_Gender_ID", objTrainerDetails.gender_ID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Ref_UserType_ID", objTrainerDetails.userType_ID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Ref_TrainerType_ID", objTrainerDetails.trainerType_ID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Timezone_ID", objTrainerDetails.timezone_ID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@DateFormate_ID", objTrainerDetails.dateFormate_ID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Salutation", objTrainerDetails.salutation, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainerName", objTrainerDetails.trainerName, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@FirstName", objTrainerDetails.firstName, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@LastName", objTrainerDetails.lastName, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@MobileNo", objTrainerDetails.mobileNo, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@EmailId", objTrainerDetails.emailId, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Address", objTrainerDetails.address, DbType.String);
                paramCol.Add(dbParam);

                // The password and encryption key are passed through as given. Any hashing or
                // encryption happens outside this method, if at all, since none is done here.
                dbParam = new DataHelper.DBParameter("@Password", objTrainerDetails.password, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@EncryptionKey", objTrainerDetails.encryptionKey, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Company", objTrainerDetails.company, DbType.String);
                paramCol.Add(dbParam);

                // authority_ID is sent with DbType.String, unlike the other ID fields, which use
                // Int64.
                dbParam = new DataHelper.DBParameter("@Ref_Authority_ID", objTrainerDetails.authority_ID, DbType.String);
                paramCol.Add(dbParam);

                // The only Boolean parameter. availableStatus is passed as is, with no null
                // mapping.
                dbParam = new DataHelper.DBParameter("@Internal_AvailableStatus", objTrainerDetails.availableStatus, DbType.Boolean);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Masters", objTrainerDetails.masters, DbType.String);
                paramCol.Add(dbParam);

                // The caller's UserCode is recorded as the creator, distinct from the trainer's
                // own code sent as @UserCode.
                dbParam = new DataHelper.DBParameter("@CREATED_BY", UserCode, DbType.String);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // Runs the single-table call on a thread-pool thread. The whole returned table is
                // mapped below.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetTrainerDetails]", paramCol, CommandType.StoredProcedure));

                List<ClsTrainerDetails> objClsPages = new List<ClsTrainerDetails>();

                if (Result != null && Result.Rows.Count > 0)
                {
                    // Each row links a trainer to a session timing and a batch. Ref_Trainer_ID,
                    // Ref_TBTiming_ID, Ref_TrainingBatch_ID, AutoAcceptStatus and ACTIVE_FLAG use
                    // non-nullable Field types, so they cannot be DBNull. The rows therefore need
                    // real timing and batch IDs, and a trainer with no session would need the
                    // procedure to supply values for them.
                    var data = Result.AsEnumerable().Select(row =>
                        new ClsTrainerDetails
                        {
                            trainer_ID = row.Field<long>("Ref_Trainer_ID"),
                            timing_ID = row.Field<long>("Ref_TBTiming_ID"),
                            trainingBatch_ID = row.Field<long>("Ref_TrainingBatch_ID"),
                            batch_ID = row.Field<string>("BatchID"),
                            trainerName = row.Field<string>("TrainerName"),
                            user_Code = row.Field<string>("User_Code"),
                            userName = row.Field<string>("UserName"),
                            company = row.Field<string>("Company"),
                            sessionName = row.Field<string>("SessionName"),
                            sessionStartDate = row.Field<string>("SessionStartDate"),
                            sessionStartTime = row.Field<string>("SessionStartTime"),
                            sessionEndDate = row.Field<string>("SessionEndDate"),
                            sessionEndTime = row.Field<string>("SessionEndTime"),
                            trainerType = row.Field<string>("TrainerType"),
                            trainerSatus = row.Field<string>("TrainerSatus"),
                            trainerUserType = row.Field<string>("TrainerUserType"),
                            autoAcceptStatus = row.Field<bool>("AutoAcceptStatus"),
                            isActive = row.Field<bool>("ACTIVE_FLAG"),
                            response = row.Field<string>("Response"),
                        }).ToList();

                    objClsPages.AddRange(data);

                }

                return objClsPages;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the full definition of one training batch from nine positional result sets and
        /// builds a ClsTrainingBatch tree. The tree holds the batch's settings, its timings with
        /// their trainers, manager feedback, documents, equivalence rules, competencies and
        /// parameter mappings.
        /// </summary>
        public async Task<List<ClsTrainingBatch>> GetTrainingBatchDetails(string UserCode, long DomainID, long TrainingBatchID)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                // UserCode, TrainingBatchID and DomainID are added in a different order from the
                // method signature. Each value stays tied to its named parameter.
                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainingBatchID", TrainingBatchID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // Result sets by position: 0 batch, 1 timings, 2 trainers, 3 manager feedback, 4
                // training documents, 5 general documents, 6 equivalence, 7 competency, 8
                // parameter mapping. All nine are read, so the procedure must return them in this
                // order.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[GetTrainingBatchDetails]", paramCol, CommandType.StoredProcedure));

                // Timings are matched to a batch by Ref_TrainingBatch_ID, and trainers are matched
                // to a timing by Timing_ID only. For example, with timings 101 and 102 and trainer
                // rows for 101, 101 and 102, timing 101 gets two trainers and timing 102 gets one.
                // Manager feedback, training documents and general documents are also filtered by
                // batch ID.
                List<ClsTrainingBatch> objClsPages = new List<ClsTrainingBatch>();

                // Needs more than one table and at least one batch row. An unknown batch gives an
                // empty list instead of an exception.
                if (Result != null && Result.Tables.Count > 1 && Result.Tables[0].Rows.Count > 0)
                {
                    // Many date and time fields use Field<DateTime>, which throws on DBNull.
                    // Accept, nomination and closure dates therefore need a value in every batch
                    // row, even when IsSelfNominate or IsSendNominate is false. Capacity and
                    // NoOfWaitingSeats are read as long here, and Cost and ManDay as decimal.
                    // Equivalence, competency and parametersMapping take every row of tables 6, 7
                    // and 8 without a batch filter. The two parameter code columns must hold Guid
                    // values.
                    var data = Result.Tables[0].AsEnumerable().Select(row =>
                            new ClsTrainingBatch
                            {
                                trainingBatchID = row.Field<long>("Ref_TrainingBatch_ID"),
                                trainingType = row.Field<long>("Ref_TrainingType_ID"),
                                training_ID = row.Field<long>("Ref_Training_ID"),
                                prev_Training_ID = row.Field<long>("Prev_Training_ID"),
                                category_ID = row.Field<long>("Ref_Category_ID"),
                                template_ID = row.Field<long>("Ref_Template_ID"),
                                certificate_ID = row.Field<long>("Ref_Certificate_ID"),
                                tainerFF_ID = row.Field<long>("Ref_TrainerFBFormID"),
                                taineeFF_ID = row.Field<long>("Ref_TraineeFBFormID"),
                                tBFF_ID = row.Field<long>("Ref_TBFF_ID"),
                                topic_ID = row.Field<long>("Ref_Topic_ID"),
                                class_ID = row.Field<long>("Ref_Class_ID"),
                                batchID = row.Field<string>("BatchID"),
                                batchName = row.Field<string>("BatchName"),
                                batcStatus = row.Field<string>("BatchStatus"),
                                objective = row.Field<string>("Objective"),
                                agenda = row.Field<string>("Agenda"),
                                pre_requisistes = row.Field<string>("Prerquisites"),
                                travel = row.Field<string>("Travel"),
                                hotel = row.Field<string>("Hotel"),
                                other = row.Field<string>("Others"),
                                orgName = row.Field<string>("OrganiserName"),
                                orgEmail = row.Field<string>("OrganiserEmail"),
                                orgPhone = row.Field<string>("OrganiserPhone"),
                                trainingEquipment = row.Field<string>("TrainingEquipment"),
                                level_ID = row.Field<long>("Ref_Level_ID"),
                                language_ID = row.Field<long>("Ref_Language_ID"),
                                isTrainingMandatory = row.Field<bool>("IsTrainingMandatory"),
                                showTrainer = row.Field<bool>("ShowTrainer"),
                                showBreakTime = row.Field<bool>("ShowBreakTime"),
                                isCertificate = row.Field<bool>("CertificateAvailable"),
                                trainingAcceptStartDate = row.Field<DateTime>("TrainingAcceptStartDate"),
                                trainingAcceptStartTime = row.Field<DateTime>("TrainingAcceptStartTime"),
                                trainingAcceptEndDate = row.Field<DateTime>("TrainingAcceptEndDate"),
                                trainingAcceptEndTime = row.Field<DateTime>("TrainingAcceptEndTime"),
                                selfNomination = row.Field<bool>("IsSelfNominate"),
                                selfNominationStartDate = row.Field<DateTime>("selfNominationStartDate"),
                                selfNominationStartTime = row.Field<DateTime>("SelfNominationStartTime"),
                                selfNominationEndDate = row.Field<DateTime>("SelfNominationEndDate"),
                                selfNominationEndTime = row.Field<DateTime>("SelfNominationEndTime"),
                                sendNomination = row.Field<bool>("IsSendNominate"),
                                sendNominationStartDate = row.Field<DateTime>("SendNominationStartDate"),
                                sendNominationStartTime = row.Field<DateTime>("SendNominationStartTime"),
                                sendNominationEndDate = row.Field<DateTime>("SendNominationEndDate"),
                                sendNominationEndTime = row.Field<DateTime>("SendNominationEndTime"),
                                trainingClosureDate = row.Field<DateTime>("TrainingClosureDate"),
                                trainingClosureTime = row.Field<DateTime>("TrainingClosureTime"),
                                waitingList_Rejection_Date = row.Field<DateTime>("RejectionWaitingListDate"),
                                cost = row.Field<decimal>("Cost"),
                                manDay = row.Field<decimal>("ManDay"),
                                capacity = row.Field<long>("Capacity"),
                                qrCodePerSession = row.Field<int>("QRCodePerSession"),
                                waitingCapacity = row.Field<long>("NoOfWaitingSeats"),
                                trainingConductedBy = row.Field<string>("TrainingConductedBy"),
                                trainingConductedByCC = row.Field<string>("TrainingConductedByCC"),
                                pre_AssessmentIDs = row.Field<string>("Pre_AssessmentIDs"),
                                post_AssessmentIDs = row.Field<string>("Post_AssessmentIDs"),
                                isFeedBackInPopUp = row.Field<bool>("IsFeedBackInPopUp"),
                                isFeedBackMandatory = row.Field<bool>("IsFeedBackMandatory"),
                                feedBackAvailableOn = row.Field<string>("FeedBackAvailableOn"),
                                initiateFeedbackOn = row.Field<string>("InitiateFeedbackOn"),
                                feedbackExpiryInDays = row.Field<int>("FeedbackExpiryInDays"),
                                individualFeedBackOnTrainer = row.Field<bool>("IndividualFeedBackOnTrainer"),
                                feedBackOnSession = row.Field<bool>("FeedBackOnSession"),
                                feedBackOnVenue = row.Field<bool>("FeedBackOnVenue"),
                                trainingBatchType = row.Field<string>("TrainingBatchType"),
                                isRecording = row.Field<bool>("IsRecording"),
                                recordingAvailableForUser = row.Field<string>("RecordingAvailableForUser"),
                                recordingAddIn = row.Field<string>("RecordingAddIn"),
                                batchTiming = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_TrainingBatch_ID") == row.Field<long>("Ref_TrainingBatch_ID")).Select(Session =>
                                new ClsTrainingBatchTiming
                                {
                                    timing_ID = Session.Field<long>("Timing_ID"),
                                    venueDetail_ID = Session.Field<long>("Ref_VenueDetail_ID"),
                                    sessionName = Session.Field<string>("SessionName"),
                                    sessionStartDate = Session.Field<DateTime>("SessionStartDate"),
                                    sessionStartTime = Session.Field<DateTime>("SessionStartTime"),
                                    sessionEndDate = Session.Field<DateTime>("SessionEndDate"),
                                    sessionEndTime = Session.Field<DateTime>("SessionEndTime"),
                                    attendanceBeforeHours = Session.Field<int>("AttendanceBeforeHours"),
                                    attendanceAfterHours = Session.Field<int>("AttendanceAfterHours"),
                                    pre_Assessment_ID = Session.Field<string>("Pre_Assessment_ID"),
                                    post_Assessment_ID = Session.Field<string>("Post_Assessment_ID"),
                                    hostUrl = Session.Field<string>("HostUrl"),
                                    joinUrl = Session.Field<string>("JoinUrl"),
                                    attendeePassword = Session.Field<string>("AttendeePassword"),
                                    moderatorPassword = Session.Field<string>("ModeratorPassword"),
                                    extra = Session.Field<string>("Extra"),
                                    batchTrainer = Result.Tables[2].AsEnumerable().Where(x => x.Field<long>("Timing_ID") == Session.Field<long>("Timing_ID")).Select(Trainer =>
                                    new ClsTrainingBatchTrainer
                                    {
                                        trainer_ID = Trainer.Field<long>("Trainer_ID"),
                                        trainerName = Trainer.Field<string>("TrainerName"),
                                        trainerType = Trainer.Field<string>("TrainerType"),
                                        trainerStatus = Trainer.Field<string>("TrainerStatus"),
                                        rejectionReason = Trainer.Field<string>("RejectionReason"),
                                        noTrainerAccept = Trainer.Field<int>("NoTrainerAccept"),
                                        isAutoAccept = Trainer.Field<bool>("IsAutoAccept")
                                    }).ToList()
                            
                                }).ToList(),
                                managerFeedBack = Result.Tables[3].AsEnumerable().Where(x => x.Field<long>("Ref_TrainingBatch_ID") == row.Field<long>("Ref_TrainingBatch_ID")).Select(Feedback =>
                                new ClsManagerFeedBack
                                {
                                    ManagerFeedBackID = Feedback.Field<long>("Ref_FF_ID"),
                                    ManagerFeedBackPeriod = Feedback.Field<int>("Period")
                                }).ToList(),
                                trainingDocuments = Result.Tables[4].AsEnumerable().Where(x => x.Field<long>("Ref_TrainingBatch_ID") == row.Field<long>("Ref_TrainingBatch_ID")).Select(TrainingDoc =>
                                new ClsTrainingDocuments
                                {
                                    trainingDocumentID = TrainingDoc.Field<long>("TrainingDocumentID"),
                                    userOrTrainer = TrainingDoc.Field<string>("UserOrTrainer")
                                }).ToList(),
                                generalDocuments = Result.Tables[5].AsEnumerable().Where(x => x.Field<long>("Ref_TrainingBatch_ID") == row.Field<long>("Ref_TrainingBatch_ID")).Select(GeneralDoc =>
                                new ClsGeneralDocuments
                                {
                                    documentName = GeneralDoc.Field<string>("DocumentName"),
                                    pre_TrainingDoc = GeneralDoc.Field<string>("Pre_TrainingDoc"),
                                    post_TrainingDoc = GeneralDoc.Field<string>("Post_TrainingDoc"),
                                    filesize = GeneralDoc.Field<string>("FileSize"),
                                    userOrTrainer = GeneralDoc.Field<string>("UserOrTrainer")
                                }).ToList(),
                                equivalence = Result.Tables[6].AsEnumerable().Select(Equivalence =>
                                new ClsTrainingEquivalence
                                {
                                    equivalentModuleID = Equivalence.Field<long>("Ref_EquivalentModule_ID"),
                                    equivalentModuleCode = Equivalence.Field<string>("EquivalentModuleCode"),
                                    equivalenceapproch = Equivalence.Field<string>("EquivalenceApproch"),
                                    moduleApplicableFromDate = Equivalence.Field<string>("ModuleApplicableFromDate"),
                                    moduleApplicableToDate = Equivalence.Field<string>("ModuleApplicableToDate"),
                                    applicableFromDate = Equivalence.Field<string>("ApplicableFromDate"),
                                    applicableToDate = Equivalence.Field<string>("ApplicableToDate"),
                                    applicableOnUsers = Equivalence.Field<string>("ApplicableOnUsers"),
                                    isMailSendOn = Equivalence.Field<bool>("IsMailSendOn"),
                                    equivalentToElearn = Equivalence.Field<bool>("EquivalentToElearn"),
                                    equivalentToAssessment = Equivalence.Field<bool>("EquivalentToAssessment"),
                                    equivalentToLearningPath = Equivalence.Field<bool>("EquivalentToLearningPath"),
                                    equivalentToTrainingBatch = Equivalence.Field<bool>("EquivalentToTrainingBatch"),
                                }).ToList(),
                                competency = Result.Tables[7].AsEnumerable().Select(Competency =>
                                new ClsTrainingBatchCompetency
                                {
                                    competencyType = Competency.Field<string>("Competency_Type"),
                                    competencyCode = Competency.Field<string>("CompetencyCode"),
                                    competencyName = Competency.Field<string>("Competency_Name"),
                                    proficiencyCode = Competency.Field<string>("ProficiencyCode"), 
                                    proficiencyName = Competency.Field<string>("Proficiency_Name"),
                                }).ToList(),
                            parametersMapping = Result.Tables[8].AsEnumerable().Select(parameters =>
                                new ClsObjectParametersDataList
                                {
                                    ObjectParameterCode = parameters.Field<Guid>("ObjectParameterCode"),
                                    ObjectParameterDataCode = parameters.Field<Guid>("ObjectParameterDataCode"),
                                    FieldValue = parameters.Field<string>("FieldValue"),
                                    FieldValue1 = parameters.Field<string>("FieldValue1"),
                                }).ToList(),
                            }).ToList();

                    // Child lists were materialised by their ToList calls, so the added batch
                    // objects do not depend on the DataSet after this point.
                    objClsPages.AddRange(data);
                }

                // Empty unless the batch row was found; otherwise one fully nested entry per row
                // of table 0.
                return objClsPages;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists virtual classroom training rows that match optional filters, using
        /// [API].[GetVirtualClassRoomTrainingList]. Blank text filters become nulls as in the
        /// classroom list, but this filter set includes trainer code, provider IDs and closure date
        /// and has no session-count bounds.
        /// </summary>
        public async Task<List<ClsVirtualClassRoomBatchList>> GetVirtualClassRoomTrainingList(string UserCode, ClsVCTrainingBatchFilter ObjBatchFilter)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                dbParam = new DataHelper.DBParameter("@DomainID", ObjBatchFilter.DomainID, DbType.Int64);
                paramCol.Add(dbParam);

                // Same empty-to-null rule as the classroom list. null and "" become a database
                // null, while whitespace is sent as is.
                dbParam = new DataHelper.DBParameter("@TrainingIDs", string.IsNullOrEmpty(ObjBatchFilter.TrainingIDs) ? null : ObjBatchFilter.TrainingIDs, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@CategoryIDs", string.IsNullOrEmpty(ObjBatchFilter.CategoryIDs) ? null : ObjBatchFilter.CategoryIDs, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@BatchName", string.IsNullOrEmpty(ObjBatchFilter.BatchName) ? null : ObjBatchFilter.BatchName, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@BatchIDs", string.IsNullOrEmpty(ObjBatchFilter.BatchIds) ? null : ObjBatchFilter.BatchIds, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@Level", string.IsNullOrEmpty(ObjBatchFilter.Level) ? null : ObjBatchFilter.Level, DbType.String);
                paramCol.Add(dbParam);

                // Here the language filter goes to a parameter named @LanguageIDs, whereas the
                // classroom list sends the same kind of value as @Ref_Language_ID. Each procedure
                // receives the name its own call uses.
                dbParam = new DataHelper.DBParameter("@LanguageIDs", string.IsNullOrEmpty(ObjBatchFilter.LanguageIDs) ? null : ObjBatchFilter.LanguageIDs, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainerName", string.IsNullOrEmpty(ObjBatchFilter.TrainerName) ? null : ObjBatchFilter.TrainerName, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainerCode", string.IsNullOrEmpty(ObjBatchFilter.TrainerCode) ? null : ObjBatchFilter.TrainerCode, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@VenueIDs", string.IsNullOrEmpty(ObjBatchFilter.VenueIDs) ? null : ObjBatchFilter.VenueIDs, DbType.String);
                paramCol.Add(dbParam);

                // ProviderIDs is a single string. Any list format inside it is left to the
                // procedure.
                dbParam = new DataHelper.DBParameter("@ProviderIDs", string.IsNullOrEmpty(ObjBatchFilter.ProviderIDs) ? null : ObjBatchFilter.ProviderIDs, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainingStartDate", string.IsNullOrEmpty(ObjBatchFilter.TrainingStartDate) ? null : ObjBatchFilter.TrainingStartDate, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainingEndDate", string.IsNullOrEmpty(ObjBatchFilter.TrainingEndDate) ? null : ObjBatchFilter.TrainingEndDate, DbType.String);
                paramCol.Add(dbParam);

                // The closure date is text, like the start and end dates. No format conversion
                // happens in this method.
                dbParam = new DataHelper.DBParameter("@TrainingClosureDate", string.IsNullOrEmpty(ObjBatchFilter.TrainingClosureDate) ? null : ObjBatchFilter.TrainingClosureDate, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // Called through ExecuteDataSet. Only table 0 is mapped, and further result sets
                // are ignored.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetVirtualClassRoomTrainingList]", paramCol, CommandType.StoredProcedure));

                List<ClsVirtualClassRoomBatchList> objClsBatches = new List<ClsVirtualClassRoomBatchList>();

                // Any data set with at least one table passes, and a table with zero rows yields
                // an empty list.
                if (Result != null && Result.Tables.Count > 0)
                {
                    // Session dates and times are read as DateTime, so they must be non-null and
                    // typed as dates in the result. Ref_TBTiming_ID is also required, so every
                    // returned row must carry a timing ID. RecordingFileUrl, BatchStatus and
                    // BatchActive are strings and may be null.
                    var data = Result.Tables[0].AsEnumerable().Select(row =>
                            new ClsVirtualClassRoomBatchList
                            {
                                TrainingBatchID = row.Field<long>("Ref_TrainingBatch_ID"),
                                TBTimingID = row.Field<long>("Ref_TBTiming_ID"),
                                BatchID = row.Field<string>("BatchID"),
                                CategoryName = row.Field<string>("CategoryName"),
                                TrainingName = row.Field<string>("TrainingName"),
                                VenueName = row.Field<string>("VenueName"),
                                SessionName = row.Field<string>("SessionName"),
                                TrainerName = row.Field<string>("TrainerName"),
                                ProviderName = row.Field<string>("ProviderName"),
                                TrainingSession = row.Field<string>("TrainingSession"),
                                SessionStartDate = row.Field<DateTime>("SessionStartDate"),
                                SessionStartTime = row.Field<DateTime>("SessionStartTime"),
                                SessionEndDate = row.Field<DateTime>("SessionEndDate"),
                                SessionEndTime = row.Field<DateTime>("SessionEndTime"),
                                RecordingFileUrl = row.Field<string>("RecordingFileUrl"),
                                BatchStatus = row.Field<string>("BatchStatus"),
                                BatchActive = row.Field<string>("BatchActive"),

                            }).ToList();

                    objClsBatches.AddRange(data);
                }

                return objClsBatches;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends one session timing to [API].[SetVCDownloadRecordingRequest] and returns the
        /// procedure's scalar result as text. No result table is mapped.
        /// </summary>
        public async Task<string> SetVCDownloadRecordingRequest(string UserCode, long DomainID, long TimingID)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                // UserCode, TimingID and DomainID are sent in that order, each bound to its own
                // parameter name.
                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TimingID", TimingID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // ExecuteScalar returns an object. Convert.ToString turns null and DBNull into an
                // empty string, so this method returns "" rather than null when the procedure
                // yields no value.
                var Result = await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[SetVCDownloadRecordingRequest]", paramCol, CommandType.StoredProcedure)));

                // The string is handed back as received. Its meaning is defined by the procedure.
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the feedback summary for one trainer in one batch. Header fields come from table
        /// 0, while the objective and subjective feedback tables are handed over as JSON text
        /// rather than typed lists. No UserCode is sent with this call.
        /// </summary>
        public async Task<List<ClsTrainerWiseFeedbackDetails>> GetTrainerWiseFeedbackDetails(long DomainID, long TrainingBatchID, long TrainerID)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                // Batch and trainer IDs are sent as Int64 values, followed by the domain. There is
                // no null mapping, so zero is sent as zero.
                dbParam = new DataHelper.DBParameter("@TrainingBatchID", TrainingBatchID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@TrainerID", TrainerID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // Three result sets are read: 0 header rows, 1 objective feedback and 2 subjective
                // feedback.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetTrainerWiseFeedbackDetails]", paramCol, CommandType.StoredProcedure));

                List<ClsTrainerWiseFeedbackDetails> TrainingBatchList = new List<ClsTrainerWiseFeedbackDetails>();

                // Requires more than one table and at least one header row. Otherwise an empty
                // list is returned.
                if (Result != null && Result.Tables.Count > 1 && Result.Tables[0].Rows.Count > 0)
                {
                    // JsonConvert.SerializeObject on a DataTable writes an array with one object
                    // per row, keyed by column name. For example, a table with columns Q and R and
                    // two rows becomes [{"Q":…,"R":…},{"Q":…,"R":…}]. The whole of tables 1 and 2
                    // is serialised for each header row, so every header row gets the same two
                    // JSON strings. TotalAttendees must be a non-null int.
                    var data = Result.Tables[0].AsEnumerable().Select(row =>
                            new ClsTrainerWiseFeedbackDetails
                            {
                                BatchID = row.Field<string>("BatchID"),
                                BatchName = row.Field<string>("BatchName"),
                                TrainingName = row.Field<string>("TrainingName"),
                                CategoryName = row.Field<string>("CategoryName"),
                                TrainerCode = row.Field<string>("TrainerCode"),
                                TrainerName = row.Field<string>("TrainerName"),
                                TrainingTime = row.Field<string>("TrainingTime"),
                                TrainingStartDate = row.Field<string>("TrainingStartDate"),
                                FeedbackStartDate = row.Field<string>("FeedbackStartDate"),
                                FeedbackEndDate = row.Field<string>("FeedbackEndDate"),
                                Location = row.Field<string>("Location"),
                                TotalAttendees = row.Field<int>("TotalAttendees"),
                                objectiveFeedback = JsonConvert.SerializeObject(Result.Tables[1]),
                                subjectiveFeedback = JsonConvert.SerializeObject(Result.Tables[2]),
                            }).ToList();

                    // Each entry already holds its JSON strings, so the list no longer depends on
                    // the DataSet.
                    TrainingBatchList.AddRange(data);
                }

                // Empty when the header table had no rows, otherwise one entry per header row.
                return TrainingBatchList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uploads attendance one record at a time by calling [API].[UploadUserTrainingAttendance]
        /// once per entry, in list order. It returns only the last call's scalar result as text.
        /// </summary>
        public async Task<string> UploadUserTrainingAttendance(string UserCode, ClsUserTrainingAttendanceList objUserTrainingAttendance)
        {
            try
            {
                // Starts as "", so an empty attendance list makes no database call and returns "".
                string Result = "";

                // A null UserTrainingAttendance list makes the foreach throw, which the catch
                // passes back to the caller. Calls are awaited one after another, never in
                // parallel.
                foreach (var Attendance in objUserTrainingAttendance.UserTrainingAttendance)
                {
                    // A fresh parameter collection per entry keeps one record's values from
                    // carrying into the next call.
                    DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                    DataHelper.DBParameter? dbParam = null;

                    dbParam = new DataHelper.DBParameter("@Ref_Domain_ID", Attendance.DomainID, DbType.Int64);
                    paramCol.Add(dbParam);

                    dbParam = new DataHelper.DBParameter("@TrainingBatchID", Attendance.TrainingBatchID, DbType.Int64);
                    paramCol.Add(dbParam);

                    // @UserCode is the attendee's code from each entry, not the caller's.
                    dbParam = new DataHelper.DBParameter("@UserCode", Attendance.UserCode, DbType.String);
                    paramCol.Add(dbParam);

                    dbParam = new DataHelper.DBParameter("@UserAttendance", Attendance.UserAttendance, DbType.String);
                    paramCol.Add(dbParam);

                    // The caller's UserCode is sent as the uploader for every entry.
                    dbParam = new DataHelper.DBParameter("@UploadBy", UserCode, DbType.String);
                    paramCol.Add(dbParam);

                    // A new helper per entry, built from the same configuration.
                    DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                    // Result is overwritten on each pass. If three entries return messages m1, m2
                    // and m3, only m3 comes back. If a call throws, the entries before it have
                    // already been sent and the later ones are not. Nothing in this method groups
                    // the calls into one transaction.
                    Result = await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[UploadUserTrainingAttendance]", paramCol, CommandType.StoredProcedure)));
                }


                // Either "" for an empty list or the last entry's result. Convert.ToString turns a
                // null or DBNull scalar into "" as well.
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns training batches with their session timings from
        /// [API].[GetTrainingBatchNameList]. It has the same two-table shape and per-batch timing
        /// match as GetTrainingBatchNameListEquivalence.
        /// </summary>
        public async Task<List<ClsBatchList>> GetTrainingBatchNameList(string UserCode, long DomainID)
        {
            try
            {
                DataHelper.DBParameterCollection paramCol = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter? dbParam = null;

                dbParam = new DataHelper.DBParameter("@DomainID", DomainID, DbType.Int64);
                paramCol.Add(dbParam);

                dbParam = new DataHelper.DBParameter("@UserCode", UserCode, DbType.String);
                paramCol.Add(dbParam);

                DataHelper.MSSqlDBHelper objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);

                // Expects batches in table 0 and timings in table 1, linked by
                // Ref_TrainingBatch_ID.
                var Result = await Task.Run(() => objDBHelper.ExecuteDataSet("[API].[GetTrainingBatchNameList]", paramCol, CommandType.StoredProcedure));

                List<ClsBatchList> objClsPages = new List<ClsBatchList>();

                // With only one table, no batch is mapped and the list is empty, even if batch
                // rows exist.
                if (Result != null && Result.Tables.Count > 1)
                {
                    // Each batch gets only the timing rows with its own Ref_TrainingBatch_ID. A
                    // batch without timings gets an empty batchTiming list, not null.
                    // Ref_TrainingBatch_ID and Timing_ID must be non-null longs in both tables.
                    var data = Result.Tables[0].AsEnumerable().Select(row =>
                            new ClsBatchList
                            {
                                TrainingBatchID = row.Field<long>("Ref_TrainingBatch_ID"),
                                BatchID = row.Field<string>("BatchID"),
                                BatchName = row.Field<string>("BatchName"),
                                batchTiming = Result.Tables[1].AsEnumerable().Where(x => x.Field<long>("Ref_TrainingBatch_ID") == row.Field<long>("Ref_TrainingBatch_ID")).Select(Session =>
                            new ClsTrainingBatchTimingAndTrainer
                            {
                                timing_ID = Session.Field<long>("Timing_ID"),
                                sessionName = Session.Field<string>("SessionName")
                            }).ToList()
                            }).ToList();

                    objClsPages.AddRange(data);
                }

                return objClsPages;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region "IDisposable Support"

        /// <summary>
        /// The body is empty. The class opens nothing itself, because each method creates its
        /// helper locally, so a using block around an instance releases nothing here.
        /// </summary>
        public void Dispose()
        {

        }


        #endregion

    }
}
