namespace Galravia.API.Entity.AIChatBot
{
    public class AssistantRequests
    {
    }
}
