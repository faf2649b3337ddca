/*
 * Checks that the patched TransferData contacts the table's server, rejects a null table, and
 * reads its batch size setting.
 */
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Sitecore.Support.Azure.Pipelines.DeployDatabase;
using Xunit;

public class TransferDataTests
{
  [Fact]
  public void TransferDataWorkerReadsFromTheTablesServer()
  {
    // Port 1 with a one-second timeout makes connecting fail fast with a SqlException.
    Database database = new Database(new Server(new ServerConnection { ConnectionString = "Data Source=127.0.0.1,1;Connect Timeout=1" }), "target");
    Assert.Throws<System.Data.SqlClient.SqlException>(() => new TransferData().Process(new Table(database, "Items"), database));
    Assert.Equal("table", Assert.Throws<System.ArgumentNullException>(() => new TransferData().Process(null, database)).ParamName);
  }

  [Fact]
  public void BulkCopyBatchSizeIsTheSettingOr500()
  {
    // This must run before the variable is set, which lasts for the rest of the process.
    Assert.Equal(500, TransferData.BulkCopyBatchSize);
    System.Environment.SetEnvironmentVariable("Azure.BulkCopyBatchSize", "1000");
    Assert.Equal(1000, TransferData.BulkCopyBatchSize);
  }
}
