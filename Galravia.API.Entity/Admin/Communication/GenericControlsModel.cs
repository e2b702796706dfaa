/*
 * Pairs a controlsOptions string with the numeric id of a control type.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class GenericControlsModel
    {
        public string controlsOptions { get; set; }
        public long refControlTypeID { get; set; }
    }
}
