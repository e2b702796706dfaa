/*
 * Builds a SQL Server helper bound to the InstanceStore connection name whenever an instance is
 * created, and turns DataTable rows into typed objects by copying each column into the public
 * property with exactly the same name, using reflection. A second helper maps bulk-copy columns
 * one to one by name.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Galravia.API.DataAccessLayer
{
    public class BaseDataAccessLayer
    {
        public Galravia.API.DataHelper.DataHelper.MSSqlDBHelper objDBHelper;
        public BaseDataAccessLayer()
        {
            objDBHelper = new DataHelper.DataHelper.MSSqlDBHelper(ClsConnectionName.InstanceStore);
        }

        public List<T> ConvertDataTableToList<T>(DataTable dt)
        {
            List<T> data = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                T item = GetItem<T>(row);
                data.Add(item);
            }
            return data;
        }


        /// <summary>
        /// T must have a public parameterless constructor. Name matching is case-sensitive, columns
        /// without a matching property are skipped, and unmatched properties keep their defaults.
        /// Values are assigned as they come from the row, so a column's type must be assignable to
        /// its property's type or SetValue throws.
        /// </summary>
        private T GetItem<T>(DataRow dr)
        {
            Type temp = typeof(T);
            T obj = Activator.CreateInstance<T>();

            foreach (DataColumn column in dr.Table.Columns)
            {
                foreach (PropertyInfo pro in temp.GetProperties())
                {
                    if (pro.Name == column.ColumnName)
                    {
                        var val = dr[column.ColumnName] is DBNull ? null : dr[column.ColumnName];
                        pro.SetValue(obj, val, null);
                    }
                }
            }
            return obj;
        }

        private void MappingSqlBulkColumns(SqlBulkCopy sqlBulk, DataColumnCollection columns)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                // Source and destination use the same name, so the target table needs a column
                // named like each DataTable column.
                sqlBulk.ColumnMappings.Add(columns[i].ColumnName, columns[i].ColumnName);
            }
        }
    }
}
