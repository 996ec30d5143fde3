// Stand-in for Twitter's server of 2010 (its v1 REST API is gone): the paths that Hiwitt calls, on
// 127.0.0.1 at the port given on the command line, with Basic authentication against the accounts of
// twitter-data.xml. Its state is kept in memory, seeded from that file; profile pictures are blank images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace TwitterServer {
    public class Server {
        private readonly HttpListener listener = new HttpListener();
        private readonly XElement data;

        public Server(int port) {
            this.data = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "twitter-data.xml"));
            this.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args) {
            new Server(int.Parse(args[0])).Start();
            Console.WriteLine("Twitter stand-in on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start() {
            this.listener.Start();
            new Thread(this.Loop) { IsBackground = true }.Start();
        }

        public void Stop() {
            this.listener.Close();
        }

        private void Loop() {
            while (true) {
                HttpListenerContext context;
                try {
                    context = this.listener.GetContext();
                } catch {
                    return;
                }
                this.Handle(context);
            }
        }

        private void Handle(HttpListenerContext context) {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.TrimStart('/');
            byte[] body;
            if (path.StartsWith("images/")) {
                using (Bitmap blank = new Bitmap(48, 48))
                using (MemoryStream ms = new MemoryStream()) {
                    Graphics.FromImage(blank).Clear(Color.White);
                    blank.Save(ms, ImageFormat.Png);
                    body = ms.ToArray();
                }
                context.Response.ContentType = "image/png";
            } else {
                XElement reply;
                try {
                    reply = this.Answer(path, ReadArguments(request), this.Authenticate(request), "http://" + request.Url.Authority + "/images/");
                } catch (Exception e) {
                    context.Response.StatusCode = e is ApiError ? ((ApiError)e).Code : 400;
                    reply = new XElement("hash", new XElement("request", "/" + path), new XElement("error", e.Message));
                }
                body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + reply);
                context.Response.ContentType = "application/xml; charset=utf-8";
            }
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private XElement Answer(string path, Dictionary<string, string> args, string me, string images) {
            // Every path except images/ needs valid Basic credentials here, unlike Twitter, which
            // answered users/show without authentication.
            if (me == null) {
                throw new ApiError(401, "Could not authenticate you.");
            }
            switch (path) {
                case "statuses/update.xml":
                    // Stores status text of any length, unlike Twitter, which limited statuses to
                    // 140 characters.
                    XElement status = new XElement("status", new XAttribute("id", this.NextId("status")), new XAttribute("user", me),
                        new XAttribute("created_at", DateTime.UtcNow), args["status"]);
                    this.data.Add(status);
                    return this.StatusXml(status, me, images);
                case "statuses/home_timeline.xml":
                    // Ignores count, max_id and page and always returns at most the 20 newest,
                    // while Twitter's home_timeline honoured those arguments.
                    long since = args.ContainsKey("since_id") ? long.Parse(args["since_id"]) : 0;
                    return new XElement("statuses", new XAttribute("type", "array"), this.data.Elements("status")
                        .Where(s => ((string)s.Attribute("user") == me || this.Follows(me, (string)s.Attribute("user"))) && (long)s.Attribute("id") > since)
                        .OrderByDescending(s => (long)s.Attribute("id")).Take(20).Select(s => this.StatusXml(s, me, images)));
                case "users/show.xml":
                    return this.UserXml(this.FindUser(args["screen_name"]), me, images, "user");
                case "statuses/followers.xml":
                    // Followers and friends come whole in one reply here, unlike Twitter, which
                    // paged them 100 at a time.
                    return this.UsersXml(this.data.Elements("follow").Where(f => (string)f.Attribute("to") == me).Select(f => (string)f.Attribute("from")), me, images);
                case "statuses/friends.xml":
                    return this.UsersXml(this.data.Elements("follow").Where(f => (string)f.Attribute("from") == me).Select(f => (string)f.Attribute("to")), me, images);
                case "friendships/create.xml":
                    XElement friend = this.FindUser(args["screen_name"]);
                    if (this.Follows(me, args["screen_name"])) {
                        throw new ApiError(403, "Could not follow user: " + args["screen_name"] + " is already on your list.");
                    }
                    this.data.Add(new XElement("follow", new XAttribute("from", me), new XAttribute("to", args["screen_name"])));
                    return this.UserXml(friend, me, images, "user");
                case "direct_messages.xml":
                    // Returns every received message, unlike Twitter, which gave 20 per page by
                    // default.
                    return new XElement("direct-messages", new XAttribute("type", "array"), this.data.Elements("direct_message")
                        .Where(m => (string)m.Attribute("recipient") == me)
                        .OrderByDescending(m => (long)m.Attribute("id")).Select(m => this.MessageXml(m, me, images)));
                case "direct_messages/new.xml":
                    // Sends to any existing user, unlike Twitter, which refused with 403 unless
                    // the recipient followed the sender.
                    XElement message = new XElement("direct_message", new XAttribute("id", this.NextId("direct_message")), new XAttribute("sender", me),
                        new XAttribute("recipient", (string)this.FindUser(args["user"]).Attribute("screen_name")), new XAttribute("created_at", DateTime.UtcNow), args["text"]);
                    this.data.Add(message);
                    return this.MessageXml(message, me, images);
            }
            if (path.StartsWith("direct_messages/destroy/")) {
                XElement message = this.data.Elements("direct_message").FirstOrDefault(m => path == "direct_messages/destroy/" + (string)m.Attribute("id") + ".xml"
                    && ((string)m.Attribute("recipient") == me || (string)m.Attribute("sender") == me));
                if (message == null) {
                    throw new ApiError(404, "No direct message with that ID found.");
                }
                message.Remove();
                return this.MessageXml(message, me, images);
            }
            throw new ApiError(404, "Not found");
        }

        private static Dictionary<string, string> ReadArguments(HttpListenerRequest request) {
            string text = request.Url.Query.TrimStart('?');
            if (request.HasEntityBody) {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
                    text += "&" + reader.ReadToEnd();
                }
            }
            Dictionary<string, string> args = new Dictionary<string, string>();
            foreach (string pair in text.Split('&')) {
                int equals = pair.IndexOf('=');
                if (equals > 0) {
                    args[Uri.UnescapeDataString(pair.Substring(0, equals))] = Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
                }
            }
            return args;
        }

        private string Authenticate(HttpListenerRequest request) {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ")) {
                return null;
            }
            string[] pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
            XElement user = this.data.Elements("user").FirstOrDefault(u => (string)u.Attribute("screen_name") == pair[0] && (string)u.Attribute("password") == pair[1]);
            return user == null ? null : pair[0];
        }

        private XElement FindUser(string screenName) {
            XElement user = this.data.Elements("user").FirstOrDefault(u => (string)u.Attribute("screen_name") == screenName);
            if (user == null) {
                throw new ApiError(404, "Not found");
            }
            return user;
        }

        private bool Follows(string from, string to) {
            return this.data.Elements("follow").Any(f => (string)f.Attribute("from") == from && (string)f.Attribute("to") == to);
        }

        private long NextId(string kind) {
            return this.data.Elements(kind).Select(e => (long)e.Attribute("id")).DefaultIfEmpty().Max() + 1;
        }

        private static string Date(XElement e) {
            return ((DateTime)e.Attribute("created_at")).ToUniversalTime().ToString("ddd MMM dd HH:mm:ss '+0000' yyyy", CultureInfo.InvariantCulture);
        }

        private XElement UserXml(XElement user, string me, string images, string name) {
            string screenName = (string)user.Attribute("screen_name");
            return new XElement(name,
                new XElement("name", (string)user.Attribute("name")),
                new XElement("screen_name", screenName),
                new XElement("location", (string)user.Attribute("location")),
                new XElement("description", (string)user.Attribute("description")),
                new XElement("profile_image_url", images + screenName + ".png"),
                new XElement("following", this.Follows(me, screenName) ? "true" : "false"));
        }

        private XElement UsersXml(IEnumerable<string> screenNames, string me, string images) {
            return new XElement("users", new XAttribute("type", "array"), screenNames.Select(n => this.UserXml(this.FindUser(n), me, images, "user")));
        }

        private XElement StatusXml(XElement status, string me, string images) {
            // Carries only four fields, unlike Twitter's status, which also held source, truncated
            // and reply fields among others; users likewise lack an id and counts.
            return new XElement("status",
                new XElement("created_at", Date(status)),
                new XElement("id", (long)status.Attribute("id")),
                new XElement("text", status.Value),
                this.UserXml(this.FindUser((string)status.Attribute("user")), me, images, "user"));
        }

        private XElement MessageXml(XElement message, string me, string images) {
            return new XElement("direct_message",
                new XElement("id", (long)message.Attribute("id")),
                new XElement("text", message.Value),
                new XElement("created_at", Date(message)),
                this.UserXml(this.FindUser((string)message.Attribute("sender")), me, images, "sender"));
        }

        private class ApiError : Exception {
            public readonly int Code;

            public ApiError(int code, string message) : base(message) {
                this.Code = code;
            }
        }
    }
}
