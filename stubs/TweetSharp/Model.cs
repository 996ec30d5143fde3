// Stand-in for the TweetSharp library of 2010: the model classes that Hiwitt's MainForm reads.
using System;

namespace Dimebrain.TweetSharp.Model {
    public class TwitterResult {
        public bool IsFailWhale { get; internal set; }
        public bool IsTwitterError { get; internal set; }
        public bool IsNetworkError { get; internal set; }
        internal string Response { get; set; }
        internal string Status { get; set; }
    }

    public class TwitterUser {
        public string ScreenName { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public string ProfileImageUrl { get; set; }
        public bool? IsFollowing { get; set; }
    }

    public class TwitterStatus {
        public long Id { get; set; }
        public DateTime CreatedDate { get; set; }
        public string Text { get; set; }
        public TwitterUser User { get; set; }
    }

    public class TwitterDirectMessage {
        public long Id { get; set; }
        public DateTime CreatedDate { get; set; }
        public string Text { get; set; }
        public TwitterUser Sender { get; set; }
    }

    public class TwitterError {
        public string ErrorMessage { get; set; }
    }
}
