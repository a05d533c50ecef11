// Stand-in for UnityWebRequest over HttpClient, and SceneManager's active scene.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation
    {
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    /// <summary>SendWebRequest completes the request before it returns, so it is done when the coroutine resumes.</summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly HttpRequestMessage message;

        public Result result { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        private UnityWebRequest(HttpRequestMessage message) => this.message = message;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(new HttpRequestMessage(HttpMethod.Get, uri));

        public static UnityWebRequest Post(string uri, string postData, string contentType) =>
            new UnityWebRequest(new HttpRequestMessage(HttpMethod.Post, uri)
            {
                Content = new StringContent(postData, Encoding.UTF8, contentType)
            });

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                // Blocks the frame until the response arrives or the ten-second timeout passes;
                // Unity's request runs in the background while frames go on.
                using var response = client.Send(message);
                downloadHandler.text = response.Content.ReadAsStringAsync().Result;
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                result = Result.ConnectionError;
            }
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose() => message.Dispose();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Host-only: the name of the scene the host has loaded.</summary>
        public static string activeSceneName = "SampleScene";

        public static Scene GetActiveScene() => new Scene { name = activeSceneName };
    }
}
