/*
 * Covers posting, the character counter, refreshing and the row commands of the timeline. Rows
 * turns each row into the screen name, a colon and the text, so whole lists compare at once.
 * Refreshed starts a program and waits for the three statuses of a first refresh.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dimebrain.TweetSharp.Fluent;
using Xunit;

namespace Hiwitt.Tests {
    public class TimelineTests {
        private static string[] Rows(App app) {
            return app.On(() => app.Get<ListView>("timeLine").Items.Cast<ListViewItem>().Select(i => i.Text + ": " + i.SubItems[1].Text).ToArray());
        }

        private static App Refreshed() {
            App app = new App();
            app.Click("menuItemUpdateTimeLine");
            app.Until(f => app.Get<ListView>("timeLine").Items.Count == 3);
            return app;
        }

        /// <summary>
        /// 140 minus the 7 typed characters leaves 133. After posting, the new status must be the
        /// top row of four and the box must be empty.
        /// </summary>
        [Fact]
        public void PostingCountsDownClearsTheBoxAndShowsTheStatusOnTop() {
            using (App app = new App()) {
                app.Do(() => app.Get<TextBox>("txtBoxStatus").Text = "テスト投稿です");
                app.Until(f => app.Get<LinkLabel>("labelLength").Text == "133" && app.Get<Button>("btnUpdate").Enabled);
                app.Do(() => app.Get<Button>("btnUpdate").PerformClick());
                app.Until(f => app.Get<ListView>("timeLine").Items.Count == 4);
                Assert.Equal("hiwitt: テスト投稿です", Rows(app)[0]);
                Assert.Equal("", app.On(() => app.Get<TextBox>("txtBoxStatus").Text));
            }
        }

        [Fact]
        public void CounterTurnsRedOver140AndClickingItClearsTheBox() {
            using (App app = new App()) {
                // 141 characters leave 140 − 141 = −1, shown as "-1" in red with the post button
                // disabled.
                app.Do(() => app.Get<TextBox>("txtBoxStatus").Text = new string('あ', 141));
                app.Until(f => app.Get<LinkLabel>("labelLength").Text == "-1");
                Assert.Equal(Color.Red, app.On(() => app.Get<LinkLabel>("labelLength").LinkColor));
                Assert.False(app.On(() => app.Get<Button>("btnUpdate").Enabled));
                // Raising OnClick on the counter is expected to clear the box and reset the count
                // to 140.
                app.Do(() => App.Raise(app.Get<LinkLabel>("labelLength"), "OnClick"));
                app.Until(f => app.Get<TextBox>("txtBoxStatus").Text == "" && app.Get<LinkLabel>("labelLength").Text == "140");
            }
        }

        [Fact]
        public void RefreshShowsNewestOnTopAndAddsOnlyNewerStatuses() {
            using (App app = Refreshed()) {
                // Rows are expected newest first.
                Assert.Equal(new[] { "carol: 札幌は雪です。", "hiwitt: ヒwittを作っています。", "alice: おはようございます。" }, Rows(app));
                // Posting as another account through the library, outside the program, puts one
                // new status on the server.
                FluentTwitter.CreateRequest().AuthenticateAs("alice", "alice-pass").Statuses().Update("新しいつぶやき").Request();
                app.Click("menuItemUpdateTimeLine");
                app.Until(f => app.Get<ListView>("timeLine").Items.Count == 4);
                Assert.Equal("alice: 新しいつぶやき", Rows(app)[0]);
                // Four distinct rows after the second refresh show that the earlier three were not
                // added again.
                Assert.Equal(4, Rows(app).Distinct().Count());
            }
        }

        [Fact]
        public void ActivatingARowShowsTheStatusDateAndText() {
            using (App app = Refreshed()) {
                app.Select("timeLine", "alice");
                app.Do(() => App.Raise(app.Get<ListView>("timeLine"), "OnItemActivate"));
                string[] box = App.CloseMessageBox();
                // Converted to local time as the program is expected to show it, so the check
                // holds in any time zone.
                string date = new DateTime(2010, 1, 10, 9, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
                Assert.Equal(new[] { "alice", date + "\nおはようございます。" }, box);
            }
        }

        [Fact]
        public void ReplyPutsTheScreenNameInTheStatusBox() {
            using (App app = Refreshed()) {
                app.Select("timeLine", "carol");
                app.Click("menuItemReply");
                // The reply prefix is "@", then the screen name, then one space.
                app.Until(f => app.Get<TextBox>("txtBoxStatus").Text == "@carol ");
            }
        }
    }
}
