namespace Galravia.API.Model.Communication
{
    /// <summary>
    /// The assistant's reply to chatWithBot, read from its JSON text.
    /// </summary>
    public class clsBotResponse
    {
    }
}
