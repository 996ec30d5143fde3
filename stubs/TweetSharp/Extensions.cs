// Stand-in for the TweetSharp library of 2010: reads Twitter's v1 XML replies into the model classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Dimebrain.TweetSharp.Model;

namespace Dimebrain.TweetSharp.Extensions {
    public static class TwitterResultExtensions {
        public static IEnumerable<TwitterStatus> AsStatuses(this TwitterResult result) {
            XElement root = Parse(result, "statuses");
            return root == null ? null : root.Elements("status").Select(e => new TwitterStatus {
                Id = (long)e.Element("id"),
                CreatedDate = ParseDate(e),
                Text = (string)e.Element("text"),
                User = ToUser(e.Element("user"))
            }).ToList();
        }

        public static TwitterUser AsUser(this TwitterResult result) {
            XElement root = Parse(result, "user");
            return root == null ? null : ToUser(root);
        }

        public static IEnumerable<TwitterUser> AsUsers(this TwitterResult result) {
            XElement root = Parse(result, "users");
            return root == null ? null : root.Elements("user").Select(ToUser).ToList();
        }

        public static IEnumerable<TwitterDirectMessage> AsDirectMessages(this TwitterResult result) {
            XElement root = Parse(result, "direct-messages");
            return root == null ? null : root.Elements("direct_message").Select(e => new TwitterDirectMessage {
                Id = (long)e.Element("id"),
                CreatedDate = ParseDate(e),
                Text = (string)e.Element("text"),
                Sender = ToUser(e.Element("sender"))
            }).ToList();
        }

        public static TwitterError AsError(this TwitterResult result) {
            if (!result.IsFailWhale && !result.IsTwitterError) {
                return null;
            }
            XElement root = Parse(result, "hash");
            return new TwitterError { ErrorMessage = root == null ? result.Status : (string)root.Element("error") };
        }

        private static XElement Parse(TwitterResult result, string rootName) {
            try {
                XElement root = XElement.Parse(result.Response);
                return root.Name == rootName ? root : null;
            } catch {
                return null;
            }
        }

        private static DateTime ParseDate(XElement e) {
            return DateTime.ParseExact((string)e.Element("created_at"), "ddd MMM dd HH:mm:ss '+0000' yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
        }

        private static TwitterUser ToUser(XElement e) {
            bool following;
            return new TwitterUser {
                ScreenName = (string)e.Element("screen_name"),
                Name = (string)e.Element("name"),
                Location = (string)e.Element("location"),
                Description = (string)e.Element("description"),
                ProfileImageUrl = (string)e.Element("profile_image_url"),
                IsFollowing = bool.TryParse((string)e.Element("following"), out following) ? following : (bool?)null
            };
        }
    }
}
