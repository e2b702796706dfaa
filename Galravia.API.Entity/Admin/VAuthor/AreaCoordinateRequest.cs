/*
 * Sends one AreaCoordinate together with the domain it belongs to.
 */
namespace Galravia.API.Entity.Admin.VAuthor
{
    public class AreaCoordinateRequest
    {
        public long Ref_Domain_ID { get; set; }
        public AreaCoordinate objAreaCoordinate { get; set; }
    }
}
