/*
 * Sends a user prompt to a remote chat assistant and streams the reply back in pieces. One
 * conversation thread id is cached in the instance and reused by every message and run until
 * ResetThread clears it, so all calls on one instance share a conversation. StreamResponseAsync
 * drives the flow: it makes sure the thread exists, posts the prompt as a user message, starts a
 * streaming run, and turns the server-sent event lines into text chunks for the caller's
 * callbacks.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;

namespace Galravia.API.DataAccessLayer.Communication
{
    public class ChatGptService : IDisposable
    {
        private IConfiguration? configuration;
        private readonly System.Net.Http.HttpClient _httpClient;
        private readonly string _apiKey;
        private readonly string _assistantId;
        private readonly string _baseUrl;
        private string? _threadId;

        public ChatGptService(IConfiguration iconfiguration, System.Net.Http.HttpClient httpClient)
        {
            configuration = iconfiguration;
            _httpClient = httpClient;
            _apiKey = iconfiguration["OpenAIApiKey"]!;
            _assistantId = iconfiguration["BotAssistantId"]!;
            _baseUrl = iconfiguration["OpenAIBaseUrl"]!;
            // These go on the injected client's default headers, so the bearer key and the
            // assistants v2 header are sent with every request made through that client.
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _apiKey);
            _httpClient.DefaultRequestHeaders.Add("OpenAI-Beta", "assistants=v2");
        }

        public async Task<string> EnsureThreadAsync()
        {
            // The first call creates a thread with an empty POST and keeps its "id". Later calls
            // return the cached id without sending a request. If the reply has no "id", the field
            // stays empty and the next call posts again.
            if (!string.IsNullOrEmpty(_threadId)) { return _threadId; }
            var threadResponse = await _httpClient.PostAsync($"{_baseUrl}/threads", null);
            var threadJson = JsonNode.Parse(await threadResponse.Content.ReadAsStringAsync());
            _threadId = threadJson?["id"]?.ToString()!;
            return _threadId!;
        }

        public async Task AddUserMessageAsync(string content)
        {
            var threadId = await EnsureThreadAsync();
            var message = new { role = "user", content = content };
            var json = JsonSerializer.Serialize(message);
            var msgContent = new StringContent(json, Encoding.UTF8, "application/json");
            var msgResponse = await _httpClient.PostAsync($"{_baseUrl}/threads/{threadId}/messages", msgContent);
            // A non-success status throws here; inside StreamResponseAsync that exception goes to
            // onError before any run is started.
            msgResponse.EnsureSuccessStatusCode();
        }

        public async Task StreamResponseAsync(string prompt, Action<string> onChunk, Action? onDone = null, Action<Exception>? onError = null)
        {
            try
            {
                var threadId = await EnsureThreadAsync();
                await AddUserMessageAsync(prompt);

                var runBody = new
                {
                    assistant_id = _assistantId,
                    stream = true
                };

                var request = new HttpRequestMessage(HttpMethod.Post, $"{_baseUrl}/threads/{threadId}/runs")
                {
                    Content = new StringContent(JsonSerializer.Serialize(runBody), Encoding.UTF8, "application/json")
                };

                // Reading only the headers first lets the body be consumed line by line as events
                // arrive, instead of buffering the whole reply.
                using var response = await _httpClient.SendAsync(request, System.Net.Http.HttpCompletionOption.ResponseHeadersRead);

                response.EnsureSuccessStatusCode();

                using var stream = await response.Content.ReadAsStreamAsync();
                using var reader = new StreamReader(stream);

                string? line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    if (string.IsNullOrWhiteSpace(line)) continue;
                    if (!line.StartsWith("data:")) continue;

                    // Strips the five-character "data:" prefix and the spaces around it, so "data:
                    // [DONE]" becomes "[DONE]", the end marker.
                    var data = line.Substring(5).Trim();
                    if (data == "[DONE]") break;

                    try
                    {
                        var json = JsonNode.Parse(data);
                        // Only message delta events carry text at delta.content[0].text.value;
                        // other events give null here and are skipped. An exception thrown by
                        // onChunk is also caught below and swallowed.
                        var text = json?["delta"]?["content"]?[0]?["text"]?["value"]?.ToString();
                        if (!string.IsNullOrEmpty(text))
                            onChunk(text);
                    }
                    catch
                    {
                        //skip malformed chunk silently
                    }
                }

                // Reached only when the stream ends without an exception; on any failure above,
                // onError runs instead and onDone is not called.
                onDone?.Invoke();
            }
            catch (Exception exception)
            {
                onError?.Invoke(exception);
            }
        }

        /// <summary>
        /// Only the locally cached id is cleared, with no request sent; the next call creates a new
        /// thread.
        /// </summary>
        public void ResetThread() => _threadId = null;
        public void Dispose()
        {
        }
    }
}
