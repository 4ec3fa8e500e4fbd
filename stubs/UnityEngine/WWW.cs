// Stand-in for the Unity engine (UnityEngine): plain, no rendering.
// WWW: a real HTTP request (GET, or POST with a body) run in the background with a 10 s timeout.
// isDone turns true when it ends; error holds the message of a failure or of a non-success status.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient client = CreateClient();

        private volatile bool done;
        private string textValue = "";
        private string errorValue;
        private Texture2D textureValue;

        public WWW(string url)
        {
            Start(url, null);
        }

        public WWW(string url, byte[] postData)
        {
            Start(url, postData == null ? new byte[0] : postData);
        }

        public bool isDone
        {
            get { return done; }
        }

        public string text
        {
            get { return done ? textValue : ""; }
        }

        public string error
        {
            get { return done ? errorValue : null; }
        }

        // No image decoding: always a blank texture.
        public Texture2D texture
        {
            get
            {
                if ((object)textureValue == null)
                {
                    textureValue = new Texture2D();
                }
                return textureValue;
            }
        }

        // Percent-encoding, with spaces as '+'.
        public static string EscapeURL(string s)
        {
            if (s == null)
            {
                return null;
            }
            return Uri.EscapeDataString(s).Replace("%20", "+");
        }

        private static HttpClient CreateClient()
        {
            HttpClient c = new HttpClient();
            // Unity's WWW has no timeout. Here, a request that runs past 10 seconds ends in the
            // catch, with error set from the exception.
            c.Timeout = TimeSpan.FromSeconds(10);
            return c;
        }

        private void Start(string url, byte[] postData)
        {
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response;
                    if (postData == null)
                    {
                        response = await client.GetAsync(url);
                    }
                    else
                    {
                        ByteArrayContent content = new ByteArrayContent(postData);
                        content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                        response = await client.PostAsync(url, content);
                    }
                    using (response)
                    {
                        textValue = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            errorValue = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    errorValue = e.Message;
                    if (string.IsNullOrEmpty(errorValue))
                    {
                        errorValue = e.GetType().Name;
                    }
                }
                done = true;
            });
        }
    }
}
