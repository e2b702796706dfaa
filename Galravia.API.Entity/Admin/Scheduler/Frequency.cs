/*
 * Identifier and display name pair for one scheduler frequency option.
 */
namespace Galravia.API.Entity.Admin.Scheduler
{
    public class Frequency
    {
        public string identifier { get; set; }
        public string name { get; set; }
    }
}
