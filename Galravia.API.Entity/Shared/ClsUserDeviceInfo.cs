/*
 * Device record of two long ids and ten strings. IsOffline is a string, not a bool, so its values
 * are not limited to true or false here.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsUserDeviceInfo
    {
        public long Ref_Domain_Id { get; set; }
        public long User_Id { get; set; }
        public string ObjectType { get; set; }
        public string ObjectID { get; set; }
        public string Device_name { get; set; }
        public string IsOffline { get; set; }
        public string Device_UdId { get; set; }
        public string OS_Version { get; set; }
        public string ClientIPAddress { get; set; }
        public string Cordova_Version { get; set; }
        public string ApplicationVersion { get; set; }
        public string ImEI_No { get; set; }
    }
}
