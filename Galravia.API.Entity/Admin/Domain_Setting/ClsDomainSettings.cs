/*
 * Holds all switch options as a single string.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsDomainSettings
    {
        public string SwitchOptions { get; set; }
    }
}
