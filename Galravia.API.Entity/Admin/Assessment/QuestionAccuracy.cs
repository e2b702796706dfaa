namespace Galravia.API.Entity.Admin.Assessment
{
    public class QuestionAccuracy
    {
    }
}
