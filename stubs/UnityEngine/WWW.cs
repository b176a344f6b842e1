// Stand-in for the engine's UnityEngine.WWW and WWWForm: real HTTP through HttpClient in the
// background (GET, or POST of the form's fields url-encoded), done after at most 10 s. A WWW is a
// yield instruction: a coroutine that yields it resumes once it is done. The frames run faster than
// the clock, so the first time a request to this machine is asked whether it is done it waits up to
// 5 s for the answer (a local server's answer then comes at the same frame on every run).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        readonly Task fetch;
        bool asked;
        volatile bool done;
        string body = "";
        string failure;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            fetch = Task.Run(() => Fetch(url, form));
        }

        async Task Fetch(string address, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null
                    ? await client.GetAsync(address)
                    : await client.PostAsync(address, new FormUrlEncodedContent(form.fields));
                string text = await response.Content.ReadAsStringAsync();
                body = text;
                if (!response.IsSuccessStatusCode)
                    failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                failure = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
            done = true;
        }

        public string url { get; }
        public bool isDone
        {
            get
            {
                if (!asked && new Uri(url).IsLoopback)
                    fetch.Wait(5000);
                asked = true;
                return done;
            }
        }
        public string text { get { return done ? body : ""; } }
        public string error { get { return done ? failure : null; } }

        public void Dispose() { }
    }
}
