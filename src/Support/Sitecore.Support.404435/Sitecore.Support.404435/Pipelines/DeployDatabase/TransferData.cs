/*
 * Copies all rows of one SQL Server table from its source database into the same-named table of a
 * target database. A data reader on the source connection streams rows straight into a bulk copy
 * on a second connection, so the table is never held in memory at once. The batch size comes from
 * configuration.
 */
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Sitecore.Diagnostics;
using Sitecore.StringExtensions;
using System;
using System.Data.SqlClient;

namespace Sitecore.Support.Azure.Pipelines.DeployDatabase
{
  public class TransferData : Sitecore.Azure.Pipelines.DeployDatabase.TransferData
  {
    protected override bool TransferDataWorker(Table table, Database targetDatabase)
    {
      Assert.ArgumentNotNull(table, "table");
      Assert.ArgumentNotNull(targetDatabase, "targetDatabase");
      using (SqlConnection sqlConnection = new SqlConnection(table.Parent.Parent.ConnectionContext.ConnectionString))
      {
        // Closing brackets are doubled so the bracketed name stays one identifier, e.g. a]b
        // becomes [a]]b].
        SqlCommand sqlCommand = new SqlCommand("select * from [{0}]".FormatWith(new object[] {
          table.Name.Replace("]", "]]")
        }), sqlConnection);
        sqlConnection.Open();
        using (SqlDataReader dataReader = sqlCommand.ExecuteReader())
        {
          // Reuses the target server's connection string but points its initial catalog at the
          // target database.
          SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(targetDatabase.Parent.ConnectionContext.ConnectionString)
          {
            InitialCatalog = targetDatabase.Name
          };
          using (SqlConnection connection = new SqlConnection(connectionStringBuilder.ConnectionString))
          {
            connection.Open();
            // Each batch commits in its own transaction, so a failure rolls back only the current
            // batch; a timeout of 0 means no time limit.
            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.UseInternalTransaction, null)
            {
                DestinationTableName = table.Name,
                BulkCopyTimeout = 0,
                BatchSize = BulkCopyBatchSize
            })
            {
              bulkCopy.WriteToServer(dataReader);
            }
          }
        }
      }
      return true;
    }

    /// <summary>Gets the bulk copy batch size.</summary>
    /// <value>The bulk copy batch size.</value>
    public static int BulkCopyBatchSize
    {
      get
      {
        // Falls back to 500 rows per batch when the setting is absent.
        return Sitecore.Configuration.Settings.GetIntSetting("Azure.BulkCopyBatchSize", 500);
      }
    }
  }
}
