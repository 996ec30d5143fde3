/*
 * Covers the login window, settings kept across restarts, the version box and the exit command.
 * Several tests run two Apps one after the other. The first exits through the menu so the settings
 * are saved, and the second starts with a null id so it reads that file instead of one written
 * fresh.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Hiwitt.Tests {
    public class MenuTests {
        /// <summary>
        /// Fills and submits the login window in a single Invoke on its thread, where the indexer
        /// finds each control by Name among the window's direct children.
        /// </summary>
        private static void FillLogin(string id, string password) {
            Form login = App.WaitForForm("LoginForm");
            login.Invoke(new MethodInvoker(() => {
                login.Controls["txtBoxID"].Text = id;
                login.Controls["txtBoxPassword"].Text = password;
                ((Button)login.Controls["btnOK"]).PerformClick();
            }));
        }

        [Fact]
        public void FirstStartAsksForTheAccountAndTheNextStartKeepsIt() {
            // Deleting the file and passing a null id, which writes none, gives a first start,
            // where the login window is expected before the main one.
            File.Delete(App.SettingsFile);
            using (App app = new App(null)) {
                FillLogin("hiwitt", "hiwitt-pass");
                app.WaitForMain();
                // 105 and 360 are OptionData's initial widths, expected when no saved widths
                // exist.
                Assert.Equal(new[] { 105, 360 }, app.On(() => app.Get<ListView>("timeLine").Columns.Cast<ColumnHeader>().Select(c => c.Width).ToArray()));
                app.Exit();
            }
            string saved = File.ReadAllText(App.SettingsFile);
            Assert.Contains("<TwitterID>hiwitt</TwitterID>", saved);
            // Only the encrypted form of the password may be written, so the plain text must be
            // absent.
            Assert.DoesNotContain("hiwitt-pass", saved);
            using (App app = new App(null)) {
                app.WaitForMain();
                // The saved account should now be used without the login window, and a working
                // refresh shows the password read back from the file still logs in.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "LoginForm");
                app.Click("menuItemUpdateTimeLine");
                app.Until(f => app.Get<ListView>("timeLine").Items.Count > 0);
            }
        }

        [Fact]
        public void AccountSettingsChangeTheAccountInUseAndSaved() {
            using (App app = new App()) {
                app.Click("menuItemAccount");
                Form login = App.WaitForForm("LoginForm");
                // The login window is expected to open prefilled with the account in use.
                Assert.Equal("hiwitt", (string)login.Invoke(new System.Func<string>(() => login.Controls["txtBoxID"].Text)));
                FillLogin("alice", "alice-pass");
                app.Click("menuItemUpdateTimeLine");
                app.Until(f => app.Get<ListView>("timeLine").Items.Count == 2);
                // After switching, a refresh under the new account is expected to give two rows,
                // with hiwitt's status on top.
                Assert.Equal("hiwitt", app.On(() => app.Get<ListView>("timeLine").Items[0].Text));
                app.Exit();
            }
            Assert.Contains("<TwitterID>alice</TwitterID>", File.ReadAllText(App.SettingsFile));
        }

        [Fact]
        public void VersionShowsTheVersionBox() {
            using (App app = new App()) {
                app.Click("menuItemVersion");
                string[] box = App.CloseMessageBox();
                Assert.Equal("情報", box[0]);
                Assert.StartsWith("ヒwitt beta1\n", box[1]);
            }
        }

        [Fact]
        public void ExitSavesTheColumnWidthsThatTheNextStartShows() {
            using (App app = new App()) {
                // Widths set on the window thread act as a user dragging the column edges.
                app.Do(() => {
                    app.Get<ListView>("timeLine").Columns[0].Width = 150;
                    app.Get<ListView>("timeLine").Columns[1].Width = 280;
                });
                app.Exit();
            }
            // A null id keeps the file the exit just saved. The default App would overwrite it
            // with new OptionData, resetting the widths to 105 and 360.
            using (App app = new App(null)) {
                app.WaitForMain();
                Assert.Equal(new[] { 150, 280 }, app.On(() => app.Get<ListView>("timeLine").Columns.Cast<ColumnHeader>().Select(c => c.Width).ToArray()));
            }
        }
    }
}
