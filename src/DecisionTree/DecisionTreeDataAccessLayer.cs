/*
 * Reads and records a user's decision-tree activity (filters, tree lists, timelines, node status,
 * comments and bookmarks) by calling stored procedures in the API schema of a SQL Server database.
 * Every method builds a DBParameterCollection of typed input parameters, creates its own
 * MSSqlDBHelper from the stored configuration and runs the procedure inside Task.Run. Read methods
 * turn each row of the returned DataTable into an entity object by column name and return a list.
 * Write methods return the procedure's scalar result as a string. The only shared state is the
 * configuration, and the timeline and node methods rely on the caller to pass timeline IDs between
 * calls.
 */
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.DecisionTree;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Galravia.API.DataAccessLayer.DecisionTree
{
    /// <summary>
    /// Holds no connection or other resource of its own, because each call creates and uses its own
    /// helper, so one instance can serve many calls one after another.
    /// </summary>
    public class DecisionTreeDataAccessLayer : IDisposable
    {
        #region Variables

        /// <summary>
        /// Set once by the constructor and handed to every MSSqlDBHelper the methods create; it is
        /// the only state the methods share.
        /// </summary>
        IConfiguration configuration;

        #endregion
        public DecisionTreeDataAccessLayer(IConfiguration iconfiguration)
        {
            // The reference is stored without a null check, so a bad value only shows up when a
            // method first builds a helper from it.
            configuration = iconfiguration;
        }

        #region Decision Tree
        /// <summary>
        /// Returns the filter entries a user can choose from for one filter code; the result is
        /// never null, and an empty list means the procedure returned no rows.
        /// </summary>
        public async Task<List<ClsDecisionTreeFilters>> GetUserDecisionTreeFilters(long domainId, long userId, string filterCode)
        {
            try
            {
                DBParameterCollection objParameterCol = new DBParameterCollection();
                DBParameter objparam = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@Ref_User_ID", userId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                // The filter code goes as a string, so a null filterCode is passed on as given and
                // the procedure decides what it means.
                objparam = new DBParameter("@FilterCode", filterCode, DbType.String, ParameterDirection.Input);
                objParameterCol.Add(objparam);                

                // A new helper per call keeps calls independent of each other; nothing is cached
                // between them.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                List<ClsDecisionTreeFilters> ObjResponse = new List<ClsDecisionTreeFilters>();
                // Task.Run moves the synchronous ExecuteDataTable onto a thread-pool thread so the
                // awaiting caller is not blocked, though that pool thread is held for the whole
                // query.
                DataTable objResponse = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserDecisionTreeFilters]", objParameterCol, CommandType.StoredProcedure));
                // Both a null table and a table with zero rows fall through to the empty list
                // created above, so callers need only check Count.
                if (objResponse != null && objResponse.Rows.Count > 0)
                {
                    // Column names must match the procedure's output exactly; this procedure names
                    // its IDs Ref_Category_ID and Ref_Training_ID, unlike GetUserDecisionTree.
                    // Field<long> on a DBNull value throws InvalidCastException, while
                    // Field<string> returns null.
                    var result = objResponse.AsEnumerable().Select(row => new ClsDecisionTreeFilters
                    {
                        ObjectCodeOrID = row.Field<string>("ObjectCodeOrID"),                        
                        ObjectName = row.Field<string>("ObjectName"),
                        CategoryID = row.Field<long>("Ref_Category_ID"),
                        TrainingID = row.Field<long>("Ref_Training_ID"),
                    }).ToList();
                    ObjResponse.AddRange(result);
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                // Any failure in building parameters, running the query or mapping rows reaches
                // the caller; nothing is logged, retried or turned into an empty result.
                throw ex;
            }
        }

        /// <summary>
        /// Returns every decision tree listed for the user, with topic, training and category IDs
        /// and search keywords besides the code, name and script path.
        /// </summary>
        public async Task<List<ClsDecisionTree>> GetUserDecisionTree(long domainId, long userId)
        {
            try
            {
                DBParameterCollection objParameterCol = new DBParameterCollection();
                DBParameter objparam = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@Ref_User_ID", userId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                List<ClsDecisionTree> ObjResponse = new List<ClsDecisionTree>();
                DataTable objResponse = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserDecisionTree]", objParameterCol, CommandType.StoredProcedure));
                if (objResponse != null && objResponse.Rows.Count > 0)
                {
                    // FormVersionCode must come back as a uniqueidentifier, since Field<Guid>
                    // throws InvalidCastException on any other type or on DBNull; it is stored as
                    // DecisionTreeCode.
                    var result = objResponse.AsEnumerable().Select(row => new ClsDecisionTree
                    {
                        TopicID = row.Field<long>("TopicID"),
                        TrainingID = row.Field<long>("TrainingID"),
                        CategoryID = row.Field<long>("CategoryID"),
                        DecisionTreeCode = row.Field<Guid>("FormVersionCode"),
                        DecisionTreeName = row.Field<string>("FormName"),
                        JSFilePath = row.Field<string>("JSFilePath"),
                        SearchKeywords = row.Field<string>("SearchKeywords"),
                    }).ToList();
                    ObjResponse.AddRange(result);
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the user's recently accessed trees in the row order the procedure gives, which
        /// this code keeps unchanged.
        /// </summary>
        public async Task<List<ClsDecisionTree>> GetUserRecentlyAccessedDecisionTree(long domainId, long userId)
        {
            try
            {
                DBParameterCollection objParameterCol = new DBParameterCollection();
                DBParameter objparam = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@Ref_User_ID", userId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                List<ClsDecisionTree> ObjResponse = new List<ClsDecisionTree>();
                DataTable objResponse = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserRecentlyAccessedDecisionTree]", objParameterCol, CommandType.StoredProcedure));
                if (objResponse != null && objResponse.Rows.Count > 0)
                {
                    // Only code, name and script path are mapped, so TopicID, TrainingID and
                    // CategoryID stay 0 and SearchKeywords stays null on these objects.
                    var result = objResponse.AsEnumerable().Select(row => new ClsDecisionTree
                    {
                        DecisionTreeCode = row.Field<Guid>("FormVersionCode"),
                        DecisionTreeName = row.Field<string>("FormName"),
                        JSFilePath = row.Field<string>("JSFilePath"),
                    }).ToList();
                    ObjResponse.AddRange(result);
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Has the same shape as the recently accessed query, with its own procedure; only the
        /// three fields below are filled.
        /// </summary>
        public async Task<List<ClsDecisionTree>> GetUserMostSearchedDecisionTree(long domainId, long userId)
        {
            try
            {
                DBParameterCollection objParameterCol = new DBParameterCollection();
                DBParameter objparam = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@Ref_User_ID", userId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                List<ClsDecisionTree> ObjResponse = new List<ClsDecisionTree>();
                DataTable objResponse = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserMostSearchedDecisionTree]", objParameterCol, CommandType.StoredProcedure));
                if (objResponse != null && objResponse.Rows.Count > 0)
                {
                    // The same three-column mapping as the recently accessed list, so a change to
                    // one usually needs the same change here.
                    var result = objResponse.AsEnumerable().Select(row => new ClsDecisionTree
                    {
                        DecisionTreeCode = row.Field<Guid>("FormVersionCode"),
                        DecisionTreeName = row.Field<string>("FormName"),
                        JSFilePath = row.Field<string>("JSFilePath"),
                    }).ToList();
                    ObjResponse.AddRange(result);
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Records one visit to a decision tree for a user and returns whatever single value the
        /// procedure selects, converted to text.
        /// </summary>
        public async Task<string> AddUserDecisionTreeTimeline(ClsDecisionTreeTimeline ObjDecisionTree)
        {
            try
            {
                DBParameterCollection objParameterCol = new DBParameterCollection();
                DBParameter objparam = new DBParameter("@Ref_Domain_ID", ObjDecisionTree.domainId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@Ref_User_ID", ObjDecisionTree.userId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                // The parameter name is bound to the procedure by its exact spelling, so it must
                // match the procedure's declared name and the entity's field as they stand.
                objparam = new DBParameter("@DcisionTreeCode", ObjDecisionTree.dcisionTreeCode, DbType.Guid, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@TicketNo", ObjDecisionTree.ticketNo, DbType.String, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                // Time spent is sent as a 64-bit integer; its unit is set by the caller and the
                // procedure, not by this code.
                objparam = new DBParameter("@TimeSpent", ObjDecisionTree.timeSpent, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                // Convert.ToString turns a null or DBNull scalar into an empty string rather than
                // null, so callers get a string even when the procedure selects nothing.
                return await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[AddUserDecisionTreeTimeline]", objParameterCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Updates the time spent on an existing timeline entry, found by domain and timeline ID
        /// only; the user ID on the object is not sent.
        /// </summary>
        public async Task<string> SetUserDecisionTreeTimeSpent(ClsDecisionTreeTimeline ObjDecisionTree)
        {
            try
            {
                DBParameterCollection objParameterCol = new DBParameterCollection();
                DBParameter objparam = new DBParameter("@Ref_Domain_ID", ObjDecisionTree.domainId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                // The timeline ID must be set by the caller on the object; a default 0 is sent as
                // is.
                objparam = new DBParameter("@Ref_Timeline_ID", ObjDecisionTree.timelineId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@TimeSpent", ObjDecisionTree.timeSpent, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                return await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[SetUserDecisionTreeTimeSpent]", objParameterCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves one node's state within a timeline; the whole status object is sent on every call,
        /// and which fields take effect is left to the procedure, which also receives the action
        /// text.
        /// </summary>
        public async Task<string> SetUserDecisionTreeNodeStatus(ClsDecisionTreeNodeStatus ObjNodeStatus)
        {
            try
            {
                DBParameterCollection objParameterCol = new DBParameterCollection();
                DBParameter objparam = new DBParameter("@Ref_Domain_ID", ObjNodeStatus.domainId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@Ref_User_ID", ObjNodeStatus.userId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@TimelineID", ObjNodeStatus.timelineId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                // Here the node code is sent as a Guid, while GetUserDecisionTreeNodeStatus sends
                // it as a string, so the two procedures receive the same value in different types.
                objparam = new DBParameter("@TreeNodeCode", ObjNodeStatus.treeNodeCode, DbType.Guid, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                // The three flags go as Boolean parameters, so an unset field on the object is
                // sent as false, not left out.
                objparam = new DBParameter("@IsExpand", ObjNodeStatus.isExpand, DbType.Boolean, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@IsLiked", ObjNodeStatus.isLiked, DbType.Boolean, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@IsBookmarked", ObjNodeStatus.isBookmarked, DbType.Boolean, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@NodeStatus", ObjNodeStatus.nodeStatus, DbType.String, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@Comments", ObjNodeStatus.comments, DbType.String, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@Action", ObjNodeStatus.action, DbType.String, ParameterDirection.Input);
                objParameterCol.Add(objparam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                // As in the other write methods, the scalar result is passed back as text and an
                // empty result becomes an empty string.
                return await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[API].[SetUserDecisionTreeNodeStatus]", objParameterCol, CommandType.StoredProcedure)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the saved state of nodes for one user and timeline, narrowed by a node code given
        /// as text.
        /// </summary>
        public async Task<List<ClsDecisionTreeNodeStatus>> GetUserDecisionTreeNodeStatus(long domainId, long userId, long timelineId, string treeNodeCode)
        {
            try
            {
                DBParameterCollection objParameterCol = new DBParameterCollection();
                DBParameter objparam = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@Ref_User_ID", userId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@TimelineID", timelineId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                // The node code goes as DbType.String; a Guid from a caller must be turned to text
                // first, for example with ToString, and the procedure decides how a null code is
                // treated.
                objparam = new DBParameter("@TreeNodeCode", treeNodeCode, DbType.String, ParameterDirection.Input);
                objParameterCol.Add(objparam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                List<ClsDecisionTreeNodeStatus> ObjResponse = new List<ClsDecisionTreeNodeStatus>();
                DataTable objResponse = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserDecisionTreeNodeStatus]", objParameterCol, CommandType.StoredProcedure));
                if (objResponse != null && objResponse.Rows.Count > 0)
                {
                    // Comments and action are not read back here, so those fields stay null; each
                    // flag column must be non-null, since Field<bool> throws on DBNull.
                    var result = objResponse.AsEnumerable().Select(row => new ClsDecisionTreeNodeStatus
                    {
                        treeNodeCode = row.Field<Guid>("TreeNodeCode"),
                        isExpand = row.Field<bool>("IsExpand"),
                        isLiked = row.Field<bool>("IsLiked"),
                        isBookmarked = row.Field<bool>("IsBookmarked"),
                        nodeStatus = row.Field<string>("NodeStatus"),                        
                    }).ToList();
                    ObjResponse.AddRange(result);
                }

                // The list holds one entry per returned row, with duplicates kept if the procedure
                // returns the same node twice.
                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the comments saved for one timeline node, found by its timeline node ID rather
        /// than by node code.
        /// </summary>
        public async Task<List<ClsDecisionTreeNodeComments>> GetUserDecisionTreeNodeComment(long domainId, long userId, long timelineNodeId)
        {
            try
            {
                DBParameterCollection objParameterCol = new DBParameterCollection();
                DBParameter objparam = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@Ref_User_ID", userId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@TimelineNodeID", timelineNodeId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                List<ClsDecisionTreeNodeComments> ObjResponse = new List<ClsDecisionTreeNodeComments>();
                DataTable objResponse = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserDecisionTreeNodeComment]", objParameterCol, CommandType.StoredProcedure));
                if (objResponse != null && objResponse.Rows.Count > 0)
                {
                    // Date and time are read as strings, so the procedure must return them already
                    // formatted as text; a datetime column here would make Field<string> throw
                    // InvalidCastException.
                    var result = objResponse.AsEnumerable().Select(row => new ClsDecisionTreeNodeComments
                    {
                        Comment = row.Field<string>("Comment"),
                        CommentDate = row.Field<string>("CommentDate"),
                        CommentTime = row.Field<string>("CommentTime"),
                    }).ToList();
                    ObjResponse.AddRange(result);
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns every node the user has bookmarked, each with its tree code, so a caller can
        /// open the right tree at the right node.
        /// </summary>
        public async Task<List<ClsDecisionTreeBookmarks>> GetUserDecisionTreeBookmarks(long domainId, long userId)
        {
            try
            {
                DBParameterCollection objParameterCol = new DBParameterCollection();
                DBParameter objparam = new DBParameter("@Ref_Domain_ID", domainId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);
                objparam = new DBParameter("@Ref_User_ID", userId, DbType.Int64, ParameterDirection.Input);
                objParameterCol.Add(objparam);

                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(configuration);
                List<ClsDecisionTreeBookmarks> ObjResponse = new List<ClsDecisionTreeBookmarks>();
                DataTable objResponse = await Task.Run(() => objDBHelper.ExecuteDataTable("[API].[GetUserDecisionTreeBookmarks]", objParameterCol, CommandType.StoredProcedure));
                if (objResponse != null && objResponse.Rows.Count > 0)
                {
                    // Name is filled from the FormCreatorFieldName column; both code columns must
                    // be non-null uniqueidentifiers or the mapping throws.
                    var result = objResponse.AsEnumerable().Select(row => new ClsDecisionTreeBookmarks
                    {
                        DecisionTreeCode = row.Field<Guid>("DecisionTreeCode"),
                        TreeNodeCode = row.Field<Guid>("TreeNodeCode"),
                        Name = row.Field<string>("FormCreatorFieldName"),
                        Description = row.Field<string>("Description"),
                    }).ToList();
                    ObjResponse.AddRange(result);
                }

                return ObjResponse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Empty because the class owns nothing to release; it lets callers wrap instances in using
        /// blocks without any effect on the database calls.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
