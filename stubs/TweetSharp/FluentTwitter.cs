// Stand-in for the TweetSharp library of 2010 (NuGet does not serve it): only the fluent calls that
// Hiwitt's MainForm makes. It sends them over HTTP with Basic authentication to Twitter's v1 REST API,
// at the address in the environment variable TWITTER_API_URL (default: Twitter's own address).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Dimebrain.TweetSharp.Fluent.Twitter.Configuration;
using Dimebrain.TweetSharp.Model;

namespace Dimebrain.TweetSharp.Fluent.Twitter.Configuration {
    [Flags]
    public enum RetryOn { Exception = 1, ApiFailWhale = 2, Error = 4 }
}

namespace Dimebrain.TweetSharp.Fluent {
    public class FluentTwitter {
        private string userName;
        private string password;
        private string method;
        private string path;
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
        private RetryOn retryOn;
        private int retries;
        private Action<object, TwitterResult> callback;

        public static FluentTwitter CreateRequest() {
            return new FluentTwitter();
        }

        public FluentTwitter AuthenticateAs(string userName, string password) {
            this.userName = userName;
            this.password = password;
            return this;
        }

        public FluentTwitter Configuration {
            get { return this; }
        }

        public FluentTwitter UseAutomaticRetries(RetryOn retryOn, int retries) {
            this.retryOn = retryOn;
            this.retries = retries;
            return this;
        }

        public FluentTwitter Statuses() { return this; }
        public FluentTwitter Users() { return this; }
        public FluentTwitter Friendships() { return this; }
        public FluentTwitter DirectMessages() { return this; }

        public FluentTwitter Update(string status) { return this.Call("POST", "statuses/update", "status", status); }
        public FluentTwitter OnHomeTimeline() { return this.Call("GET", "statuses/home_timeline", null, null); }
        public FluentTwitter ShowProfileFor(string screenName) { return this.Call("GET", "users/show", "screen_name", screenName); }
        public FluentTwitter GetFollowers() { return this.Call("GET", "statuses/followers", null, null); }
        public FluentTwitter GetFriends() { return this.Call("GET", "statuses/friends", null, null); }
        public FluentTwitter Befriend(string screenName) { return this.Call("POST", "friendships/create", "screen_name", screenName); }
        public FluentTwitter Received() { return this.Call("GET", "direct_messages", null, null); }
        public FluentTwitter Destroy(long id) { return this.Call("POST", "direct_messages/destroy/" + id, null, null); }

        public FluentTwitter Send(string screenName, string text) {
            this.parameters["text"] = text;
            return this.Call("POST", "direct_messages/new", "user", screenName);
        }

        public FluentTwitter Since(long id) {
            this.parameters["since_id"] = id.ToString();
            return this;
        }

        private FluentTwitter Call(string method, string path, string name, string value) {
            this.method = method;
            this.path = path;
            if (name != null) {
                this.parameters[name] = value;
            }
            return this;
        }

        public void CallbackTo(Action<object, TwitterResult> callback) {
            this.callback = callback;
        }

        public void RequestAsync() {
            ThreadPool.QueueUserWorkItem(delegate { this.callback(this, this.Request()); });
        }

        public TwitterResult Request() {
            TwitterResult result = this.Fetch();
            for (int i = 0; i < this.retries; i++) {
                RetryOn outcome = result.IsNetworkError ? RetryOn.Exception
                    : result.IsFailWhale ? RetryOn.ApiFailWhale
                    : result.IsTwitterError ? RetryOn.Error : 0;
                if ((this.retryOn & outcome) == 0) {
                    break;
                }
                result = this.Fetch();
            }
            return result;
        }

        private TwitterResult Fetch() {
            string baseUrl = Environment.GetEnvironmentVariable("TWITTER_API_URL") ?? "http://twitter.com/";
            string query = string.Join("&", this.parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value ?? "")).ToArray());
            string url = baseUrl.TrimEnd('/') + "/" + this.path + ".xml" + (this.method == "GET" && query != "" ? "?" + query : "");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = this.method;
            request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(this.userName + ":" + this.password));
            try {
                if (this.method == "POST") {
                    byte[] body = Encoding.UTF8.GetBytes(query);
                    request.ContentType = "application/x-www-form-urlencoded";
                    using (Stream stream = request.GetRequestStream()) {
                        stream.Write(body, 0, body.Length);
                    }
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
                    return Read(response);
                }
            } catch (WebException e) when (e.Response != null) {
                using (HttpWebResponse response = (HttpWebResponse)e.Response) {
                    return Read(response);
                }
            } catch (WebException) {
                return new TwitterResult { IsNetworkError = true };
            }
        }

        private static TwitterResult Read(HttpWebResponse response) {
            int code = (int)response.StatusCode;
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8)) {
                return new TwitterResult {
                    Response = reader.ReadToEnd(),
                    Status = code + " " + response.StatusDescription,
                    IsFailWhale = code == 502 || code == 503,
                    IsTwitterError = code >= 400 && code != 502 && code != 503
                };
            }
        }
    }
}
