/*
 * Sends cost-administration requests to SQL Server stored procedures and maps the result rows back
 * into entity objects: price types, products or services, SKUs, calculation parameters and their
 * values, and LI-to-SKU mappings. Each public method builds a DBParameterCollection, runs one
 * procedure through MSSqlDBHelper inside Task.Run, and then either returns the helper's integer
 * result or projects the returned DataTable or DataSet rows into lists. Some methods use the
 * helper created in the constructor, and others build a new one from the same configuration.
 * Product hierarchies are built in memory: ProductOrServiceHierarchy passes the flat rows to
 * CreateTree, which stores the distinct parent codes in treeStructure before CreateTreeFromList
 * recurses over them.
 */
using Microsoft.Extensions.Configuration;
using System.Data;
using Galravia.API.DataHelper.DataHelper;
using Galravia.API.Entity;
using Galravia.API.Entity.Admin.Attribute;
using Galravia.API.Entity.Admin.Cost;
using entity = Galravia.API.Entity.Admin.Cost;

namespace Galravia.API.DataAccessLayer.Admin.Cost
{
    /// <summary>
    /// Opens no connection of its own. Its only state is the configuration, one shared helper, and
    /// the parent-code array that CreateTree fills and CreateTreeFromList reads.
    /// </summary>
    public class CostDataAccessLayer : IDisposable
    {
        /// <summary>
        /// Kept so that methods which build their own MSSqlDBHelper create it from the same
        /// settings as the shared one.
        /// </summary>
        private readonly IConfiguration _configuration;

        /// <summary>
        /// Created MS SQL DB Helper Object
        /// </summary>
        public MSSqlDBHelper objDBHelper;
        /// <summary>
        /// Holds the sorted, distinct parent product codes of the last table passed to CreateTree.
        /// CreateTreeFromList uses its length as the depth limit. It is null until CreateTree has
        /// run once on this instance, and each later call replaces it.
        /// </summary>
        private Guid[] treeStructure;
        /// <summary>
        /// Builds the shared helper once. The price type, product, SKU and calculation-parameter
        /// methods all run through it, while the mapping methods and ValidateProductCost build
        /// their own.
        /// </summary>
        public CostDataAccessLayer(IConfiguration configuration)
        {
            _configuration = configuration;
            objDBHelper = new MSSqlDBHelper(_configuration);
        }

        /// <summary>
        /// Sends one price type, plus the request's domain, test flag and user, to the
        /// AddModifyPriceType procedure. It returns the integer that the helper's ExecuteNonQuery
        /// reports. Whether a row is inserted or updated is left to the procedure; nothing here
        /// chooses between them.
        /// </summary>
        public async Task<int> AddModifyPriceType(PriceTypeRequest priceTypeRequest)
        {
            int result = 0;

            try
            {
                DBParameterCollection activeParams = new DBParameterCollection();

                // Identifier, Name, Description and Extras are passed exactly as given, and this
                // method does not default any of them.
                activeParams.Add(new DBParameter()
                {
                    Name = "@PriceTypeCode",
                    Value = priceTypeRequest.priceType.PriceTypeCode,
                    Type = System.Data.DbType.Guid,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter()
                {
                    Name = "@Identifier",
                    Value = priceTypeRequest.priceType.Identifier,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter()
                {
                    Name = "@Name",
                    Value = priceTypeRequest.priceType.Name,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });
                activeParams.Add(new DBParameter()
                {
                    Name = "@Description",
                    Value = priceTypeRequest.priceType.Description,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });
                activeParams.Add(new DBParameter()
                {
                    Name = "@Extras",
                    Value = priceTypeRequest.priceType.Extras,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });
                // Domain, test flag and user are read from the request itself, while the earlier
                // values come from its nested priceType. Both levels must be filled before the
                // call, because a null priceType makes the reads above throw
                // NullReferenceException.
                activeParams.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    Value = priceTypeRequest.Ref_Domain_ID,
                    Type = System.Data.DbType.Int64,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter()
                {
                    Name = "@Is_Test",
                    Value = priceTypeRequest.IsTest,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });
                activeParams.Add(new DBParameter()
                {
                    Name = "@Is_Active",
                    Value = priceTypeRequest.priceType.Is_Active,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });
                activeParams.Add(new DBParameter()
                {
                    Name = "@UserCode",
                    Value = priceTypeRequest.UserCode,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });
                // Task.Run moves the blocking helper call onto a thread-pool thread, so the
                // awaiting caller is not held while the procedure runs.
                result = await Task.Run(() =>
                    objDBHelper.ExecuteNonQuery("[Cost].[AddModifyPriceType]", activeParams, System.Data.CommandType.StoredProcedure));

            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the database error unchanged. Every method in this class uses the same
                // pattern.
                throw;
            }
            return result;
        }

        /// <summary>
        /// Returns null when the procedure yields no rows, not a response with an empty list, so
        /// callers must test for null before reading priceTypes. A null PriceTypeCode is sent as a
        /// null parameter value, and the procedure decides which rows that selects.
        /// </summary>
        public async Task<PriceTypeResponse?> PriceTypeList(long Ref_Domain_ID, bool Is_Test, bool Is_Active, Guid? PriceTypeCode)
        {
            PriceTypeResponse? response = null;
            DataTable? dtPriceTypes = null;
            try
            {
                DBParameterCollection activeParams = new();
                activeParams.Add(new DBParameter
                {
                    Name = "@Ref_Domain_ID",
                    Value = Ref_Domain_ID,
                    Type = System.Data.DbType.Int64,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@Is_Test",
                    Value = Is_Test,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@PriceTypeCode",
                    Value = PriceTypeCode,
                    Type = System.Data.DbType.Guid,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@Is_Active",
                    Value = Is_Active,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                // This empty table is replaced at once by the helper's result; the null check
                // below is what guards the mapping.
                dtPriceTypes = new DataTable();
                dtPriceTypes = await Task.Run(() => objDBHelper.ExecuteDataTable("[Cost].[PriceTypeList]", activeParams, System.Data.CommandType.StoredProcedure));

                if (dtPriceTypes != null && dtPriceTypes.Rows.Count > 0)
                {
                    response = new PriceTypeResponse();
                    // Field<string> yields null for a database null. Field<Guid> and Field<bool>
                    // throw InvalidCastException on a null in PriceTypeCode or Is_Active, so the
                    // procedure must return those two columns filled.
                    response.priceTypes = dtPriceTypes?.AsEnumerable().Select(row => new entity.PriceType()
                    {
                        PriceTypeCode = row.Field<Guid>("PriceTypeCode"),
                        Identifier = row.Field<string>("Identifier"),
                        Name = row.Field<string>("Name"),
                        Description = row.Field<string>("Description"),
                        Is_Active = row.Field<bool>("Is_Active"),
                    }).ToList();

                }
            }
            catch
            {
                throw;
            }
            return response;
        }
        /// <summary>
        /// Applies the action named in priceTypeData.Action to the price type given by
        /// PriceTypeCode. It returns one result object per row the procedure sends back, or null
        /// when none come back.
        /// </summary>
        public async Task<List<PriceTypeData>?> ManagePriceType(PriceTypeData priceTypeData)
        {
            List<PriceTypeData>? responseData = null;
            DataTable? returnData = null;

            try
            {
                DBParameterCollection objCollections = new();
                objCollections.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    Value = priceTypeData.Ref_Domain_ID,
                    Type = System.Data.DbType.Int64,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@Is_Test",
                    Value = priceTypeData.Is_Test,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@Action",
                    Value = priceTypeData.Action,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });
                // PriceTypeCode travels as a string here, whereas PriceTypeList and
                // AddModifyPriceType send it as a Guid.
                objCollections.Add(new DBParameter()
                {
                    Name = "@PriceTypeCode",
                    Value = priceTypeData.PriceTypeCode,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@UserCode",
                    Value = priceTypeData.UserCode,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                // ExecuteDataTable is used instead of ExecuteNonQuery because the outcome is read
                // from the returned rows, not from a count.
                returnData = await Task.Run(() => objDBHelper.ExecuteDataTable("[Cost].[ManagePriceType]", objCollections, System.Data.CommandType.StoredProcedure));

                if (returnData != null && returnData.Rows.Count > 0)
                {
                    responseData = new List<PriceTypeData>();
                    // Each row's Name column is copied into PriceTypeCode and its Response column
                    // into Response; no other field of the result objects is set. This assignment
                    // discards the list allocated just above.
                    responseData = returnData.AsEnumerable().Select(row => new PriceTypeData
                    {
                        PriceTypeCode = row.Field<string>("Name"),
                        Response = row.Field<string>("Response")
                    }).ToList();

                }
            }
            catch
            {
                throw;
            }
            return responseData;

        }        

        /// <summary>
        /// Works the same way as PriceTypeList: it returns null when there are no rows, otherwise a
        /// flat list in the order the procedure returns them. HasChildren and Children are left
        /// unset; ProductOrServiceHierarchy gives the nested form.
        /// </summary>
        public async Task<ProductOrServiceResponse?> ProductOrServiceList(long Ref_Domain_ID, bool Is_Test, bool Is_Active, Guid? ProductCode)
        {
            ProductOrServiceResponse? response = null;
            DataTable? dtData = null;
            try
            {
                DBParameterCollection activeParams = new();
                activeParams.Add(new DBParameter
                {
                    Name = "@Ref_Domain_ID",
                    Value = Ref_Domain_ID,
                    Type = System.Data.DbType.Int64,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@Is_Test",
                    Value = Is_Test,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@ProductCode",
                    Value = ProductCode,
                    Type = System.Data.DbType.Guid,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@Is_Active",
                    Value = Is_Active,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });


                dtData = new DataTable();
                dtData = await Task.Run(() => objDBHelper.ExecuteDataTable("[Cost].[ProductOrServiceList]", activeParams, System.Data.CommandType.StoredProcedure));

                if (dtData != null && dtData.Rows.Count > 0)
                {
                    response = new ProductOrServiceResponse();
                    // ParentProductCode is read as Guid?, so a row with a null parent maps to null
                    // instead of throwing. ProductCode and Is_Active must be non-null.
                    response.productOrServices = dtData?.AsEnumerable().Select(row => new entity.ProductOrService()
                    {
                        ProductCode = row.Field<Guid>("ProductCode"),
                        Identifier = row.Field<string?>("Identifier"),
                        Name = row.Field<string?>("Name"),
                        Description = row.Field<string?>("Description"),
                        ParentProductCode = row.Field<Guid?>("ParentProductCode"),
                        Is_Active = row.Field<bool>("Is_Active"),
                    }).ToList();

                }
            }
            catch
            {
                throw;
            }
            return response;
        }

        /// <summary>
        /// Calls the same ProductOrServiceList procedure as ProductOrServiceList but returns the
        /// rows nested under their parents, starting from the rows whose ParentProductCode equals
        /// Guid.Empty. Unlike the flat version, it returns a response with an empty list when the
        /// table has no rows, and returns null only when the helper returns no table at all.
        /// </summary>
        public async Task<ProductOrServiceResponse?> ProductOrServiceHierarchy(long Ref_Domain_ID, bool Is_Test, bool Is_Active, Guid? ProductCode)
        {
            ProductOrServiceResponse? response = null;
            DataTable? dtData = null;
            try
            {
                DBParameterCollection activeParams = new();
                activeParams.Add(new DBParameter
                {
                    Name = "@Ref_Domain_ID",
                    Value = Ref_Domain_ID,
                    Type = System.Data.DbType.Int64,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@Is_Test",
                    Value = Is_Test,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@Is_Active",
                    Value = Is_Active,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@ProductCode",
                    Value = ProductCode,
                    Type = System.Data.DbType.Guid,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                dtData = new DataTable();
                dtData = await Task.Run(() => objDBHelper.ExecuteDataTable("[Cost].[ProductOrServiceList]", activeParams, System.Data.CommandType.StoredProcedure));

                // When rows are present the tree is built. With zero rows, productOrServices is
                // set to a new empty list, so callers can iterate without a null check.
                if (dtData != null)
                {
                    response = new ProductOrServiceResponse();
                    if (dtData.Rows.Count > 0)
                    {
                        if (dtData != null)
                        {
                            // CreateTree also reads the HasChildren column, which
                            // ProductOrServiceList does not map. A result without that column
                            // makes the read throw.
                            response.productOrServices = CreateTree(dtData, Guid.Empty);
                        }
                        else response.productOrServices = new();
                    }
                    else response.productOrServices = new();

                }
            }
            catch
            {
                throw;
            }
            return response;


        }

        /// <summary>
        /// Converts the table into ProductOrService objects once and builds the nesting from that
        /// list, so the DataTable is read only here and CreateTreeFromList works on objects alone.
        /// It must run before CreateTreeFromList because it sets treeStructure, which bounds the
        /// recursion.
        /// </summary>
        public List<ProductOrService> CreateTree(DataTable dataTable, Guid parentID)
        {
            // This reads the column with Field<Guid> rather than Field<Guid?>, so a database null
            // in ParentProductCode throws InvalidCastException here, even though the product rows
            // below accept nulls in the same column. For example, parents {B, A, B} become the
            // sorted array [A, B], of length 2.
            treeStructure = dataTable.AsEnumerable()
                    .Select(row => row.Field<Guid>("ParentProductCode"))
                    .Distinct()
                    .OrderBy(x => x)
                    .ToArray();

            int i = 0;

            // Convert DataTable into ProductOrService objects
            List<ProductOrService> products = dataTable.AsEnumerable().Select(row => new ProductOrService
            {
                ProductCode = row.Field<Guid>("ProductCode"),
                Identifier = row.Field<string?>("Identifier"),
                Name = row.Field<string?>("Name"),
                Description = row.Field<string?>("Description"),
                ParentProductCode = row.Field<Guid?>("ParentProductCode"),
                HasChildren = row.Field<bool>("HasChildren"),
                Is_Active = row.Field<bool>("Is_Active")
            }).ToList();

            // The start level is the position of the given parent's code among the parent codes;
            // if there are no roots, IndexOf returns -1 and recursion starts one level lower than
            // usual.
            i = Array.IndexOf(treeStructure, products.Where(x => x.ParentProductCode == parentID).Select(x => x.ParentProductCode).FirstOrDefault());
            // Returns the children of parentID with their own children filled in recursively, or
            // an empty list when no row has that parent.
            return CreateTreeFromList(products, parentID, i);

        }
        /// <summary>
        /// Each call selects the rows whose ParentProductCode equals parentID and copies each into
        /// a new object. It fills that object's Children by calling itself with the row's
        /// ProductCode and level + 1. A row with no children gets an empty Children list because
        /// the Where matches nothing. The input list is not changed, and each call returns fresh
        /// objects.
        /// </summary>
        public List<ProductOrService> CreateTreeFromList(List<ProductOrService> productOrServices, Guid parentID, int level)
        {
            List<ProductOrService> children = new();

            // Recursion stops once level exceeds the number of distinct parent codes. For example,
            // with treeStructure of length 3 and a start level of 0, calls run at levels 0 to 3,
            // so at most four generations are returned; a call at level 4 returns an empty list. A
            // start level of -1 allows one more generation. The bound also ends the recursion if
            // parent links loop back on themselves.
            if (level <= treeStructure.Length)
            {
                // ParentProductCode is a Guid? compared with a Guid, so a row with a null parent
                // matches no parentID and never appears in the tree.
                children = productOrServices.Where(row => row.ParentProductCode == parentID)
                       .Select(row => new ProductOrService
                       {
                           ProductCode = row.ProductCode,
                           Identifier = row.Identifier,
                           Name = row.Name,
                           Description = row.Description,
                           ParentProductCode = row.ParentProductCode,
                           HasChildren = row.HasChildren,
                           Is_Active = row.Is_Active,
                           Children = CreateTreeFromList(productOrServices, row.ProductCode, level + 1)
                       })
                       .ToList();

            }

            // Empty, not null, when the level limit is passed or when no row names parentID as its
            // parent.
            return children;

        }


        /// <summary>
        /// Follows the same pattern as ManagePriceType, for products: one Action is applied to the
        /// ProductCode string, and Name/Response rows are mapped back. The return type is not
        /// marked nullable, yet the method returns null when the procedure sends back no rows.
        /// </summary>
        public async Task<List<ProductOrServiceData>> ManageProductOrService(ProductOrServiceData productOrServiceData)
        {
            List<ProductOrServiceData>? responseData = null;
            DataTable? returnData = null;

            try
            {
                DBParameterCollection objCollections = new();
                objCollections.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    Value = productOrServiceData.Ref_Domain_ID,
                    Type = System.Data.DbType.Int64,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@Is_Test",
                    Value = productOrServiceData.Is_Test,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@Action",
                    Value = productOrServiceData.Action,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });
                objCollections.Add(new DBParameter()
                {
                    Name = "@ProductCode",
                    Value = productOrServiceData.ProductCode,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@UserCode",
                    Value = productOrServiceData.UserCode,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                returnData = await Task.Run(() => objDBHelper.ExecuteDataTable("[Cost].[ManageProductOrService]", objCollections, System.Data.CommandType.StoredProcedure));

                if (returnData != null && returnData.Rows.Count > 0)
                {
                    responseData = new List<ProductOrServiceData>();
                    // Name goes into ProductCode and Response into Response, as in the other
                    // manage methods. The empty list allocated above is replaced by this one.
                    responseData = returnData.AsEnumerable().Select(row => new ProductOrServiceData
                    {
                        ProductCode = row.Field<string>("Name"),
                        Response = row.Field<string>("Response")
                    }).ToList();

                }
            }
            catch
            {
                throw;
            }
            return responseData;
        }      
      
        /// <summary>
        /// Lists SKUs along with their product and price type names, read from the same rows. It
        /// returns null when there are no rows. Unlike the price type and product lists, it takes
        /// no Is_Active filter.
        /// </summary>
        public async Task<SKUResponse?> SKUList(long Ref_Domain_ID, bool Is_Test, Guid? SKUCode)
        {
            SKUResponse? response = null;
            DataTable? dtData = null;
            try
            {
                DBParameterCollection activeParams = new();
                activeParams.Add(new DBParameter
                {
                    Name = "@Ref_Domain_ID",
                    Value = Ref_Domain_ID,
                    Type = System.Data.DbType.Int64,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@Is_Test",
                    Value = Is_Test,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@SKUCode",
                    Value = SKUCode,
                    Type = System.Data.DbType.Guid,
                    ParamDirection = System.Data.ParameterDirection.Input
                });


                dtData = new DataTable();
                dtData = await Task.Run(() => objDBHelper.ExecuteDataTable("[Cost].[SKUList]", activeParams, System.Data.CommandType.StoredProcedure));

                if (dtData != null && dtData.Rows.Count > 0)
                {
                    response = new SKUResponse();
                    // Cost is read with Field<double>, so the column must come back as a SQL
                    // float; any other numeric type, such as decimal, makes the unboxing throw
                    // InvalidCastException. ProductCode, PriceTypeCode and Is_Active must be
                    // non-null, and ProductName, PriceTypeName and PriceTypeIdentifier are read as
                    // non-nullable strings.
                    response.sKUs = dtData?.AsEnumerable().Select(row => new entity.SKU()
                    {
                        SKUCode = row.Field<Guid>("SKUCode"),
                        Identifier = row.Field<string?>("Identifier"),
                        Name = row.Field<string?>("Name"),
                        Description = row.Field<string?>("Description"),
                        ProductCode = row.Field<Guid>("ProductCode"),
                        ProductName = row.Field<string>("ProductName"),
                        PriceTypeCode = row.Field<Guid>("PriceTypeCode"),
                        PriceTypeName = row.Field<string>("PriceTypeName"),
                        Cost = row.Field<double>("Cost"),
                        Is_Active = row.Field<bool>("Is_Active"),
                        PriceTypeIdentifier = row.Field<string>("PriceTypeIdentifier"),
                    }).ToList();

                }
            }
            catch
            {
                throw;
            }
            return response;
        }

        /// <summary>
        /// Applies sKUData.Action to the SKU given by the SKUCode string. It returns Name/Response
        /// pairs, or null when no rows come back.
        /// </summary>
        public async Task<List<SKUData>?> ManageSKU(SKUData sKUData)
        {
            List<SKUData>? responseData = null;
            DataTable? returnData = null;

            try
            {
                DBParameterCollection objCollections = new();
                objCollections.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    Value = sKUData.Ref_Domain_ID,
                    Type = System.Data.DbType.Int64,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@Is_Test",
                    Value = sKUData.Is_Test,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@Action",
                    Value = sKUData.Action,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });
                objCollections.Add(new DBParameter()
                {
                    Name = "@SKUCode",
                    Value = sKUData.SKUCode,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@UserCode",
                    Value = sKUData.UserCode,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                returnData = await Task.Run(() => objDBHelper.ExecuteDataTable("[Cost].[ManageSKU]", objCollections, System.Data.CommandType.StoredProcedure));

                if (returnData != null && returnData.Rows.Count > 0)
                {
                    responseData = new List<SKUData>();
                    // Name goes into SKUCode and Response into Response, matching ManagePriceType
                    // and ManageProductOrService.
                    responseData = returnData.AsEnumerable().Select(row => new SKUData
                    {
                        SKUCode = row.Field<string>("Name"),
                        Response = row.Field<string>("Response")
                    }).ToList();

                }
            }
            catch
            {
                throw;
            }
            return responseData;
        }


        /// <summary>
        /// Reads a domain's parameters and their values in one round trip. The first result table
        /// holds the parameters and the second their values, and each parameter receives the values
        /// whose CalculationParameterCode matches its own. Returns null when no DataSet comes back
        /// or when the first table is empty.
        /// </summary>
        public async Task<List<CalculationParameter>?> GetCalculationParameters(RequestInfo objRequestInfo)
        {
            List<CalculationParameter>? objCalculationParameterList = null;
            List<CalcualtionParameterData>? objCalcualtionParameterDataList = null;
            DataSet ds = null;
            try
            {
                DBParameterCollection activeParams = new DBParameterCollection
                    {
                        new DBParameter
                        {
                            Name = "@Ref_Domain_ID",
                            Value = objRequestInfo.Ref_Domain_ID,
                            Type = System.Data.DbType.Int64,
                            ParamDirection = System.Data.ParameterDirection.Input
                        }
                    };
                // ExecuteDataSet is used because two result tables are read. Tables[0] and
                // Tables[1] are both indexed below, so a DataSet with fewer tables makes those
                // lookups throw.
                ds = await Task.Run(() => objDBHelper.ExecuteDataSet("[dbo].[GetCalculationParameters]", activeParams, System.Data.CommandType.StoredProcedure));

                if (ds != null)
                {
                    // The list allocated here is replaced by the projection inside the block
                    // below; the extra braces only add a scope.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        objCalculationParameterList = new List<CalculationParameter>();
                        {
                            objCalculationParameterList = ds.Tables[0].AsEnumerable().Select(row => new CalculationParameter()
                            {
                                CalculationParameterCode = row.Field<Guid>("CalculationParameterCode"),
                                CalculationParameterName = row.Field<string>("CalculationParameterName"),
                                CalculationParameterIdentifier = row.Field<string>("CalculationParameterIdentifier"),
                                CalculationParameterDescription = row.Field<string>("CalculationParameterDescription"),
                                isActive = row.Field<bool>("isActive"),

                            }).ToList();
                        }
                    }

                    // Values are read even when the first table was empty. In that case they are
                    // loaded but attached to nothing, and null is still returned.
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        objCalcualtionParameterDataList = ds.Tables[1].AsEnumerable().Select(row => new CalcualtionParameterData()
                        {
                            CalculationParameterCode = row.Field<Guid>("CalculationParameterCode"),
                            CalculationParameterValueCode = row.Field<Guid>("CalculationParameterValueCode"),
                            CalculationParameterValue = row.Field<string>("CalculationParameterValue"),
                            isActive = row.Field<bool>("isActive"),
                            isDeleted = row.Field<bool>("isDeleted"),
                        }).ToList();
                    }

                    // The empty fallback lets the loop below give each parameter an empty,
                    // non-null value list when the second table has no rows.
                    if (objCalcualtionParameterDataList == null)
                    {
                        objCalcualtionParameterDataList = new List<CalcualtionParameterData>();
                    }
                    // iterate through objCalculationParameterList and filter objCalcualtionParameterDataList on the basis of CalculationParameterCode
                    foreach (var item in objCalculationParameterList ?? new List<CalculationParameter>())
                    {
                        // This is a linear scan per parameter: 10 parameters and 200 values make
                        // 2,000 comparisons. Values whose code matches no parameter are dropped,
                        // while inactive and deleted values are kept alongside the others.
                        item.objCalcualtionParameterDataList = objCalcualtionParameterDataList.Where(x => x.CalculationParameterCode == item.CalculationParameterCode).ToList();
                    }
                }


            }
            catch
            {
                throw;
            }
            return objCalculationParameterList;
        }

        public async Task<int> ManageCalculationParameterData(ManageActionRequest objRequestInfo)
        {
            int activationResults = 0;

            try
            {


                DBParameterCollection objCollections = new DBParameterCollection();
                objCollections.Add(new DBParameter()
                {
                    Name = "@selectedCodes",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.selectedCodes
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@actionKey",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.actionKey
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID,
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@IsTest",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.IsTest,
                });

                // Fixed at "A" here, whereas SaveCalculationParameterData sends whatever operation
                // its caller supplies to the same procedure.
                objCollections.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = "A"
                });

                // Runs on the shared helper, and the count it returns is passed to the caller
                // without interpretation.
                activationResults = await Task.Run(() =>
                objDBHelper.ExecuteNonQuery("[dbo].[ManageCalculationParameterData]", objCollections, System.Data.CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return activationResults;
        }

        public async Task<int> ManageCalculationParameter(ManageActionRequest objRequestInfo)
        {
            int activationResults = 0;

            try
            {


                DBParameterCollection objCollections = new DBParameterCollection();
                objCollections.Add(new DBParameter()
                {
                    Name = "@selectedCodes",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.selectedCodes
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@actionKey",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = objRequestInfo.actionKey
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.Ref_Domain_ID,
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@IsTest",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Int64,
                    Value = objRequestInfo.IsTest,
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = "A"
                });

                activationResults = await Task.Run(() =>
                objDBHelper.ExecuteNonQuery("[dbo].[ManageCalculationParameter]", objCollections, System.Data.CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return activationResults;
        }


        /// <summary>
        /// Writes one value row. The value's codes, text and isDeleted come from
        /// calcualtionParameterData; domain, user and test flag come from the request; and
        /// dbOperation is passed unchanged to ManageCalculationParameterData.
        /// </summary>
        public async Task<int> SaveCalculationParameterData(CalculationParameterRequest objRequestInfo, CalcualtionParameterData calcualtionParameterData, string dbOperation)
        {
            int actionResults = 0;

            try
            {


                DBParameterCollection objCollections = new DBParameterCollection();
                objCollections.Add(new DBParameter()
                {
                    Name = "@CalculationParameterCode",
                    Value = calcualtionParameterData.CalculationParameterCode,
                    Type = System.Data.DbType.Guid,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@CalculationParameterValueCode",
                    Value = calcualtionParameterData.CalculationParameterValueCode,
                    Type = System.Data.DbType.Guid,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@CalculationParameterValue",
                    Value = calcualtionParameterData.CalculationParameterValue,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    Value = objRequestInfo.Ref_Domain_ID,
                    Type = System.Data.DbType.Int64,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@User_Code",
                    Value = objRequestInfo.UserCode,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@IsTest",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Boolean,
                    Value = objRequestInfo.IsTest,
                });

                // isDeleted is sent along with the value, so one call carries both the text and
                // the deletion flag.
                objCollections.Add(new DBParameter()
                {
                    Name = "@isDeleted",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Boolean,
                    Value = calcualtionParameterData.isDeleted,
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = dbOperation
                });


                // Runs on the shared helper, unlike the mapping methods further down, which build
                // their own.
                actionResults = await Task.Run(() =>
                objDBHelper.ExecuteNonQuery("[dbo].[ManageCalculationParameterData]", objCollections, System.Data.CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return actionResults;
        }

        /// <summary>
        /// Lists the LI-to-SKU mappings that the mapping procedure returns for the domain under
        /// task "SA".
        /// </summary>
        public async Task<List<LISKUs>> GetLISKUMapping(long domainID)
        {
            try
            {
                List<LISKUs> objList = new();

                DBParameterCollection activeParams = new DBParameterCollection();
                // The @Task value is all that distinguishes the six calls this class makes to
                // USP_Manage_LI_SKU_Mapping: "SA" lists, "S" loads one mapping, "I" saves,
                // "ACTIVATE" and "DE-ACTIVATE" change state, and "D" deletes.
                DBParameter activeParam = new DBParameter("@Task", "SA", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@Ref_Domain_ID", domainID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                // This local helper shadows the objDBHelper field, so the call does not use the
                // constructor's instance.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() => objDBHelper.ExecuteDataTable("[Cost].[USP_Manage_LI_SKU_Mapping]", activeParams, System.Data.CommandType.StoredProcedure));


                if (result != null && result.Rows.Count > 0)
                {
                    // SKUs arrives as a single string column rather than a list. MappingCode,
                    // IsActive and Validity must be non-null, because they are read as
                    // non-nullable types.
                    objList = result.AsEnumerable().
                        Select(row => new LISKUs
                        {
                            mappingCode = row.Field<Guid>("MappingCode"),
                            lIType = row.Field<string>("LI_Type"),
                            lIName = row.Field<string>("LI_Name"),
                            isActive = row.Field<bool>("IsActive"),
                            SKUs = row.Field<string>("SKUs"),
                            audienceName = row.Field<string>("Audience_Name"),
                            validity = row.Field<int>("Validity")
                        }).ToList();
                }

                // objList starts as an empty list, so the result is empty rather than null when
                // the table is missing or has no rows.
                return objList;
            }
            catch
            {
                throw;
            }
        }

        public async Task ActivateMapping(LISKUData objData, string userCode)
        {
            try
            {
                DBParameterCollection activeParams = new DBParameterCollection();
                DBParameter activeParam = new DBParameter("@Task", "ACTIVATE", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                // The codes are joined with commas into one string, so two codes become
                // "code1,code2". A null collection makes string.Join throw ArgumentNullException.
                activeParam = new DBParameter("@MappingCodes", string.Join(",", objData.mappingCodes), System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@Ref_Domain_ID", objData.domainID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@ActionBy", userCode, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                // The ExecuteNonQuery count is awaited but discarded.
                await Task.Run(() => objDBHelper.ExecuteNonQuery("[Cost].[USP_Manage_LI_SKU_Mapping]", activeParams, System.Data.CommandType.StoredProcedure));

            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Identical to ActivateMapping except that it sends the "DE-ACTIVATE" task.
        /// </summary>
        public async Task DeActivateMapping(LISKUData objData, string userCode)
        {
            try
            {
                DBParameterCollection activeParams = new DBParameterCollection();
                DBParameter activeParam = new DBParameter("@Task", "DE-ACTIVATE", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@MappingCodes", string.Join(",", objData.mappingCodes), System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@Ref_Domain_ID", objData.domainID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@ActionBy", userCode, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                await Task.Run(() => objDBHelper.ExecuteNonQuery("[Cost].[USP_Manage_LI_SKU_Mapping]", activeParams, System.Data.CommandType.StoredProcedure));

            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Takes the same parameters as ActivateMapping and DeActivateMapping, with task "D".
        /// </summary>
        public async Task DeleteMapping(LISKUData objData, string userCode)
        {
            try
            {
                DBParameterCollection activeParams = new DBParameterCollection();
                DBParameter activeParam = new DBParameter("@Task", "D", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@MappingCodes", string.Join(",", objData.mappingCodes), System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@Ref_Domain_ID", objData.domainID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@ActionBy", userCode, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                await Task.Run(() => objDBHelper.ExecuteNonQuery("[Cost].[USP_Manage_LI_SKU_Mapping]", activeParams, System.Data.CommandType.StoredProcedure));

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes one calculation parameter's code, name, identifier and description along with the
        /// request's domain, user and test flag, and passes dbOperation straight to the
        /// ManageCalculationParameter procedure. objRequestInfo.objCalculationParameter must be
        /// set, because its members are read directly and a null makes them throw
        /// NullReferenceException.
        /// </summary>
        public async Task<int> SaveCalculationParameters(CalculationParameterRequest objRequestInfo, string dbOperation)
        {
            int actionResults = 0;

            try
            {

                DBParameterCollection objCollections = new DBParameterCollection();

                objCollections.Add(new DBParameter()
                {
                    Name = "@CalculationParameterCode",
                    Value = objRequestInfo.objCalculationParameter.CalculationParameterCode,
                    Type = System.Data.DbType.Guid,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@CalculationParameterName",
                    Value = objRequestInfo.objCalculationParameter.CalculationParameterName,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@CalculationParameterIdentifier",
                    Value = objRequestInfo.objCalculationParameter.CalculationParameterIdentifier,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@CalculationParameterDescription",
                    Value = objRequestInfo.objCalculationParameter.CalculationParameterDescription,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@Ref_Domain_ID",
                    Value = objRequestInfo.Ref_Domain_ID,
                    Type = System.Data.DbType.Int64,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@User_Code",
                    Value = objRequestInfo.UserCode,
                    Type = System.Data.DbType.String,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@IsTest",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.Boolean,
                    Value = objRequestInfo.IsTest,
                });

                objCollections.Add(new DBParameter()
                {
                    Name = "@dbOperation",
                    ParamDirection = System.Data.ParameterDirection.Input,
                    Type = System.Data.DbType.String,
                    Value = dbOperation
                });


                // Calls the same procedure as ManageCalculationParameter, which sends
                // selectedCodes and actionKey instead of these field values.
                actionResults = await Task.Run(() =>
                objDBHelper.ExecuteNonQuery("[dbo].[ManageCalculationParameter]", objCollections, System.Data.CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
            return actionResults;
        }
        /// <summary>
        /// Saves a mapping with task "I": the LI data and SKU codes are passed as strings the
        /// caller has already prepared, together with the fixed-version and active flags. When
        /// audience and validity are omitted, "" and 0 are sent rather than nulls.
        /// </summary>
        public async Task ManageMapping(long domainID, string userCode, string lIData, string skuCodes, bool isFixedVersion, bool isActive, string audience = "", int validity = 0)
        {
            try
            {
                DBParameterCollection activeParams = new DBParameterCollection();
                DBParameter activeParam = new DBParameter("@Task", "I", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@Ref_Domain_ID", domainID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@ActionBy", userCode, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@LIData", lIData, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@SKUCodes", skuCodes, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@IsFixedVersion", isFixedVersion, System.Data.DbType.Boolean, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@IsActive", isActive, System.Data.DbType.Boolean, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                // Audience is sent as a string here, although the single-mapping read returns an
                // AudienceCode Guid.
                activeParam = new DBParameter("@Audience", audience, System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@Validity", validity, System.Data.DbType.Int32, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                await Task.Run(() => objDBHelper.ExecuteNonQuery("[Cost].[USP_Manage_LI_SKU_Mapping]", activeParams, System.Data.CommandType.StoredProcedure));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Asks the ValidateProductCost procedure for one scalar about a single product and returns
        /// it as a string.
        /// </summary>
        public async Task<string> ValidateProductCost(long Ref_Domain_ID, bool Is_Test, Guid ProductCode)
        {
            string result = "";
            try
            {
                DBParameterCollection activeParams = new();
                activeParams.Add(new DBParameter
                {
                    Name = "@Ref_Domain_ID",
                    Value = Ref_Domain_ID,
                    Type = System.Data.DbType.Int64,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@Is_Test",
                    Value = Is_Test,
                    Type = System.Data.DbType.Boolean,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                activeParams.Add(new DBParameter
                {
                    Name = "@ProductCode",
                    Value = ProductCode,
                    Type = System.Data.DbType.Guid,
                    ParamDirection = System.Data.ParameterDirection.Input
                });

                // Builds a local helper from the stored configuration, shadowing the shared field.
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);

                // The scalar is cast straight to string. A null reference comes back as null,
                // while DBNull.Value or any non-string object makes the cast throw
                // InvalidCastException.
                result = await Task.Run(() => (string)objDBHelper.ExecuteScalar("[Cost].[ValidateProductCost]", activeParams,
                    System.Data.CommandType.StoredProcedure));

            }
            catch
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Loads one mapping by its code with task "S"; if several rows come back, only the first
        /// is used. Unlike the list overload, it reads LI_ID and AudienceCode rather than LI_Name
        /// and Audience_Name.
        /// </summary>
        public async Task<LISKUMapping> GetLISKUMapping(long domainID, Guid mappingCode)
        {
            try
            {
                // When no row matches, this default-constructed object is returned as it is, so
                // callers get an object with unset fields rather than null.
                LISKUMapping objData = new();

                DBParameterCollection activeParams = new DBParameterCollection();
                DBParameter activeParam = new DBParameter("@Task", "S", System.Data.DbType.String, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@Ref_Domain_ID", domainID, System.Data.DbType.Int64, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                activeParam = new DBParameter("@MappingCode", mappingCode, System.Data.DbType.Guid, System.Data.ParameterDirection.Input);
                activeParams.Add(activeParam);
                MSSqlDBHelper objDBHelper = new MSSqlDBHelper(_configuration);
                var result = await Task.Run(() => objDBHelper.ExecuteDataTable("[Cost].[USP_Manage_LI_SKU_Mapping]", activeParams, System.Data.CommandType.StoredProcedure));


                if (result != null && result.Rows.Count > 0)
                {
                    // AudienceCode is read as a non-nullable Guid, so a null there makes the read
                    // throw InvalidCastException. ToList materialises every row before
                    // FirstOrDefault takes the first.
                    objData = result.AsEnumerable().
                        Select(row => new LISKUMapping
                        {
                            mappingCode = row.Field<Guid>("MappingCode"),
                            lIType = row.Field<string>("LI_Type"),
                            lIID = row.Field<string>("LI_ID"),
                            isActive = row.Field<bool>("IsActive"),
                            SKUs = row.Field<string>("SKUs"),
                            audienceCode = row.Field<Guid>("AudienceCode"),
                            validity = row.Field<int>("Validity")
                        }).ToList().FirstOrDefault();
                }

                // Never null: either the first mapped row or the default object created above.
                return objData;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Has nothing to release, so disposing this object neither closes nor disposes the shared
        /// helper or the local ones.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
