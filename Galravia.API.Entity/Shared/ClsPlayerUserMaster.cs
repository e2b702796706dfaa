/*
 * One name and data pair of user master information.
 */
namespace Galravia.API.Entity.Shared
{
    public class ClsPlayerUserMaster
    {
        public string UserMaster { get; set; }
        public string UserMasterData { get; set; }
    }
}
