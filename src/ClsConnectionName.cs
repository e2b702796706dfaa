/*
 * Holds public static connection-name strings. BaseDataAccessLayer passes InstanceStore to its
 * database helper. Most values equal their field names; LogReportConnStr instead holds
 * "LogConnectionString".
 */
namespace Galravia.API.DataAccessLayer
{
   public class ClsConnectionName
    {
        public ClsConnectionName() { }
       /// <summary>
       /// These fields are static and not readonly, so an assignment anywhere changes the name for
       /// every later reader.
       /// </summary>
       public static string DefaultConnection = "DefaultConnection";
       public static string InstanceStore = "InstanceStore";
       public static string FenmevioTicketConstr = "FenmevioTicketConstr";
       public static string ReportConnection = "ReportConnection";
       public static string EVBERELCareerNavigatorConstr = "EVBERELCareerNavigatorConstr";
       public static string LogReportConnStr = "LogConnectionString";
       public static string FenmevioPHConnStr = "FenmevioPHConnection";
       public static string FenmevioCMSConnStr = "FenmevioCMSConnection";
       /// <summary>
       /// This is a different name from LogReportConnStr, so the two fields can point to different
       /// settings.
       /// </summary>
       public static string LogConnectionStr = "LogConnectionStr";
       public static string FenmevioEHKConnection = "FenmevioEHKConnection";
       public static string InstanceOfMailGun = "InstanceOfMailGun";
      
    }
}
