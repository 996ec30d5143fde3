/*
 * Opens the profile tab from each list that offers it and checks the shown fields and the follow
 * link. WaitForProfile is the common wait. It treats the screen-name box showing the user and the
 * profile command being enabled again as the sign the load has ended, then expects tab 3 to be
 * selected.
 */
using System.Windows.Forms;
using Xunit;

namespace Hiwitt.Tests {
    public class ProfileTests {
        private static void WaitForProfile(App app, string screenName) {
            app.Until(f => app.Get<TextBox>("txtBoxProfileScreenName").Text == screenName && app.Get<MenuItem>("menuItemProfile").Enabled);
            Assert.Equal(3, app.On(() => app.Get<TabControl>("tabControlMain").SelectedIndex));
        }

        [Fact]
        public void ProfileFromTheTimelineShowsTheUser() {
            using (App app = new App()) {
                app.Click("menuItemUpdateTimeLine");
                app.Until(f => app.Get<ListView>("timeLine").Items.Count == 3);
                app.Select("timeLine", "carol");
                app.Click("menuItemProfile");
                WaitForProfile(app, "carol");
                // Width 158 is read from the loaded picture, so the image must have been fetched.
                // A disabled link with the following caption means the account already follows
                // this user.
                Assert.Equal(new object[] { "Carol", "札幌", "Carolです。", 158, false, "フォロー中" }, app.On(() => new object[] {
                    app.Get<TextBox>("txtBoxProfileName").Text, app.Get<TextBox>("txtBoxLocation").Text, app.Get<TextBox>("txtBoxBiography").Text,
                    app.Get<PictureBox>("userImage").Image.Width, app.Get<LinkLabel>("labelFollow").Enabled, app.Get<LinkLabel>("labelFollow").Text }));
            }
        }

        /// <summary>
        /// Each profile must finish loading before the next list is used, since every wait checks a
        /// different screen name.
        /// </summary>
        [Fact]
        public void ProfileFromTheFollowListsAndADirectMessage() {
            using (App app = new App()) {
                app.Click("menuItemUpdateFollow");
                app.Until(f => app.Get<ListView>("followingList").Items.Count == 2);
                app.Select("followingList", "carol");
                app.Click("menuItemFollowingProfile");
                WaitForProfile(app, "carol");
                app.Select("followedList", "bob");
                app.Click("menuItemFollowedProfile");
                WaitForProfile(app, "bob");
                app.Click("menuItemUpdateDM");
                app.Until(f => app.Get<ListView>("dmList").Items.Count == 2);
                app.Select("dmList", "alice");
                app.Click("menuItemDMProfile");
                WaitForProfile(app, "alice");
            }
        }

        [Fact]
        public void FollowLinkFollowsTheUser() {
            using (App app = new App()) {
                app.Click("menuItemUpdateFollow");
                app.Until(f => app.Get<ListView>("followedList").Items.Count == 2);
                app.Select("followedList", "bob");
                app.Click("menuItemFollowedProfile");
                WaitForProfile(app, "bob");
                // Before the click the link must be enabled and offer to follow, since bob is in
                // the followers list but not in the following list.
                Assert.True(app.On(() => app.Get<LinkLabel>("labelFollow").Enabled && app.Get<LinkLabel>("labelFollow").Text == "フォローする"));
                app.Do(() => App.Raise(app.Get<LinkLabel>("labelFollow"), "OnClick"));
                Assert.Equal(new[] { "お知らせ", "フォローしました。" }, App.CloseMessageBox());
                app.Until(f => !app.Get<LinkLabel>("labelFollow").Enabled && app.Get<LinkLabel>("labelFollow").Text == "フォロー中");
                app.Click("menuItemUpdateFollow");
                // After a fresh follow refresh, the following count is expected to rise from 2名 to
                // 3名.
                app.Until(f => app.Get<Label>("labelFollowing").Text == "3名");
            }
        }
    }
}
