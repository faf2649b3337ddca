#:project ../src/Support/Sitecore.Support.404435/Sitecore.Support.404435
// Does the Sitecore host's part for one table; arguments: source and target connection strings, table.
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;

Database Open(string connectionString)
{
  return new Database(new Server(new ServerConnection { ConnectionString = connectionString }), new SqlConnectionStringBuilder(connectionString).InitialCatalog);
}

// The table is bound to the source database, so its rows are read from the source server.
System.Console.WriteLine(new Sitecore.Support.Azure.Pipelines.DeployDatabase.TransferData().Process(new Table(Open(args[0]), args[2]), Open(args[1])));
