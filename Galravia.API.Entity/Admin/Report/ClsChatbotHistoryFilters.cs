/*
 * Chatbot history report filters; the only addition to the shared fields is a conversation id.
 */
namespace Galravia.API.Entity.Admin.Report
{
    public class ClsChatbotHistoryFilters : ClsCommonReportFilters
    {
        public string Conversation_Id { get; set; }
    }
}
