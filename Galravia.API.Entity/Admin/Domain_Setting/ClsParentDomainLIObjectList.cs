/*
 * Declares a class with no members, so an instance carries no data.
 */
namespace Galravia.API.Entity.Admin.Domain_Setting
{
    public class ClsParentDomainLIObjectList
    {
    }
}
