// Stand-in for the Sitecore members this patch calls.
using Microsoft.SqlServer.Management.Smo;
namespace Sitecore.Diagnostics
{
  public static class Assert
  {
    public static void ArgumentNotNull(object argument, string argumentName)
    {
      if (argument == null)
      {
        throw new System.ArgumentNullException(argumentName);
      }
    }
  }
}
namespace Sitecore.StringExtensions
{
  public static class StringExtensions
  {
    public static string FormatWith(this string format, params object[] args)
    {
      return string.Format(format, args);
    }
  }
}
namespace Sitecore.Configuration
{
  public static class Settings
  {
    public static int GetIntSetting(string name, int defaultValue)
    {
      // This stub reads an environment variable of that name, unlike Sitecore, which reads the
      // named configuration setting.
      return int.TryParse(System.Environment.GetEnvironmentVariable(name), out int value) ? value : defaultValue;
    }
  }
}
namespace Sitecore.Azure.Pipelines.DeployDatabase
{
  public abstract class TransferData
  {
    public bool Process(Table table, Database targetDatabase)
    {
      return TransferDataWorker(table, targetDatabase);
    }
    protected abstract bool TransferDataWorker(Table table, Database targetDatabase);
  }
}
