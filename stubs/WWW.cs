// Stand-in for Unity's WWW and WWWForm (UnityEngine): a real HTTP GET, or a POST of the form's
// fields, made with HttpClient. A coroutine that yields it goes on once the answer is in.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<string> answer;

        public WWW(string url) { answer = http.GetStringAsync(url); }
        public WWW(string url, WWWForm form) { answer = Post(url, form); }

        static async Task<string> Post(string url, WWWForm form)
        {
            HttpResponseMessage response = await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>The answer's body; empty when the request failed.</summary>
        public string text => Wait() && answer.IsCompletedSuccessfully ? answer.Result : "";

        internal bool Wait()
        {
            ((System.IAsyncResult)answer).AsyncWaitHandle.WaitOne(10000);
            return true;
        }
    }
}
