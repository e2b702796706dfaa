/*
 * Reads and saves assignment, topic, submission and trainer-review records through SQL Server
 * stored procedures. Every method follows one pattern. It fills a DBParameterCollection with named
 * input parameters, builds a fresh MSSqlDBHelper from the stored configuration, and runs one
 * procedure, mostly inside an awaited Task.Run. It then maps the returned DataTable or DataSet
 * into entity objects, nesting child tables under parents by matching ID columns. The two
 * multi-step saves chain their calls. Manage_UserAssignment_Submission records a status first and
 * uses the number it returns as every attachment's log ID. Manage_Assess_Assignment saves the
 * assignment first, then saves the trainer mapping, attachments and submission formats under the
 * returned ID.
 */
using Microsoft.Extensions.Configuration;
using Galravia.API.DataAccessLayer.Common;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Assignment;
using System.Data;



namespace Galravia.API.DataAccessLayer.Assignment
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    /// <summary>
    /// No connection, helper or result is kept between calls, and no method changes the object's
    /// fields. Every call therefore stands alone and callers may invoke the methods in any order.
    /// Each method builds its own MSSqlDBHelper from the configuration held here.
    /// </summary>
    public class AssignmentDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Set once in the constructor and never replaced. It is the only value each MSSqlDBHelper
        /// is constructed from, so every procedure in this class runs through helpers built from
        /// the same configuration.
        /// </summary>
        IConfiguration _configuration;
        private readonly RedisCacheService _cache;

        /// <summary>
        /// Neither argument is checked. A null configuration is stored as given and reaches every
        /// MSSqlDBHelper built later, so any failure from it shows up at the first database call,
        /// not here.
        /// </summary>
        public AssignmentDataAccessLayer(IConfiguration iconfiguration, RedisCacheService cache)
        {
            _cache = cache;
            this._configuration = iconfiguration;
        }
        #region Manage_Question_Topic Methodss
        /// <summary>
        /// Returns one flat TopicHierarchy per row that Get_LMS_Topic_Hierarchy returns for the
        /// user and domain, filtered by status, mandatory flag, role, level and expiry. The rows
        /// are not nested here; the hierarchy is carried only by each row's Parent_ID. All string
        /// filters and the nullable isExpired are sent exactly as received, null included. What a
        /// null or blank filter means is therefore decided entirely by the procedure.
        /// </summary>
        public async Task<List<TopicHierarchy>> GetTopicHierarchies(long userID, long Ref_Domain_ID, string Assignmentstatus,string Mandatory,
            string Ref_role,string Level,bool? isExpired)
        {
            try
            {
                // Starts as an empty list and is replaced only when a table comes back, so a null
                // result yields an empty list rather than null.
                List<TopicHierarchy> Objlist = new List<TopicHierarchy>();
                DataHelper.DBParameterCollection parameterCollection = new DataHelper.DBParameterCollection();
                // Parameter names must match the target procedure's declared names, and they
                // differ between procedures. This one takes @Assignment_Status and @Ref_role,
                // while Get_ASS_Assignment_Count takes @Assignmentstatus and @Role. Check the name
                // against the procedure before copying a parameter from one method to another.
                DataHelper.DBParameter parameter = new DataHelper.DBParameter("@UserId", userID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);


                parameter = new DataHelper.DBParameter("@Ref_Domain_ID", Ref_Domain_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Assignment_Status", Assignmentstatus, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Mandatory",Mandatory, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_role", Ref_role, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Level", Level, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                // A null isExpired is sent as a null Boolean parameter rather than false, so true,
                // false and null are three distinct inputs to the procedure.
                parameter = new DataHelper.DBParameter("@IsExpired", isExpired, DbType.Boolean, ParameterDirection.Input);
                parameterCollection.Add(parameter);

				// A new helper is built for this call alone; nothing from earlier calls is reused.
				DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
				// ExecuteDataTable returns its table directly rather than a Task, so Task.Run
				// moves it onto a thread-pool thread. The awaiting caller is not blocked, but that
				// pool thread is held for the whole query.
				var dt = await Task.Run(() => objDbHelper.ExecuteDataTable("[dbo].[Get_LMS_Topic_Hierarchy]", parameterCollection, CommandType.StoredProcedure));
                if (dt != null)
                {
                    // Columns are read under the names the procedure returns: "parentID" feeds
                    // Parent_ID and "Topic_Image" feeds Topic_image. Ref_Topic_ID, parentID and
                    // IsAssignmentAvailable are read with non-nullable Field<long> and Field<int>,
                    // so a NULL in any of them throws InvalidCastException and fails the whole
                    // call. Every row, including any root topic, must therefore carry a non-NULL
                    // parentID. IsAssignmentAvailable must be an integer column, since Field<int>
                    // also throws on a bit column.
                    Objlist = dt.AsEnumerable()
                                   .Select(row =>
                                   new TopicHierarchy
                                   {
                                       Ref_Topic_ID = row.Field<long>("Ref_Topic_ID"),
                                       Topic_Name = row.Field<string>("Topic_Name"),
                                       Parent_ID = row.Field<long>("parentID"),
                                       Topic_image = row.Field<string>("Topic_Image"),
                                       Topic_Description = row.Field<string>("Topic_Description"),
                                       IsAssignmentAvailable = row.Field<int>("IsAssignmentAvailable")
                                   }).ToList();
                }
                // Never null: either the initial empty list or the fully mapped list from ToList.
                return Objlist;
            }
            catch (Exception ex)
            {
                // The catch adds no handling; throw; rethrows the helper's exception with its
                // original stack trace. The other methods' catch blocks behave the same way.
                throw;
            }

        }

        /// <summary>
        /// Hands back the procedure's result table unmapped, so its column layout is whatever
        /// Get_ASS_Assignment_Count selects, and callers must read it by column name. Nothing here
        /// checks the result, so whatever ExecuteDataTable returns, null included, goes straight to
        /// the caller. ref_assignment_topic_ID is a long?, so passing null sends a null Int64
        /// parameter instead of a topic filter value.
        /// </summary>
        public async Task<DataTable> Get_Assignments_Count(long ref_user_ID, long? ref_assignment_topic_ID, long ref_domain_ID,string ref_role,
            string Mandatory,string Level, bool? isExpired,string Assignmentstatus)
        {
            try
            {
                DataHelper.DBParameterCollection parameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter parameter = new DataHelper.DBParameter("@UserID", ref_user_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Assignment_Topic_ID", ref_assignment_topic_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Domain_ID", ref_domain_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                // Role goes to @Role and status goes last as @Assignmentstatus. The order in which
                // parameters are added here differs from the method's argument order, so keep the
                // names, not the positions, in step with the procedure.
                parameter = new DataHelper.DBParameter("@Role", ref_role, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Mandatory",Mandatory, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Level", Level, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@IsExpired", isExpired, DbType.Boolean, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Assignmentstatus", Assignmentstatus, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                // The table is returned as is, with no row-count check; an empty table reaches the
                // caller as an empty table.
                var ds = await Task.Run(() => objDbHelper.ExecuteDataTable("[dbo].[Get_ASS_Assignment_Count]", parameterCollection, CommandType.StoredProcedure));

                return ds;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Builds the user's view of assignments under one topic: one UserViewAssignment per row of
        /// the first result table. Each carries its assignment attachments, its allowed submission
        /// formats and its attempt history. Each history entry carries the assignment's attachments
        /// again, plus only the files submitted under that entry's log. Child lists are built by
        /// scanning the whole child table once per parent row. For example, 50 assignment rows
        /// against 200 attachment rows cost 10,000 comparisons for attachments alone.
        /// </summary>
        public async Task<List<UserViewAssignment>> GetUserViewAssignment(long userID, long ref_Topic_ID, long ref_domain_ID,
            string Assignmentstatus, string Mandatory, string Level, bool? isExpired)
        {
            try
            {
                List<UserViewAssignment> objList = new List<UserViewAssignment>();
                DataHelper.DBParameterCollection parameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter parameter = new DataHelper.DBParameter("@UserID", userID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Topic_ID", ref_Topic_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Domain_ID", ref_domain_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Assignment_Status", Assignmentstatus, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Mandatory", Mandatory, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Level", Level, DbType.String, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@IsExpired", isExpired, DbType.Boolean, ParameterDirection.Input);
                parameterCollection.Add(parameter);

                DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDbHelper.ExecuteDataSet("[dbo].[Get_ASS_UserAndAssignment_Mapping]", parameterCollection,
                    CommandType.StoredProcedure));
                // The expected table order is: 0 = user-assignment rows, 1 = assignment
                // attachments, 2 = submission formats, 3 = attempt history, 4 = files submitted
                // per attempt log. The count test is exact equality. A procedure change that adds
                // or drops a result set therefore makes this method return an empty list without
                // raising an error, as does an empty first table.
                if (ds != null && ds.Tables.Count == 5 && ds.Tables[0].Rows.Count > 0)
                {
                    // Attachments join on Ref_Assignment_ID through non-nullable Field<long>, so a
                    // NULL there on either side throws. Submission formats and history use long?,
                    // where two NULLs compare equal in C# and would join. History rows match on
                    // Ref_UserAssignment_Mapping_ID and take Level_Name from the parent row, not
                    // from table 3. Submitted files match on Ref_UserAssignment_Log_ID, which
                    // table 3 must contain though no entry stores it. Example: mapping 10 with
                    // logs 31 and 32 gets two entries, each listing only its own log's files.
                    var objlist = ds.Tables[0].AsEnumerable()
                        .Select(row => new UserViewAssignment
                        {
                            Ref_UserAssignment_Mapping_ID = row.Field<long?>("Ref_UserAssignment_Mapping_ID"),
                            Ref_Assignment_ID = row.Field<long?>("Ref_Assignment_ID"),
                            Ref_Assignment_Name = row.Field<string>("Ref_Assignment_Name"),
                            Ref_Assignment_Topic_ID = row.Field<long?>("Ref_Assignment_Topic_ID"),
                            Ref_UserID = row.Field<long?>("UserID"),
                            Assign_Datetime = row.Field<DateTime?>("Assign_Datetime"),
                            DueDate = row.Field<DateTime?>("DueDate"),
                            ExpiryDate = row.Field<DateTime?>("ExpiryDate"),
                            NoOfAttempts = row.Field<int?>("NoOfAttempts"),
                            Assign_Attempts = row.Field<long?>("Assign_Attempts"),
                            Score = row.Field<string>("Score"),
                            Marks = row.Field<string>("Marks"),
                            DisplayTypeScore= row.Field<string>("DisplayTypeScore"),
                            DisplayTypeMarks = row.Field<string>("DisplayTypeMarks"),
                            CurentAttemptStatus= row.Field<string>("CurentAttemptStatus"),
                            Assignment_Status = row.Field<string>("Assignment_Status"),
                            ReviewedComment = row.Field<string>("ReviewedComment"),
                            LastAttemptedDatetime = row.Field<DateTime?>("LastAttemptedDatetime"),
                            ShortDescription = row.Field<string>("ShortDescription"),
                            LongDescription = row.Field<string>("LongDescription"),
                            InstructionMessage = row.Field<string>("InstructionMessage"),
                            AcknowledgeMessage = row.Field<string>("AcknowledgeMessage"),
                            IsMandotary = row.Field<bool?>("IsMandatory"),
                            IsCatalogue = row.Field<bool?>("IsCatalogue"),
                            IsCertificate = row.Field<bool?>("IsCertificate"),
                            CertificateDatetime = row.Field<DateTime?>("CertificateDatetime"),
                            Level_Name = row.Field<string>("Level_Name"),
                            ThumbnailImageUrl = row.Field<string>("ThumbnailImageUrl"),
                            Ref_FF_ID = row.Field<long?>("Ref_FF_ID"),
                            LstAssignmentAttachment = ds.Tables[1].AsEnumerable()
                            .Where(attachmentRow => attachmentRow.Field<long>("Ref_Assignment_ID") == row.Field<long>("Ref_Assignment_ID"))
                            .Select(filterRow =>
                            new AssignmentAttachment
                            {
                                Ref_AssignmentAttach_ID = filterRow.Field<long?>("Ref_AssignmentAttach_ID"),
                                Ref_Assignment_ID = filterRow.Field<long?>("Ref_Assignment_ID"),
                                Ref_AttachmentFormat_ID = filterRow.Field<long?>("Ref_AttachmentFormat_ID"),
                                Attachment_Name = filterRow.Field<string>("Attachment_Name"),
                                Attachment_File_URL = filterRow.Field<string>("Attachment_File_URL"),
                                AllowDownload = filterRow.Field<bool?>("AllowDownload"),
                                IsActive = filterRow.Field<bool?>("IsActive"),
                            }).ToList(),
                            LstAssignmentSubmissionDetails = ds.Tables[2].AsEnumerable()
                            .Where(submissionRow => submissionRow.Field<long?>("Ref_Assignment_ID") == row.Field<long?>("Ref_Assignment_ID"))
                            .Select(filterRow =>
                            new AssignmentSubmissionDetails
                            {
                                Ref_Assignment_Submission_ID = filterRow.Field<long?>("Ref_Assignment_Submission_ID"),
                                Ref_Assignment_ID = filterRow.Field<long?>("Ref_Assignment_ID"),
                                Ref_SubmissionFormat_ID = filterRow.Field<long?>("Ref_SubmissionFormat_ID"),
                                FormatType = filterRow.Field<string>("FormatType"),
                                File_Size = filterRow.Field<int?>("File_Size"),
                                serverPurchaseEnable = filterRow.Field<int?>("serverPurchaseEnable"),
                            }).ToList(),
                            LstAttemptedHistory= ds.Tables[3].AsEnumerable()
                            .Where(attemptRow => attemptRow.Field<long?>("Ref_UserAssignment_Mapping_ID") == row.Field<long?>("Ref_UserAssignment_Mapping_ID"))
                           .Select(filterRow =>
                            new UserViewAssignment
                            {
                                Ref_UserAssignment_Mapping_ID = filterRow.Field<long?>("Ref_UserAssignment_Mapping_ID"),
                                Ref_Assignment_ID = filterRow.Field<long?>("Ref_Assignment_ID"),
                                Ref_Assignment_Name = filterRow.Field<string>("Ref_Assignment_Name"),
                                Ref_Assignment_Topic_ID = filterRow.Field<long?>("Ref_Assignment_Topic_ID"),
                                Ref_UserID = filterRow.Field<long?>("UserID"),
                                Assign_Datetime = filterRow.Field<DateTime?>("Assign_Datetime"),
                                DueDate = filterRow.Field<DateTime?>("DueDate"),
                                ExpiryDate = filterRow.Field<DateTime?>("ExpiryDate"),
                                NoOfAttempts = filterRow.Field<int?>("NoOfAttempts"),
                                Assign_Attempts = filterRow.Field<long?>("Assign_Attempts"),
                                Score = filterRow.Field<string>("Score"),
                                Marks = filterRow.Field<string>("Marks"),
                                Assignment_Status = filterRow.Field<string>("Assignment_Status"),
                                ReviewedComment = filterRow.Field<string>("ReviewedComment"),
                                LastAttemptedDatetime = filterRow.Field<DateTime?>("LastAttemptedDatetime"),
                                ShortDescription = filterRow.Field<string>("ShortDescription"),
                                LongDescription = filterRow.Field<string>("LongDescription"),
                                InstructionMessage = filterRow.Field<string>("InstructionMessage"),
                                AcknowledgeMessage = filterRow.Field<string>("AcknowledgeMessage"),
                                IsMandotary = filterRow.Field<bool?>("IsMandatory"),
                                Assignment_ratings = filterRow.Field<string>("Assignment_ratings"),
                                TrainerComment = filterRow.Field<string>("Comment"),
                                Ref_Username=filterRow.Field<string>("Ref_Username"),
                                IsCertificate = filterRow.Field<bool?>("IsCertificate"),
                                Level_Name = row.Field<string>("Level_Name"),
                                LstAssignmentAttachment = ds.Tables[1].AsEnumerable()
                            .Where(attachmentRow => attachmentRow.Field<long>("Ref_Assignment_ID") == filterRow.Field<long>("Ref_Assignment_ID"))
                            .Select(filterAttachRow =>
                            new AssignmentAttachment
                            {
                                Ref_AssignmentAttach_ID = filterAttachRow.Field<long?>("Ref_AssignmentAttach_ID"),
                                Ref_Assignment_ID = filterAttachRow.Field<long?>("Ref_Assignment_ID"),
                                Ref_AttachmentFormat_ID = filterAttachRow.Field<long?>("Ref_AttachmentFormat_ID"),
                                Attachment_Name = filterAttachRow.Field<string>("Attachment_Name"),
                                Attachment_File_URL = filterAttachRow.Field<string>("Attachment_File_URL"),
                                AllowDownload = filterAttachRow.Field<bool?>("AllowDownload"),
                                IsActive = filterAttachRow.Field<bool?>("IsActive"),
                            }).ToList(),
                                LstSubmittedAttachment = ds.Tables[4].AsEnumerable()
                            .Where(submitAttachRow => submitAttachRow.Field<long>("Ref_UserAssignment_Log_ID") == filterRow.Field<long>("Ref_UserAssignment_Log_ID"))
                            .Select(filterAttachmentRow =>
                           new UserAssignmentAttachment
                           {
                               Ref_UserAssignment_Attach_ID = filterAttachmentRow.Field<long?>("Ref_UserAssignment_Attach_ID"),
                               Ref_UserAssignment_Mapping_ID = filterAttachmentRow.Field<long?>("Ref_UserAssignment_Mapping_ID"),
                               Ref_UserAssignment_Log_ID = filterAttachmentRow.Field<long?>("Ref_UserAssignment_Log_ID"),
                               Ref_AttachFormat_ID = filterAttachmentRow.Field<long?>("Ref_AttachFormat_ID"),
                               Attachment_Name = filterAttachmentRow.Field<string>("Attachment_Name"),
                               Attachment_Size = filterAttachmentRow.Field<decimal?>("Attachment_Size"),
                               File_URL = filterAttachmentRow.Field<string>("File_URL"),
                               IsActive = filterAttachmentRow.Field<bool?>("IsActive"),
                               IsDeleted = filterAttachmentRow.Field<bool?>("IsDeleted"),
                           }).ToList()
                            }).ToList()
                        }).ToList();
                    // objlist was fully materialised by ToList, so the DataSet is not read again
                    // after this point and the entities no longer depend on it.
                    objList.AddRange(objlist);
                }
                // A wrong column name or an unexpected column type is not turned into an empty
                // result; the exception from the mapping propagates through the catch below.
                return objList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Records one submission in two stages. It first writes a status row marked "Under
        /// Review", then one attachment row per list item, each tied to the log number the status
        /// call returns. The status row takes its mapping, domain, user and assignment only from
        /// objList[0]. If the list mixes mappings, only the first gets a status row, yet every
        /// attachment still uses the one returned log number. UserCode is passed to the status
        /// method, which does not send it on.
        /// </summary>
        public async Task<string> Manage_UserAssignment_Submission(List<UserAssignmentAttachment> objList, string UserCode, string LPID, string CouponCode)
        {
            try
            {
                // A null list throws NullReferenceException here. An empty list writes nothing at
                // all and returns "FAILED", the same word used when the status call yields no
                // positive log number.
                if (objList.Count > 0)
                {
                    // Status and log IDs are sent as 0, and the review fields (reviewer, date,
                    // score, rating, comment) are not set here. The log number used for the
                    // attachments comes from the procedure's returned Msg, not from these zeros.
                    UserAssignmentStatus ObjStatus = new UserAssignmentStatus()
                    {
                        Ref_UserAssignment_Status_ID = 0,
                        Ref_UserAssignment_Mapping_ID = objList[0].Ref_UserAssignment_Mapping_ID,
                        Ref_UserAssignment_Log_ID = 0,
                        Assignment_Status = "Under Review",
                        IsActive = true,
                        IsDeleted = false,
                        Ref_Domain_ID = objList[0].Ref_Domain_ID,
                        Ref_User = objList[0].Ref_User,
                        Ref_Assignment_ID = objList[0].Ref_Assignment_ID
                    };
                    // Awaited before any attachment is written, because every attachment row needs
                    // the number this call returns. Convert.ToInt64 parses the returned Msg. Text
                    // that is not a whole number throws FormatException, which reaches the caller.
                    // "0" or a negative value leads to "FAILED" with no attachments saved.
                    // Example: Msg "57" gives logID 57, and every attachment is then saved with
                    // @Ref_UserAssignment_Log_ID 57.
                    long logID = Convert.ToInt64(await Manage_ASS_UserAssignment_Status(ObjStatus, UserCode, LPID, CouponCode));
                    if (logID > 0)
                    {
                        // Attachments are saved one procedure call at a time, each awaited before
                        // the next. If one call throws, this method does not undo the status row
                        // or the attachments already written, and the exception reaches the caller
                        // in place of "SUCCESS".
                        for (int i = 0; i < objList.Count; i++)
                        {
                            UserAssignmentAttachment item = objList[i];
                            // Declared inside the loop, so each iteration's Task.Run lambda
                            // captures its own collection and helper. No lambda can see the next
                            // item's parameters.
                            DataHelper.DBParameterCollection parameterCollection = new DataHelper.DBParameterCollection();
                            DataHelper.DBParameter parameter = new DataHelper.DBParameter("@Ref_UserAssignment_Attach_ID", item.Ref_UserAssignment_Attach_ID, DbType.Int64,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@Ref_UserAssignment_Mapping_ID", item.Ref_UserAssignment_Mapping_ID, DbType.Int64,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            // The log number from the status call replaces whatever
                            // Ref_UserAssignment_Log_ID the item carried, while the mapping ID
                            // still comes from each item.
                            parameter = new DataHelper.DBParameter("@Ref_UserAssignment_Log_ID", logID, DbType.Int64,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@Ref_AttachFormat_ID", item.Ref_AttachFormat_ID, DbType.Int64,
                                ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@Attachment_Size", item.Attachment_Size, DbType.Decimal,
                                ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@Attachment_Name", item.Attachment_Name, DbType.String,
                                ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@File_URL", item.File_URL, DbType.String,
                                ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@IsActive", item.IsActive, DbType.Boolean,
                               ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@IsDeleted", item.IsDeleted, DbType.Boolean,
                               ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@Ref_Domain_ID", item.Ref_Domain_ID, DbType.Int64,
                               ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@Ref_User", item.Ref_User, DbType.String,
                               ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@CreatedBy", item.CreatedBy, DbType.String,
                               ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@UpdatedBy", item.UpdatedBy, DbType.String,
                               ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                            // The returned table is discarded and per-attachment results are not
                            // examined, so the "SUCCESS" below means only that no call threw.
                            await Task.Run(() => objDbHelper.ExecuteDataTable("[dbo].[Manage_ASS_UserAssignment_Attachment]", parameterCollection, CommandType.StoredProcedure));

                        }
                        return "SUCCESS";
                    }
                    else
                    {
                        return "FAILED";
                    }
                }
                else
                {
                    return "FAILED";
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Sends one status record plus the separate LPID and CouponCode arguments to
        /// Manage_ASS_UserAssignment_Status. It returns the "Msg" value of the first returned row
        /// as a string, or an empty string when no table or no rows come back. The meaning of Msg
        /// is left to callers: Manage_UserAssignment_Submission parses it as a log number. UserCode
        /// is accepted but never added to the parameters.
        /// </summary>
        public async Task<string> Manage_ASS_UserAssignment_Status(UserAssignmentStatus obj, string UserCode, string LPID, string CouponCode)
        {
            try
            {
                string response = string.Empty;
                DataHelper.DBParameterCollection parameterCollection = new DataHelper.DBParameterCollection();
                var cls = new ClsCommon(_configuration);
                DataHelper.DBParameter parameter = new DataHelper.DBParameter("@Ref_UserAssignment_Status_ID", obj.Ref_UserAssignment_Status_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_UserAssignment_Mapping_ID", obj.Ref_UserAssignment_Mapping_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_UserAssignment_Log_ID", obj.Ref_UserAssignment_Log_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@ReviewedBy_UserID", obj.ReviewedBy_UserID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@ReviewedDatetime", obj.ReviewedDatetime, DbType.DateTime,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@AssignmentScore", obj.AssignmentScore, DbType.Decimal,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Assignment_Status", obj.Assignment_Status, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Assignment_ratings", obj.Assignment_ratings, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Comment", obj.Comment, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@IsActive", obj.IsActive, DbType.Boolean,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@IsDeleted", obj.IsDeleted, DbType.Boolean,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Domain_ID", obj.Ref_Domain_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_User", obj.Ref_User, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                // LPID and CouponCode come from the method arguments, not from obj, so a caller
                // must pass them separately even when obj is fully filled. Both travel as strings.
                parameter = new DataHelper.DBParameter("@Ref_LP_ID", LPID, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@CouponCode", CouponCode, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@CreatedBy", obj.CreatedBy, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@UpdatedBy", obj.UpdatedBy, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                var dt = await Task.Run(() => objDbHelper.ExecuteDataTable("[dbo].[Manage_ASS_UserAssignment_Status]", parameterCollection, CommandType.StoredProcedure));
                // Only the first row's "Msg" is read and any further rows are ignored. If the
                // result has no "Msg" column, the DataRow indexer throws ArgumentException, which
                // reaches the caller.
                if (dt != null && dt.Rows.Count > 0)
                {
                    response = dt.Rows[0]["Msg"].ToString();
                }
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns one clsAssignment per row of the procedure's first table, filtered by
        /// assignment, trainer and domain. Each carries its attachments and its submission formats
        /// from the second and third tables. Unlike the save method below, it does not read
        /// Ref_AssignmentType_ID or Ref_Level_ID back. The level returns only as the string from
        /// the AssignmentLevel column.
        /// </summary>
        public async Task<List<clsAssignment>> GetAssignment(long ref_domain_ID, long assignmentID, long ref_trainer_ID)
        {
            try
            {
                List<clsAssignment> objList = new List<clsAssignment>();
                DataHelper.DBParameterCollection parameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter parameter = new DataHelper.DBParameter("@Ref_Assignment_ID", assignmentID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Trainer_ID", ref_trainer_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Domain_ID", ref_domain_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDbHelper.ExecuteDataSet("[dbo].[Get_ASS_Assignment_Details]", parameterCollection, CommandType.StoredProcedure));
                // Exactly three tables are required: 0 = assignments, 1 = attachments, 2 =
                // submission formats. Any other count returns an empty list without error.
                if (ds != null && ds.Tables.Count == 3)
                {
                    // An empty first table also leaves the list empty, even if the other two
                    // tables hold rows.
                    if (ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                    {
                        // In attachments the "File_URL" column fills Attachment_File_URL and the
                        // "Attachment_File_URL" column fills Attachment_Path, so both columns must
                        // exist in table 1. Attachment IDs, AllowDownload and IsActive, and
                        // submission IDs and File_Size, are read non-nullable, so a NULL in any of
                        // them throws InvalidCastException. The Convert calls around them return
                        // the value unchanged. Submissions compare a non-nullable child ID with
                        // the parent's long?, so a parent with a NULL ID gets none.
                        var objlist = ds.Tables[0].AsEnumerable()
                                       .Select(row =>
                                       new clsAssignment
                                       {
                                           Ref_Assignment_ID = row.Field<long?>("Ref_Assignment_ID"),
                                           Ref_Assignment_Name = row.Field<string>("Ref_Assignment_Name"),
                                           Ref_Assignment_Topic_ID = row.Field<long?>("Ref_Assignment_Topic_ID"),
                                           Ref_Trainer_ID = row.Field<long?>("Ref_Trainer_ID"),
                                           Ref_Category_ID = row.Field<long?>("Ref_Category_ID"),
                                           Ref_Training_ID = row.Field<long?>("Ref_Training_ID"),
                                           Ref_ScoreDisplayType_ID   = row.Field<long?>("Ref_ScoreDisplayType_ID"),
                                           level = row.Field<string>("AssignmentLevel"),
                                           ManDays = row.Field<decimal?>("ManDays"),
                                           ShortDescription = row.Field<string>("ShortDescription"),
                                           LongDescription = row.Field<string>("LongDescription"),
                                           PassingPercentage = row.Field<int?>("PassingPercentage"),
                                           IsMandatory = row.Field<bool?>("IsMandatory"),
                                           IsCatalogue = row.Field<bool?>("IsCatalogue"),
                                           IsCertificate = row.Field<bool?>("IsCertificate"),
                                           TotalMarks = row.Field<int?>("TotalMarks"),
                                           InstructionMessage = row.Field<string>("InstructionMessage"),
                                           AcknowledgeMessage = row.Field<string>("AcknowledgeMessage"),
                                           Assign_Attempts = row.Field<int?>("Assign_Attempts"),
                                           IsActive = row.Field<bool?>("IsActive"),
                                           IsDeleted = row.Field<bool?>("IsDeleted"),
                                           CreatedDatetime = row.Field<DateTime?>("CreatedDatetime"),
                                           CreatedBy = row.Field<string>("CreatedBy"),
                                           ThumbnailImageUrl = row.Field<string>("ThumbnailImageUrl"),
                                           ThumbnailImageName = row.Field<string>("ThumbnailImageName"),
                                           Ref_FF_ID = row.Field<long?>("Ref_FF_ID"),
                                           ListAssignmentAttachment = ds.Tables[1].AsEnumerable()
                                          .Where(attachmentRow => attachmentRow.Field<long?>("Ref_Assignment_ID") == row.Field<long?>("Ref_Assignment_ID"))
                                          .Select(selectAttachment =>
                                           new AssignmentAttachment
                                           {
                                               Ref_AssignmentAttach_ID = Convert.ToInt64(selectAttachment.Field<long>("Ref_AssignmentAttach_ID")),
                                               Ref_Assignment_ID = Convert.ToInt64(selectAttachment.Field<long>("Ref_Assignment_ID")),
                                               Ref_AttachmentFormat_ID = Convert.ToInt64(selectAttachment.Field<long>("Ref_AttachmentFormat_ID")),
                                               Attachment_Name = selectAttachment.Field<string>("Attachment_Name"),
                                               AllowDownload = Convert.ToBoolean(selectAttachment.Field<bool>("AllowDownload")),
                                               Attachment_File_URL = selectAttachment.Field<string>("File_URL"),
                                               Attachment_Path = selectAttachment.Field<string>("Attachment_File_URL"),
                                               IsActive = Convert.ToBoolean(selectAttachment.Field<bool>("IsActive")),
                                               IsDeleted = selectAttachment.Field<bool?>("IsDeleted"),
                                           }).ToList(),
                                           ListAssignmentSubmissionDetails = ds.Tables[2].AsEnumerable()
                                          .Where(submissionRow =>
                                             submissionRow.Field<long>("Ref_Assignment_ID") == row.Field<long?>("Ref_Assignment_ID"))
                                          .Select(submission =>
                                           new AssignmentSubmissionDetails
                                           {
                                               Ref_Assignment_Submission_ID = Convert.ToInt64(submission.Field<long>("Ref_Assignment_Submission_ID")),
                                               Ref_Assignment_ID = Convert.ToInt64(submission.Field<long>("Ref_Assignment_ID")),
                                               Ref_SubmissionFormat_ID = Convert.ToInt64(submission.Field<long>("Ref_SubmissionFormat_ID")),
                                               File_Size = Convert.ToInt32(submission.Field<int>("File_Size")),
                                               serverPurchaseEnable = submission.Field<int?>("serverPurchaseEnable"),
                                           }).ToList()
                                       }).ToList();
                        objList.AddRange(objlist);
                    }
                }
                return objList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Saves an assignment and its dependent rows in four stages. Manage_ASS_Assignment returns
        /// the assignment ID in Msg, and the trainer mapping, each attachment and each submission
        /// format are then saved against that ID. It returns the procedure's "FAILED" or "EXISTED"
        /// unchanged, "SUCCESS" after all stages, "FAILEDDETILS" when the returned ID is zero or
        /// negative, and an empty string when the first procedure returns no rows.
        /// </summary>
        public async Task<string> Manage_Assess_Assignment(clsAssignment obj)
        {
            try
            {
                string response = string.Empty;

                DataHelper.DBParameterCollection parameterCollection = new DataHelper.DBParameterCollection();

                DataHelper.DBParameter parameter = new DataHelper.DBParameter("@Ref_Assignment_ID", obj.Ref_Assignment_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Assignment_Name", obj.Ref_Assignment_Name, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                // Ref_AssignmentType_ID and Ref_Level_ID are sent here, and obj.level is also sent
                // as text further down. GetAssignment reads neither ID back, so a save followed by
                // a load does not return these two values. obj.Ref_Trainer_ID is not part of this
                // call; it goes only to the trainer mapping below.
                parameter = new DataHelper.DBParameter("@Ref_AssignmentType_ID", obj.Ref_AssignmentType_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Assignment_Topic_ID", obj.Ref_Assignment_Topic_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Level_ID", obj.Ref_Level_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Category_ID", obj.Ref_Category_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Training_ID", obj.Ref_Training_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_ScoreDisplayType_ID", obj.Ref_ScoreDisplayType_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@ManDays", obj.ManDays, DbType.Decimal,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@PassingPercentage", obj.PassingPercentage, DbType.Int32,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@TotalMarks", obj.TotalMarks, DbType.Int32,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Assign_Attempts", obj.Assign_Attempts, DbType.Int32,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@IsMandatory", obj.IsMandatory, DbType.Boolean,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@IsCatalogue", obj.IsCatalogue, DbType.Boolean,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@IsCertificate", obj.IsCertificate, DbType.Boolean,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@ShortDescription", obj.ShortDescription, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@LongDescription", obj.LongDescription, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@InstructionMessage", obj.InstructionMessage, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@AcknowledgeMessage", obj.AcknowledgeMessage, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@IsActive", obj.IsActive, DbType.Boolean,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@IsDeleted", obj.IsDeleted, DbType.Boolean,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Domain_ID", obj.Ref_Domain_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_User", obj.Ref_User, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@CreatedBy", obj.CreatedBy, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@UpdatedBy", obj.UpdatedBy, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@level", obj.level, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@ThumbnailImageUrl", obj.ThumbnailImageUrl, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@ThumbnailImageName", obj.ThumbnailImageName, DbType.String,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_FF_ID", obj.Ref_FF_ID, DbType.Int64,
                       ParameterDirection.Input);
                parameterCollection.Add(parameter);

                DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                var dt = await Task.Run(() => objDbHelper.ExecuteDataTable("[dbo].[Manage_ASS_Assignment]", parameterCollection, CommandType.StoredProcedure));

                // Msg carries two kinds of value. The two exact words are status codes; anything
                // else must parse as the new or saved assignment ID. The comparison is exact and
                // case-sensitive, so "Failed" or any other message falls through to
                // Convert.ToInt64 and throws FormatException, which reaches the caller.
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["Msg"].ToString() == "FAILED" || dt.Rows[0]["Msg"].ToString() == "EXISTED")
                    {
                        response = dt.Rows[0]["Msg"].ToString();
                    }
                    else
                    {
                        // Example: Msg "128" gives returnID 128. The trainer mapping, every
                        // attachment and every submission format below are then sent with
                        // @Ref_Assignment_ID 128, whatever Ref_Assignment_ID obj or its list items
                        // carried.
                        long returnID = Convert.ToInt64(dt.Rows[0]["Msg"].ToString());
                        if (returnID > 0)
                        {
                            // A fresh collection per procedure keeps the previous call's
                            // parameters from being sent along with the new ones.
                            parameterCollection = new DataHelper.DBParameterCollection();
                            parameter = new DataHelper.DBParameter("@Ref_Assignment_ID", returnID, DbType.Int64,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@Ref_Trainer_ID", obj.Ref_Trainer_ID, DbType.Int64,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            // The creation time from obj is sent only to the trainer mapping, not
                            // to Manage_ASS_Assignment above.
                            parameter = new DataHelper.DBParameter("@Assignment_CreateDatetime", obj.Assignment_CreateDatetime, DbType.DateTime,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@IsActive", obj.IsActive, DbType.Boolean,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@IsDeleted", obj.IsDeleted, DbType.Boolean,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@Ref_Domain_ID", obj.Ref_Domain_ID, DbType.Int64,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@Ref_User", obj.Ref_User, DbType.String,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@CreatedBy", obj.CreatedBy, DbType.String,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            parameter = new DataHelper.DBParameter("@UpdatedBy", obj.UpdatedBy, DbType.String,
                                   ParameterDirection.Input);
                            parameterCollection.Add(parameter);

                            objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                            // The Task.Run lambda captures the variables objDbHelper and
                            // parameterCollection, not their current values. It is awaited here,
                            // before the loops below reassign those variables, so it runs with the
                            // trainer mapping parameters. Moving this await later would let the
                            // lambda pick up reassigned values. Its returned table is discarded.
                            await Task.Run(() => objDbHelper.ExecuteDataTable("[dbo].[Manage_ASS_TrainerAssignment_Mapping]", parameterCollection, CommandType.StoredProcedure));

                            // obj.ListAssignmentAttachment must not be null, since Count is read
                            // directly; an empty list skips straight to the submission formats.
                            // Each attachment's domain, user and audit fields come from the
                            // attachment item itself, not from obj.
                            for (int i = 0; i < obj.ListAssignmentAttachment.Count; i++)
                            {
                                AssignmentAttachment ObjAttachment = obj.ListAssignmentAttachment[i];
                                parameterCollection = new DataHelper.DBParameterCollection();
                                parameter = new DataHelper.DBParameter("@Ref_AssignmentAttach_ID", ObjAttachment.Ref_AssignmentAttach_ID, DbType.Int64,
                                        ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@Ref_Assignment_ID", returnID, DbType.Int64,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@Ref_AttachmentFormat_ID", ObjAttachment.Ref_AttachmentFormat_ID, DbType.Int64,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@Attachment_Name", ObjAttachment.Attachment_Name, DbType.String,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@Attachment_File_URL", ObjAttachment.Attachment_File_URL, DbType.String,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@AllowDownload", ObjAttachment.AllowDownload, DbType.Boolean,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@IsActive", ObjAttachment.IsActive, DbType.Boolean,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@IsDeleted", ObjAttachment.IsDeleted, DbType.Boolean,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@Ref_Domain_ID", ObjAttachment.Ref_Domain_ID, DbType.Int64,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@Ref_User", ObjAttachment.Ref_User, DbType.String,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@CreatedBy", ObjAttachment.CreatedBy, DbType.String,
                                   ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@UpdatedBy", ObjAttachment.UpdatedBy, DbType.String,
                                   ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                              objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                              // This call is not wrapped in Task.Run, so it runs on the calling
                              // thread and holds it until the procedure returns. Its result is
                              // discarded.
                              objDbHelper.ExecuteDataTable("[dbo].[Manage_ASS_AssignmentAttachment]", parameterCollection, CommandType.StoredProcedure);
                            }
                            // ListAssignmentSubmissionDetails has the same non-null precondition.
                            // All attachments are saved before any submission format. A throw in
                            // either loop leaves the assignment, the trainer mapping and earlier
                            // rows in place and skips "SUCCESS".
                            for (int j = 0; j < obj.ListAssignmentSubmissionDetails.Count; j++)
                            {
                                AssignmentSubmissionDetails ObjSubImg = obj.ListAssignmentSubmissionDetails[j];
                                parameterCollection = new DataHelper.DBParameterCollection();
                                parameter = new DataHelper.DBParameter("@Ref_Assignment_Submission_ID", ObjSubImg.Ref_Assignment_Submission_ID, DbType.Int64,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@Ref_Assignment_ID", returnID, DbType.Int64,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@Ref_SubmissionFormat_ID", ObjSubImg.Ref_SubmissionFormat_ID, DbType.Int64,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@File_Size", ObjSubImg.File_Size, DbType.Int32,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                // The entity's serverPurchaseEnable value is sent under a
                                // differently named procedure parameter, so renaming either side
                                // must keep this pairing intact.
                                parameter = new DataHelper.DBParameter("@VimeoServerPurchaseEnable", ObjSubImg.serverPurchaseEnable, DbType.Int32,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@IsActive", ObjSubImg.IsActive, DbType.Boolean,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@IsDeleted", ObjSubImg.IsDeleted, DbType.Boolean,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@Ref_Domain_ID", ObjSubImg.Ref_Domain_ID, DbType.Int64,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@Ref_User", ObjSubImg.Ref_User, DbType.String,
                                       ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@CreatedBy", ObjSubImg.CreatedBy, DbType.String,
                                   ParameterDirection.Input);
                                parameterCollection.Add(parameter);

                                parameter = new DataHelper.DBParameter("@UpdatedBy", ObjSubImg.UpdatedBy, DbType.String,
                                   ParameterDirection.Input);
                                parameterCollection.Add(parameter);


                                objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                                // Also run directly on the calling thread, with its result
                                // discarded.
                                objDbHelper.ExecuteDataTable("[dbo].[Manage_ASS_AssignmentSubmission_Details]", parameterCollection, CommandType.StoredProcedure);
                            }
                            // Set only after both loops finish. The results of the three follow-up
                            // procedures are not examined, so this reports only that nothing
                            // threw.
                            response = "SUCCESS";
                        }
                        else
                        {
                            // Reached when Msg parses to 0 or a negative number; no mapping,
                            // attachment or submission rows are written in that case.
                            response = "FAILEDDETILS";
                        }
                    }
                }
                // An empty string here means Manage_ASS_Assignment returned no table or no rows,
                // which is distinct from every coded result above.
                return response;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        public async Task<List<ReviewViewAssignment>> Get_ReviewViewAssignment(long ref_trainer_ID,long ref_domain_ID,long Topic_ID,string Assignmentstatus) {
            try
            {
                List<ReviewViewAssignment> objList = new List<ReviewViewAssignment>();
                DataHelper.DBParameterCollection parameterCollection = new DataHelper.DBParameterCollection();
                DataHelper.DBParameter parameter = new DataHelper.DBParameter("@Ref_Trainer_ID", ref_trainer_ID, DbType.Int64,
                    ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Ref_Domain_ID", ref_domain_ID, DbType.Int64,
                    ParameterDirection.Input);
                parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Topic_ID", Topic_ID, DbType.Int64,
                    ParameterDirection.Input);
                    parameterCollection.Add(parameter);

                parameter = new DataHelper.DBParameter("@Assignment_Status",Assignmentstatus, DbType.String,
                    ParameterDirection.Input);
                parameterCollection.Add(parameter);

                DataHelper.MSSqlDBHelper objDbHelper = new DataHelper.MSSqlDBHelper(_configuration);
                var ds = await Task.Run(() => objDbHelper.ExecuteDataSet("[dbo].[Get_ASS_Assignment_ForTrainerReview]", parameterCollection,
                     CommandType.StoredProcedure));
                // Exactly five tables with a non-empty first table are required; any other shape
                // returns an empty list without error. Every child list is rebuilt by scanning its
                // whole table for each parent, so the work grows with the product of parent and
                // child row counts.
                if (ds != null && ds.Tables.Count==5 && ds.Tables[0].Rows.Count>0)
                {
                    // CreatedDatetime is read as non-nullable DateTime, so an assignment row with
                    // a NULL creation time throws InvalidCastException and fails the whole call.
                    // All child matches in this method compare long? values, and in C# two NULLs
                    // are equal. Rows with a NULL ID on both sides therefore join each other.
                    var objlist = ds.Tables[0].AsEnumerable()
                        .Select(row => new ReviewViewAssignment { 
                        Ref_Assignment_ID = row.Field<long?>("Ref_Assignment_ID"),
                        Ref_Assignment_Name = row.Field<string>("Ref_Assignment_Name"),
                        CreatedDatetime = row.Field<DateTime>("CreatedDatetime"),
                        ListUserList = ds.Tables[1].AsEnumerable()
                        .Where(rowusers => rowusers.Field<long?>("Ref_Assignment_ID") == row.Field<long?>("Ref_Assignment_ID"))
                        .Select(rowUser => { 
                        // Only UserID and Ref_Username come from table 1; everything else about
                        // the user's attempts comes from the table 2 records attached next.
                        UserList ObjUserList = new UserList { 
                        UserID = rowUser.Field<long?>("UserID"),
                        Ref_Username = rowUser.Field<string>("Ref_Username"),
                        };
                       // Records are filtered on both the outer assignment ID and this user's ID.
                       // Example: assignment 5 lists users 7 and 8, and table 2 has rows (5,7),
                       // (5,7) and (5,8). User 7 then gets two records and user 8 one. A user
                       // listed under two assignments gets a separate record list under each.
                       ObjUserList.ListUserGradedNonGradedList = ds.Tables[2].AsEnumerable()
                       .Where(rowAttach => rowAttach.Field<long?>("Ref_Assignment_ID") == row.Field<long?>("Ref_Assignment_ID") &&
                       rowAttach.Field<long?>("UserID") == rowUser.Field<long?>("UserID"))
                       .Select(rows => { 
                       // The "reviewAssignmentComment" column fills Comment and the "UserID"
                       // column fills Ref_UserID. Reviewer, score, rating and status come per
                       // record, so each attempt row carries its own review state.
                       return new UserGradedNonGradedList
                       {
                           Ref_UserAssignment_Mapping_ID = rows.Field<long?>("Ref_UserAssignment_Mapping_ID"),
                           Ref_UserAssignment_Status_ID = rows.Field<long?>("Ref_UserAssignment_Status_ID"),
                           Ref_UserAssignment_Log_ID = rows.Field<long?>("Ref_UserAssignment_Log_ID"),
                           Ref_Assignment_ID = rows.Field<long?>("Ref_Assignment_ID"),
                           Ref_Assignment_Name = rows.Field<string>("Ref_Assignment_Name"),
                           Ref_Assignment_Topic_ID = rows.Field<long?>("Ref_Assignment_Topic_ID"),
                           Ref_Topic_Name = rows.Field<string>("Ref_Topic_Name"),
                           Ref_UserID = rows.Field<long?>("UserID"),
                           Ref_Username = rows.Field<string>("Ref_Username"),
                           User_Email = rows.Field<string>("User_Email"),
                           Assignment_SubmissionDate = rows.Field<DateTime?>("Assignment_SubmissionDate"),
                           Ref_Trainer_ID = rows.Field<long?>("Ref_Trainer_ID"),
                           Ref_AssignmentType_ID = rows.Field<long?>("Ref_AssignmentType_ID"),
                           Ref_Level_ID = rows.Field<long?>("Ref_Level_ID"),
                           Ref_Category_ID = rows.Field<long?>("Ref_Category_ID"),
                           Ref_ScoreDisplayType_ID= rows.Field<long?>("Ref_ScoreDisplayType_ID"),
                           ManDays = rows.Field<decimal?>("ManDays"),
                           IsMandatory = rows.Field<bool?>("IsMandatory"),
                           IsCatalogue = rows.Field<bool?>("IsCatalogue"),
                           IsCertificate = rows.Field<bool?>("IsCertificate"),
                           ShortDescription = rows.Field<string>("ShortDescription"),
                           LongDescription = rows.Field<string>("LongDescription"),
                           Assign_Datetime = rows.Field<DateTime?>("Assign_Datetime"),
                           DueDate = rows.Field<DateTime?>("DueDate"),
                           ExpiryDate = rows.Field<DateTime?>("ExpiryDate"),
                           PassingPercentage = rows.Field<int?>("PassingPercentage"),
                           AssignmentScore = rows.Field<string>("AssignmentScore"),
                           TotalMarks = rows.Field<int?>("TotalMarks"),
                           InstructionMessage = rows.Field<string>("InstructionMessage"),
                           AcknowledgeMessage = rows.Field<string>("AcknowledgeMessage"),
                           CurrentAttempt = rows.Field<int?>("CurrentAttempt"),
                           TotalAttempts = rows.Field<int?>("TotalAttempts"),
                           Assign_Attempts = rows.Field<int?>("Assign_Attempts"),
                           Assignment_Status = rows.Field<string>("Assignment_Status"),
                           Assignment_ratings = rows.Field<string>("Assignment_ratings"),
                           Comment = rows.Field<string>("reviewAssignmentComment"),
                           ReviewedBy_UserID = rows.Field<long?>("ReviewedBy_UserID"),
                           ReviewedDateTime = rows.Field<DateTime?>("ReviewedDateTime"),
                           IsActive = rows.Field<bool?>("IsActive"),
                           IsDeleted = rows.Field<bool?>("IsDeleted"),
                           Assignment_CreateDatetime = rows.Field<DateTime?>("Assignment_CreateDatetime"),
                           Ref_Domain_ID = rows.Field<long?>("Ref_Domain_ID"),
                           Topic_Name = rows.Field<string>("Topic_Name"),
                           Ref_FF_ID = rows.Field<long?>("Ref_FF_ID"),
                           LstUserAssignmentAttachment = ds.Tables[3].AsEnumerable()
                           .Where(rowAttach => rowAttach.Field<long?>("Ref_UserAssignment_Mapping_ID") == rows.Field<long?>("Ref_UserAssignment_Mapping_ID")
                           && rowAttach.Field<long?>("Ref_UserAssignment_Log_ID") == rows.Field<long?>("Ref_UserAssignment_Log_ID"))
                           .Select(selectedRows => { 
                           // Submitted files must match both the record's mapping ID and its log
                           // ID. Files from another attempt under the same mapping are therefore
                           // left out of this record.
                           return new UserAssignmentAttachment 
                             {
                               Ref_UserAssignment_Attach_ID = selectedRows.Field<long?>("Ref_UserAssignment_Attach_ID"),
                               Ref_UserAssignment_Mapping_ID = selectedRows.Field<long?>("Ref_UserAssignment_Mapping_ID"),
                               Ref_UserAssignment_Log_ID = selectedRows.Field<long?>("Ref_UserAssignment_Log_ID"),
                               Ref_AttachFormat_ID = selectedRows.Field<long?>("Ref_AttachFormat_ID"),
                               Attachment_Name = selectedRows.Field<string>("Attachment_Name"),
                               Attachment_Size = selectedRows.Field<decimal?>("Attachment_Size"),
                               File_URL = selectedRows.Field<string>("File_URL"),
                               IsActive = selectedRows.Field<bool?>("IsActive"),
                               IsDeleted = selectedRows.Field<bool?>("IsDeleted"),
                           };
                           }).ToList(),
                           LstAssignmentAttachment = ds.Tables[4].AsEnumerable()
                           .Where(rowAttach => rowAttach.Field<long?>("Ref_Assignment_ID") == rows.Field<long?>("Ref_Assignment_ID"))
                           .Select(selectedRows => {
                           // Assignment attachments match on assignment ID alone, so every record
                           // of the same assignment gets its own copy of the same list. A user
                           // with three records carries three copies. AllowDownload is read
                           // non-nullable, so a NULL there throws InvalidCastException.
                           return new AssignmentAttachment
                               {
                                   Ref_AssignmentAttach_ID = selectedRows.Field<long?>("Ref_AssignmentAttach_ID"),
                                   Ref_Assignment_ID = selectedRows.Field<long?>("Ref_Assignment_ID"),
                                   Ref_AttachmentFormat_ID = selectedRows.Field<long?>("Ref_AttachmentFormat_ID"),
                                   Attachment_Name = selectedRows.Field<string>("Attachment_Name"),
                                   Attachment_File_URL = selectedRows.Field<string>("Attachment_File_URL"),
                                   AllowDownload = Convert.ToBoolean(
                                   selectedRows.Field<bool>("AllowDownload")),
                                   IsActive = selectedRows.Field<bool?>("IsActive"),
                                   IsDeleted = selectedRows.Field<bool?>("IsDeleted"),
                               };
                           }).ToList(),
                       };
                       }).ToList();
                          // The user is returned only after its record list is fully materialised,
                          // so no part of the result reads the DataSet after the method returns.
                          return ObjUserList;
                        }).ToList(),
                    }).ToList();
                    objList.AddRange(objlist);
                }
                // Never null: either the initial empty list or that list filled with the mapped
                // assignments.
                return objList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// The body is empty, so disposing this object releases nothing. The injected configuration
        /// and cache are left untouched, and every MSSqlDBHelper was created and dropped within its
        /// own method call.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
