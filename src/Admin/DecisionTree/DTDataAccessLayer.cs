/*
 * Reads and writes decision trees through one SQL Server stored procedure,
 * [dbo].[ManageDecisionTree], and picks the action by the @dbOperation code sent with each call.
 * Reading sends "S". Saving turns a JSON array of trees into objects, inserts each tree with "IT"
 * to get its database id, then walks every node depth-first and inserts it with "ITN", passing the
 * tree key, that id and the parent node id so the hierarchy can be rebuilt. Bulk actions send "A"
 * or "D" depending on the action key, and identifier checks send "Validate". All calls go through
 * the one helper built in the constructor.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity.Admin.DecisionTree;

namespace Galravia.API.DataAccessLayer.Admin.DecisionTree
{
    using DataHelper = Galravia.API.DataHelper.DataHelper;

    public class DTDataAccessLayer : BaseDataAccessLayer, IDisposable
    {
        /// <summary>
        /// Kept so the database helper can be built from the same configuration that supplies its
        /// connection settings.
        /// </summary>
        private readonly IConfiguration _configuration;
        private readonly BaseDataAccessLayer _baseDataAccessLayer;
        /// <summary>
        /// Shared by every method in the class, so replacing this public field after construction
        /// redirects all later calls on this instance.
        /// </summary>
        public DataHelper.MSSqlDBHelper objDBHelper;

        public DTDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
            // Created once per instance, so every query and insert made through this object uses
            // the same helper.
            objDBHelper = new DataHelper.MSSqlDBHelper(_configuration);
            _baseDataAccessLayer = new BaseDataAccessLayer();

        }
        /// <summary>
        /// Returns the rows the procedure yields for operation "S", narrowed by tree key, domain
        /// and user; the columns of the table are whatever the procedure selects.
        /// </summary>
        public async Task<DataTable> GetDecisionTreeNode(ClsDecisionTreeNodeRequest objRequestInfo,string UserCode)
        {
            try
            {
                DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DBParameterCollection();
                objDBParameterCollection.Add(new DataHelper.DBParameter
                {
                    Name = "@TreeId",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.TreeId
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = "S"
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = UserCode
                });
                // Task.Run moves the blocking helper call onto a thread-pool thread, so the
                // caller's thread is freed but a pool thread stays busy until the query ends.
                System.Data.DataTable objDT = await Task.Run(() => objDBHelper.ExecuteDataTable("[dbo].[ManageDecisionTree]", objDBParameterCollection, CommandType.StoredProcedure));
                return objDT;
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, so callers see the helper's
                // exception unchanged.
                throw;
            }
        }
      /// <summary>
      /// Saves every tree in the request and all of its nodes, and returns a fixed message once all
      /// inserts have finished.
      /// </summary>
      public async Task<string> SaveDecisionTreeNode(ClsAdminInputDecisionTrees objRequestInfo, string UserCode)
{
    try
    {
        // Nodes holds a JSON array of trees, for example [{"id":"t1","nodes":[...]}], whose fields
        // map onto ClsAdminDecisionTrees; a JSON null gives a null list, which the foreach below
        // then fails on.
        var nodes = JsonConvert.DeserializeObject<List<ClsAdminDecisionTrees>>(objRequestInfo.Nodes);

        // Trees are saved one after another with no transaction opened in this code, so an
        // exception part-way leaves the trees and nodes already written in place.
        foreach (var tree in nodes)
        {
            string treeId = tree.id;
            // The tree must be inserted before its nodes because the id it returns is passed to
            // every node insert as @Ref_DT_Tree_Id.
            long Ref_DT_Tree_Id = await InsertTree(treeId, objRequestInfo.Ref_Domain_ID, UserCode, tree);

            foreach (var node in tree.nodes)
            {
                // Top-level nodes get a null parent id, which InsertNodeRecursive sends as DBNull
                // to mark them as roots; a tree whose nodes list is null makes this loop throw.
                await InsertNodeRecursive(node, treeId, Ref_DT_Tree_Id, null, objRequestInfo.Ref_Domain_ID, UserCode);
            }
        }

        // The message is the same however many trees or nodes were written, including none when
        // the array is empty.
        return "Data inserted successfully.";
    }
    catch (Exception)
    {
        throw;
    }
}

        /// <summary>
        /// Inserts one tree header with operation "IT" and returns the value the procedure selects,
        /// read as the tree's database id.
        /// </summary>
        public async Task<long> InsertTree(string id, long Ref_Domain_ID, string UserCode, ClsAdminDecisionTrees objRequestInfo)
        {
            // Stays 0 only if no value is assigned; any exception is rethrown, so 0 is never
            // returned from a failed call.
            long Ref_Tree_Id = 0;
            try
            {
                DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DBParameterCollection();
                objDBParameterCollection.Add(new DataHelper.DBParameter
                {
                    Name = "@TreeId",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = id
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Name",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.name
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Identifier",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.identifier
                });
                // Missing topic, category and training ids are sent as 0, not DBNull, so the
                // procedure sees 0 for "not set"; a Ref_Topic_ID of null becomes 0, while 12 stays
                // 12.
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Ref_Topic_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Topic_ID.GetValueOrDefault()
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Ref_Category_Id",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Category_Id.GetValueOrDefault()
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Ref_Training_Id",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Training_Id.GetValueOrDefault()
                });
                // A null keyword list is sent as an empty string rather than DBNull.
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@searchKeywords",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.searchKeywords == null ? "" : objRequestInfo.searchKeywords
                }); 
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = Ref_Domain_ID
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = UserCode
                }); 
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = "IT"
                });


                // ExecuteScalar gives the first column of the first row; Convert.ToInt64 turns a
                // numeric value such as 42 into 42L, returns 0 for a null result and throws
                // InvalidCastException for a DBNull cell.
                Ref_Tree_Id = await Task.Run(() => Convert.ToInt64(objDBHelper.ExecuteScalar("[dbo].[ManageDecisionTree]", objDBParameterCollection, CommandType.StoredProcedure)));

            }
            catch
            {
                throw;
            }
            return Ref_Tree_Id;
        }
        public async Task<long> InsertNodeRecursive(ClsAdminDecisionTreeNodes node,string treeId,long Ref_DT_Tree_Id, string parentId, long Ref_Domain_ID, string UserCode)
        {
            // The int result is widened to long on return.
            int result = 0;
            try
            {
                // Kept so it can be passed down as the parentId of every child of this node.
                var nodeId = node.id;
                DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DBParameterCollection();
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@NodeId",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = nodeId
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@TreeId",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = treeId
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Ref_DT_Tree_Id",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = Ref_DT_Tree_Id
                });
                // Both null and an empty string become DBNull, so either one marks the node as a
                // root.
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@ParentNodeId",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = string.IsNullOrEmpty(parentId) ? (object)DBNull.Value : parentId
                });
                // Title, Info and Attachment go out as DBNull when missing, while the Attach*
                // fields below go out as empty strings; the procedure receives the two cases
                // differently.
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Title",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.title ?? (object)DBNull.Value
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Info",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.info ?? (object)DBNull.Value
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Attachment",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.attachment ?? (object)DBNull.Value
                });
                // Passed through as it is, with no default applied.
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Expanded",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.expanded
                });
                // Each nullable flag is sent as its value or false when missing, so an absent flag
                // and an explicit false reach the procedure the same way.
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@IsEnableControlFooter",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.IsEnableControlFooter.GetValueOrDefault()
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@IsBody",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.IsBody.GetValueOrDefault()
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@IsAction",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.IsAction.GetValueOrDefault()
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@IsBookmark",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.IsBookmark.GetValueOrDefault()
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@IsLikeComment",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.IsLikeComment.GetValueOrDefault()
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@IsCopyButton",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.IsCopyButton.GetValueOrDefault()
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@IsResolveButton",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.IsResolveButton.GetValueOrDefault()
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@IsEscalateButton",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.IsEscalateButton.GetValueOrDefault()
                });
                // Null attachment references are sent as empty strings, for example AttachFAQ null
                // becomes "".
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@AttachInfo",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.AttachInfo == null ? "" : node.AttachInfo  
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@AttachLibDoc",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.AttachLibDoc == null ? "" : node.AttachLibDoc 
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@AttachFAQ",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.AttachFAQ == null ? "" : node.AttachFAQ
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@AttachDT",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = node.AttachDT == null ? "" : node.AttachDT
                });
                // Domain and user are the same for every node of a save, passed down unchanged
                // through the recursion.
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = Ref_Domain_ID
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = UserCode
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = "ITN"
                });

                 // The node is written before its children are visited; if this call throws, none
                 // of its children are inserted.
                 result = await Task.Run(() => objDBHelper.ExecuteNonQuery("[dbo].[ManageDecisionTree]", objDBParameterCollection, CommandType.StoredProcedure));

                // A null children list marks a leaf. Recursion depth equals tree depth, so a chain
                // of 5 nested nodes makes 5 nested calls.
                if (node.children != null)
                {
                    foreach (var child in node.children)
                    {
                        // Siblings are inserted one at a time in list order, each awaited before
                        // the next, and each receives this node's id as its parent.
                        await InsertNodeRecursive(child, treeId, Ref_DT_Tree_Id, nodeId, Ref_Domain_ID, UserCode);
                    }
                }
            }
            catch
            {
                throw;
            }
            return result;
        }
        /// <summary>
        /// Applies a bulk action to the codes in selectedCodes and returns the helper's result;
        /// unlike the other methods it runs synchronously on the caller's thread.
        /// </summary>
        public int ManageDecisionTree(ClsManageDecisionTree objRequestInfo)
        {
            int result = 0;
            try
            {
                DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DBParameterCollection();
                // selectedCodes is passed as one string; how it is split into individual codes is
                // decided by the procedure.
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@selectedCodes",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.selectedCodes
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@actionKey",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.actionKey
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.Ref_Domain_ID
                });
                // The comparison is exact and case-sensitive: only "DELETE" selects operation "D",
                // while "delete", "ARCHIVE" or null all select "A".
                if (objRequestInfo.actionKey != "DELETE")
                {
                    objDBParameterCollection.Add(new DataHelper.DBParameter()
                    {
                        Name = "@dbOperation",
                        ParamDirection = ParameterDirection.Input,
                        Type = System.Data.DbType.String,
                        Value = "A"
                    });
                }
                else
                {
                   
                    // The delete path differs from the other actions only in this operation code;
                    // the action key is still sent as @actionKey.
                    objDBParameterCollection.Add(new DataHelper.DBParameter()
                    {
                        Name = "@dbOperation",
                        ParamDirection = ParameterDirection.Input,
                        Type = System.Data.DbType.String,
                        Value = "D"
                    }); 
                }

                // Every parameter is added before this call, so the procedure always receives
                // exactly one @dbOperation.
                result = objDBHelper.ExecuteNonQuery("[dbo].[ManageDecisionTree]", objDBParameterCollection, CommandType.StoredProcedure);

            }
            catch
            {
                throw;
            }
            return result;
        }
        /// <summary>
        /// Asks the procedure, with operation "Validate", about an identifier within a domain for a
        /// user, and returns its scalar reply as text, such as "0" or "1" if it selects a count.
        /// </summary>
        public async Task<string> ValidateIdentifier(string identifier, long Ref_Domain_ID,string UserCode)
        {

            // Starts empty and is only replaced by the procedure's reply, since any exception is
            // rethrown.
            string identifierCount = "";
            try
            {
                DataHelper.DBParameterCollection objDBParameterCollection = new DataHelper.DBParameterCollection();
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Identifier",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = identifier
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = Ref_Domain_ID
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@UserCode",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = UserCode
                });
                objDBParameterCollection.Add(new DataHelper.DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = "Validate"
                });

                // Convert.ToString returns an empty string for both a null result and a DBNull
                // cell, so a caller sees "" when the procedure selects no value.
                identifierCount = await Task.Run(() => Convert.ToString(objDBHelper.ExecuteScalar("[dbo].[ManageDecisionTree]", objDBParameterCollection, CommandType.StoredProcedure)));

            }
            catch
            {
                throw;
            }
            return identifierCount;
        }
        /// <summary>
        /// Dispose does no work, so wrapping this class in a using block only limits its scope and
        /// releases nothing.
        /// </summary>
        public void Dispose() { }
    }
}
