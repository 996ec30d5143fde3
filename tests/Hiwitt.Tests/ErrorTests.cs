/*
 * Checks that a rejected login and an unreachable server each end in an error box and leave the
 * refresh command enabled again.
 */
using System.Windows.Forms;
using Xunit;

namespace Hiwitt.Tests {
    public class ErrorTests {
        /// <summary>
        /// The box is expected to show the text the server sent with its rejection, not a fixed
        /// message.
        /// </summary>
        [Fact]
        public void WrongPasswordShowsTwittersError() {
            using (App app = new App("hiwitt", "wrong")) {
                app.Click("menuItemUpdateTimeLine");
                Assert.Equal(new[] { "エラー", "Could not authenticate you." }, App.CloseMessageBox());
                app.Until(f => app.Get<MenuItem>("menuItemUpdate").Enabled);
            }
        }

        /// <summary>
        /// With no server the request fails without any HTTP reply. The program's own network-error
        /// text is expected, with nothing added to the timeline.
        /// </summary>
        [Fact]
        public void ServerDownShowsTheNetworkError() {
            using (App app = new App(serverUp: false)) {
                app.Click("menuItemUpdateTimeLine");
                Assert.Equal(new[] { "エラー", "ネットワークエラー!" }, App.CloseMessageBox());
                app.Until(f => app.Get<MenuItem>("menuItemUpdate").Enabled && app.Get<ListView>("timeLine").Items.Count == 0);
            }
        }
    }
}
