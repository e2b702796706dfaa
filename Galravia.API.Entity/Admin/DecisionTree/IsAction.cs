namespace Galravia.API.Entity.Admin.DecisionTree
{
    public class IsAction
    {
    }
}
