/*
 * Drives the direct-message tab and the two follow lists that fill its recipient box, each test on
 * a fresh App with its own server. Actions go through App.Click or App.Do and are followed by
 * App.Until waits on the window thread. Each message box is answered with App.CloseMessageBox, and
 * the tests compare its caption and message. WithMessages hands back a program whose message list
 * already holds its two rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Dimebrain.TweetSharp.Extensions;
using Dimebrain.TweetSharp.Fluent;
using Xunit;

namespace Hiwitt.Tests {
    public class DirectMessageTests {
        /// <summary>
        /// Collects the first-column text of every row, top to bottom, in one read on the window
        /// thread.
        /// </summary>
        private static string[] Items(App app, string list) {
            return app.On(() => app.Get<ListView>(list).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        /// <summary>
        /// The tests built on this expect exactly two received messages for the account, so any
        /// other count makes Until time out.
        /// </summary>
        private static App WithMessages() {
            App app = new App();
            app.Click("menuItemUpdateDM");
            app.Until(f => app.Get<ListView>("dmList").Items.Count == 2);
            return app;
        }

        /// <summary>
        /// The wait also requires menuItemUpdate to be enabled again, taking that as the sign the
        /// follow refresh has finished before the lists are read.
        /// </summary>
        [Fact]
        public void FollowRefreshLoadsBothListsTheirCountsAndTheRecipients() {
            using (App app = new App()) {
                app.Click("menuItemUpdateFollow");
                app.Until(f => app.Get<ListView>("followingList").Items.Count == 2 && app.Get<MenuItem>("menuItemUpdate").Enabled);
                Assert.Equal(new[] { "alice", "carol" }, Items(app, "followingList"));
                Assert.Equal(new[] { "alice", "bob" }, Items(app, "followedList"));
                // One Invoke reads all five values at a single moment. They are both counts, the
                // two recipients, which match the following list, and tab 1 as the selected tab.
                Assert.Equal(new object[] { "2名", "2名", "alice", "carol", 1 }, app.On(() => new object[] {
                    app.Get<Label>("labelFollowing").Text, app.Get<Label>("labelFollowed").Text,
                    app.Get<ComboBox>("comboBoxDM").Items[0], app.Get<ComboBox>("comboBoxDM").Items[1], app.Get<TabControl>("tabControlMain").SelectedIndex }));
            }
        }

        /// <summary>
        /// Expects bob above alice, and the second column of a row to hold the message text. The
        /// tab caption should carry the count as DM(2), with tab 2 selected.
        /// </summary>
        [Fact]
        public void RefreshLoadsTheReceivedMessagesAndTheirCount() {
            using (App app = WithMessages()) {
                Assert.Equal(new[] { "bob", "alice" }, Items(app, "dmList"));
                Assert.Equal("明日の打ち合わせは10時からです。", app.On(() => app.Get<ListView>("dmList").Items[1].SubItems[1].Text));
                Assert.Equal("DM(2)", app.On(() => app.Get<TabPage>("tabPageDirectMessage").Text));
                Assert.Equal(2, app.On(() => app.Get<TabControl>("tabControlMain").SelectedIndex));
            }
        }

        [Fact]
        public void ActivatingAMessageShowsItsDateAndText() {
            using (App app = WithMessages()) {
                app.Select("dmList", "bob");
                // OnItemActivate is what a double-click or Enter on a selected row raises, so
                // raising it directly avoids real input.
                app.Do(() => App.Raise(app.Get<ListView>("dmList"), "OnItemActivate"));
                // The expected time is converted to local time here too, so the test passes in any
                // time zone: 10:00 UTC shows as 19:00 on a machine at UTC+9.
                string date = new DateTime(2010, 1, 12, 10, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
                Assert.Equal(new[] { "bob", date + "\nフォローありがとう!" }, App.CloseMessageBox());
            }
        }

        /// <summary>
        /// Recipients come only from a follow refresh, so the test runs one and waits for the two
        /// names before choosing one.
        /// </summary>
        [Fact]
        public void SendDeliversTheMessageAndClearsTheBox() {
            using (App app = new App()) {
                app.Click("menuItemUpdateFollow");
                app.Until(f => app.Get<ComboBox>("comboBoxDM").Items.Count == 2);
                app.Do(() => {
                    app.Get<TabControl>("tabControlMain").SelectedIndex = 2;
                    app.Get<ComboBox>("comboBoxDM").SelectedItem = "carol";
                    app.Get<TextBox>("txtBoxDM").Text = "こんにちは";
                });
                // The counter shows the characters left: 140 minus the 5 typed characters gives
                // 135. The wait also requires the send button to be enabled.
                app.Until(f => app.Get<LinkLabel>("labelDM").Text == "135" && app.Get<Button>("btnDMSend").Enabled);
                app.Do(() => app.Get<Button>("btnDMSend").PerformClick());
                Assert.Equal(new[] { "お知らせ", "carolさんにダイレクトメッセージを送りました。" }, App.CloseMessageBox());
                app.Until(f => app.Get<TextBox>("txtBoxDM").Text == "");
                // Reading the recipient's received messages through the library, logged in as that
                // account, checks delivery on the server rather than on the screen.
                var received = FluentTwitter.CreateRequest().AuthenticateAs("carol", "carol-pass").DirectMessages().Received().Request().AsDirectMessages();
                Assert.Contains(received, m => m.Sender.ScreenName == "hiwitt" && m.Text == "こんにちは");
            }
        }

        /// <summary>
        /// The first send has no recipient chosen, and only the start of that message is compared.
        /// The second adds a name straight into the box without a refresh and sends only spaces,
        /// which the test expects to be refused as empty.
        /// </summary>
        [Fact]
        public void SendRefusesAMissingRecipientAndAnEmptyText() {
            using (App app = new App()) {
                app.Do(() => {
                    app.Get<TabControl>("tabControlMain").SelectedIndex = 2;
                    app.Get<TextBox>("txtBoxDM").Text = "こんにちは";
                    app.Get<Button>("btnDMSend").PerformClick();
                });
                Assert.StartsWith("送り先を選択してください。", App.CloseMessageBox()[1]);
                app.Do(() => {
                    app.Get<ComboBox>("comboBoxDM").Items.Add("alice");
                    app.Get<ComboBox>("comboBoxDM").SelectedItem = "alice";
                    app.Get<TextBox>("txtBoxDM").Text = "  ";
                    app.Get<Button>("btnDMSend").PerformClick();
                });
                Assert.Equal(new[] { "エラー", "内容を入力してください!!" }, App.CloseMessageBox());
            }
        }

        /// <summary>
        /// Reply is expected to choose the sender and leave the text empty, while the other command
        /// also copies the message's text into the box.
        /// </summary>
        [Fact]
        public void ReplySetsTheRecipientAndReflectCopiesTheText() {
            using (App app = WithMessages()) {
                app.Select("dmList", "alice");
                app.Click("menuItemDMReply");
                app.Until(f => (string)app.Get<ComboBox>("comboBoxDM").SelectedItem == "alice" && app.Get<TextBox>("txtBoxDM").Text == "");
                // Select adds to the selection without clearing it, so the earlier row is
                // unselected first and bob is the only row the menu acts on.
                app.Do(() => app.Get<ListView>("dmList").SelectedItems.Clear());
                app.Select("dmList", "bob");
                app.Click("menuItemDMReflect");
                app.Until(f => (string)app.Get<ComboBox>("comboBoxDM").SelectedItem == "bob" && app.Get<TextBox>("txtBoxDM").Text == "フォローありがとう!");
            }
        }

        [Fact]
        public void DeleteAsksFirstThenRemovesTheMessage() {
            using (App app = WithMessages()) {
                app.Select("dmList", "bob");
                app.Click("menuItemDMDelete");
                // The first prompt is refused. The later checks, one confirmation, one notice and
                // one row left, show that only the confirmed delete removed a message.
                App.CloseMessageBox(DialogResult.No);
                app.Click("menuItemDMDelete");
                Assert.Equal("本当に削除しますか？", App.CloseMessageBox(DialogResult.Yes)[1]);
                Assert.Equal(new[] { "お知らせ", "削除しました。" }, App.CloseMessageBox());
                // The tab caption's count drops from DM(2) to DM(1) along with the row.
                app.Until(f => app.Get<TabPage>("tabPageDirectMessage").Text == "DM(1)");
                Assert.Equal(new[] { "alice" }, Items(app, "dmList"));
            }
        }
    }
}
