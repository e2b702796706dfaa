/*
 * A generic list subclass that adds no members, so it behaves like List<T>.
 */
namespace Galravia.API.Entity.Admin.Communication
{
    public class ResponseList<T> : List<T>
    {
    }
}
