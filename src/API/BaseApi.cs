/*
 * Base for the game's web calls. Get and PostJson build a request from serverUrl plus the path and
 * yield to Send. Send waits for the request to finish, then passes the response text to onSuccess
 * or the failed request to onError. Callers run these as coroutines.
 */
using System;
using System.Collections;
using UnityEngine.Networking;

namespace API
{
    public class BaseApi
    {
        /// <summary>
        /// The game server's address; the host points it at the server it runs.
        /// </summary>
        public static string serverUrl = "http://localhost:5080";

        protected IEnumerator Get(string path, Action<string> onSuccess, Action<UnityWebRequest> onError)
        {
            // The request is disposed only when this enumerator ends, after Send has finished with
            // it.
            using var request = UnityWebRequest.Get(serverUrl + path);
            yield return Send(request, onSuccess, onError);
        }

        protected IEnumerator PostJson(string path, string json, Action<string> onSuccess, Action<UnityWebRequest> onError)
        {
            using var request = UnityWebRequest.Post(serverUrl + path, json, "application/json");
            yield return Send(request, onSuccess, onError);
        }

        private static IEnumerator Send(UnityWebRequest request, Action<string> onSuccess, Action<UnityWebRequest> onError)
        {
            yield return request.SendWebRequest();

            if (request.result == UnityWebRequest.Result.Success)
                onSuccess(request.downloadHandler.text);
            else
                onError(request);
        }
    }
}
