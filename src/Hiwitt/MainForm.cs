/*
 * Main window of a Twitter client built on TweetSharp's fluent request API. At load it reads saved
 * settings from XML, or shows the login dialog when none exist, and at close it writes them back
 * with the timeline column widths. Network work in the handlers below shares one pattern: a
 * request authenticated with the stored ID and password, with automatic retries on exceptions,
 * fail-whale responses and errors, and a count of 5. Asynchronous requests report to callbacks
 * that run off the UI thread, so they wrap all control changes in Invoke. Posting a status runs on
 * its own thread, hands the text over through CommonDataHost.Data, and always ends in a timeline
 * refresh whose callback clears the busy flag and re-enables the controls. Refreshing the follow
 * lists chains two requests, followers then friends, and the four profile menu items share one
 * callback and stay disabled while a lookup runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using Hiwitt.Utilities;
using Hiwitt.Forms;
using System.Threading;
using Dimebrain.TweetSharp.Fluent;
using Dimebrain.TweetSharp.Extensions;
namespace Hiwitt {
    /// <summary>
    /// The tabs are added in this order: 0 home, 1 follow lists, 2 direct messages, 3 profile, 4
    /// search. The handlers switch tabs by these SelectedIndex numbers, so reordering the tabs in
    /// InitializeComponent changes which page they open.
    /// </summary>
    public class MainForm : Form {
        /// <summary>
        /// Filled in MainForm_Load and saved in MainForm_Closing. Its ID and password authenticate
        /// every request here, and it holds the two timeline column widths.
        /// </summary>
        private OptionData optionData;
        /// <summary>
        /// Replaced on each successful timeline fetch by that batch alone, sorted oldest first. The
        /// accumulated timeline lives only in the timeLine list view.
        /// </summary>
        private List<Dimebrain.TweetSharp.Model.TwitterStatus> statuses;
        /// <summary>
        /// Largest status id seen so far. It stays null until the first successful fetch, and after
        /// that it is passed to Since so that later fetches ask only for newer statuses. For
        /// example, after a batch with ids 10 to 15 it holds 15.
        /// </summary>
        private long? lastStatus;
        /// <summary>
        /// A new thread is created on each post click and runs StatusUpdate, so the blocking post
        /// request stays off the UI thread.
        /// </summary>
        private Thread updateThread;
        /// <summary>
        /// Set when a post or timeline fetch starts and cleared only at the end of
        /// GetHomeTimelineCallback. While it is true, UpdateStatusButton keeps the post button
        /// disabled and clicks on the counter label are ignored.
        /// </summary>
        private bool isUpdatingTimeLine;
        private System.Windows.Forms.MainMenu mainMenu1;
        private MenuItem menuItemSetting;
        private MenuItem menuItemUpdate;
        private TabControl tabControlMain;
        private TabPage tabPageMain;
        private TabPage tabPageFollwerList;
        private Button btnUpdate;
        private TextBox txtBoxStatus;
        /// <summary>
        /// Maximum number of rows kept in the timeline list. After each fetch the extra rows are
        /// removed from the bottom, where the oldest statuses sit.
        /// </summary>
        private int TIMELINE_MAX = 100;
        private MenuItem menuItemExit;
        private MenuItem menuItemAccount;
        private TabPage tabPageDirectMessage;
        private ListView timeLine;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private LinkLabel labelLength;
        private ContextMenu timeLineMenu;
        private MenuItem menuItemFollow;
        private ListView followingList;
        private TabPage tabPageProfile;
        private MenuItem menuItemProfile;
        private TextBox txtBoxProfileName;
        private Label label2;
        private PictureBox userImage;
        private MenuItem menuItemReply;
        private MenuItem menuItem6;
        private MenuItem menuItemUpdateTimeLine;
        private MenuItem menuItemUpdateDM;
        private MenuItem menuItemUpdateFollow;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private ListView followedList;
        /// <summary>
        /// Designer component container, released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TabPage tabPageSearch;
        private Label label3;
        private Label label1;
        private TextBox txtBoxBiography;
        private TextBox txtBoxLocation;
        private Label label4;
        private LinkLabel labelFollow;
        private ComboBox comboBoxDM;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private ContextMenu followedMenu;
        private MenuItem menuItemFollowedBlock;
        private MenuItem menuItem5;
        private MenuItem menuItemFollowedProfile;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private TextBox txtBoxDM;
        private ContextMenu folloingMenu;
        private MenuItem menuItemFollowingProfile;
        private MenuItem menuItem1;
        private TextBox txtBoxProfileScreenName;
        private LinkLabel labelDM;
        private MenuItem menuItemVersion;
        private ListView dmList;
        private Button btnDMSend;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private ContextMenu dmMenu;
        private MenuItem menuItemDMReply;
        private MenuItem menuItemDMDelete;
        private MenuItem menuItem8;
        private MenuItem menuItemDMProfile;
        private MenuItem menuItemDMReflect;
        private Label labelFollowed;
        private Label labelFollowing;

        /// <summary>
        /// Only builds the controls. optionData stays null until MainForm_Load runs.
        /// </summary>
        public MainForm() {
            this.InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e) {
            // A null result means no settings were loaded. In that case a new OptionData is
            // created and handed to the login dialog, which is shown modally before the column
            // widths are read from it.
            this.optionData = SerializeHelper.LoadObjectXML();
            if (this.optionData == null) {
                this.optionData = new OptionData();
                LoginForm frm = new LoginForm(this.optionData);
                frm.ShowDialog();
            }
            // Restores the column widths that MainForm_Closing stored on the last exit.
            this.timeLine.Columns[0].Width = this.optionData.TimeLineColumn1;
            this.timeLine.Columns[1].Width = this.optionData.TimeLineColumn2;
        }

        private void menuItemExit_Click(object sender, EventArgs e) {
            base.Close();
        }

        private void txtBoxStatus_TextChanged(object sender, EventArgs e) {
            this.UpdateStatusButton();
        }

        /// <summary>
        /// Refreshes the remaining-character counter and the post button, unless a post or refresh
        /// is in progress, in which case it only forces the button off. The count uses trimmed
        /// text, so surrounding whitespace is free: 150 visible characters give -10, a red counter
        /// and a disabled button.
        /// </summary>
        private void UpdateStatusButton() {
            if (this.isUpdatingTimeLine) {
                this.btnUpdate.Enabled = false;
            } else {
                // Remaining characters out of 140. For example, "hello" followed by three spaces
                // trims to 5 characters, which leaves 135.
                int length = 140 - this.txtBoxStatus.Text.Trim().Length;
                this.labelLength.Text = length.ToString();
                if (length < 0) {
                    this.labelLength.LinkColor = Color.Red;
                    this.btnUpdate.Enabled = false;
                } else {
                    this.labelLength.LinkColor = Color.Gray;
                    // At exactly 140 (empty or whitespace-only text) the button's state is left as
                    // it is rather than enabled.
                    if (length != 140) {
                        this.btnUpdate.Enabled = true;
                    }
                }
            }
        }

        private void menuItemAccount_Click(object sender, EventArgs e) {
            LoginForm frm = new LoginForm(this.optionData);
            frm.ShowDialog();
        }

        /// <summary>
        /// Locks the post controls, sets the busy flag, and starts the worker thread. Nothing here
        /// unlocks them; GetHomeTimelineCallback does that once the follow-up timeline refresh
        /// finishes.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e) {
            this.menuItemUpdate.Enabled = false;
            this.btnUpdate.Enabled = false;
            this.txtBoxStatus.ReadOnly = true;
            // The worker reads the text from this shared slot rather than from the text box.
            CommonDataHost.Data = this.txtBoxStatus.Text;
            this.isUpdatingTimeLine = true;
            this.updateThread = new Thread(new ThreadStart(this.StatusUpdate));
            this.updateThread.Start();
        }

        /// <summary>
        /// Runs on updateThread with a synchronous Request. The outcome is shown through Invoke on
        /// the UI thread, and only a success clears the shared slot and the text box, so a failed
        /// post keeps the draft. Afterwards a timeline refresh starts whatever the outcome.
        /// </summary>
        private void StatusUpdate() {
            // The same request set-up appears in each network handler in this class: stored
            // credentials plus automatic retries on the three listed conditions, with a count of
            // 5.
            var updater = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
            .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
            .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
            .Statuses().Update((string)CommonDataHost.Data);
            Dimebrain.TweetSharp.Model.TwitterResult result;
            try {
                result = updater.Request();
            } catch {
                result = null;
            }
            Action callback = delegate {
                if (result == null) {
                    MessageBox.Show("ネットワークエラー! (接続)", "エラー");    
                } else if (result.IsFailWhale || result.IsTwitterError) {
                    MessageBox.Show(result.AsError().ErrorMessage, "エラー");
                } else if (result.IsNetworkError) {
                    MessageBox.Show("ネットワークエラー!", "エラー");
                } else {
                    CommonDataHost.Data = null;
                    txtBoxStatus.Text = "";
                }
            };
            // Invoke waits until the UI thread has run the callback, including any modal message
            // box, before the refresh below starts.
            Invoke(callback);
            // Its callback is what sets isUpdatingTimeLine back to false and restores the post
            // button, the text box and the update menu.
            this.UpdateTimeLine();
        }

        /// <summary>
        /// Shows errorString in a message box with an OK button and an exclamation icon.
        /// </summary>
        private void UpdateError(string errorString) {
            MessageBox.Show(errorString, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Disables the post button and the update menu for the duration of the fetch;
        /// GetHomeTimelineCallback re-enables them.
        /// </summary>
        private void menuItemUpdateTimeLine_Click(object sender, EventArgs e) {
            this.btnUpdate.Enabled = false;
            this.menuItemUpdate.Enabled = false;
            this.UpdateTimeLine();
        }

        /// <summary>
        /// Mirrors the busy flag onto the update menu: disabled while a post or fetch runs, enabled
        /// otherwise.
        /// </summary>
        private void UpdateMenuItem() {
            if (this.isUpdatingTimeLine) {
                this.menuItemUpdate.Enabled = false;
            } else {
                this.menuItemUpdate.Enabled = true;
            }
        }

        /// <summary>
        /// Sets the busy flag and starts an asynchronous home-timeline request, with results
        /// delivered to GetHomeTimelineCallback.
        /// </summary>
        private void UpdateTimeLine() {
            this.isUpdatingTimeLine = true;
            var timeLine = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
                .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
                .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
                .Statuses().OnHomeTimeline();
            // On the first fetch there is no Since value, so the request is for the default home
            // timeline.
            if (this.lastStatus.HasValue) {
                timeLine.Since(this.lastStatus.Value);
            }
            timeLine.CallbackTo(GetHomeTimelineCallback);
            timeLine.RequestAsync();
        }

        /// <summary>
        /// Runs off the UI thread, so all list and control work happens inside Invoke. After any of
        /// the three error messages, or after a successful merge, the closing lines clear the busy
        /// flag and restore the post controls and the update menu.
        /// </summary>
        private void GetHomeTimelineCallback(object s, Dimebrain.TweetSharp.Model.TwitterResult result) {
            Action callback = delegate() {
                if (result.IsFailWhale || result.IsTwitterError) {
                    MessageBox.Show(result.AsError().ErrorMessage, "エラー");
                } else if (result.IsNetworkError) {
                    MessageBox.Show("ネットワークエラー!", "エラー");
                } else if (result.AsStatuses() == null) {
                    MessageBox.Show("ネットワークエラー! (NULL)", "エラー");
                } else {
                    this.statuses = result.AsStatuses().ToList();
                    // Orders statuses oldest first by returning the creation-time difference in
                    // rounded seconds. For example, if one is 90.4 seconds newer than two, the
                    // result is 90, a positive value, so one sorts after two.
                    Comparison<Dimebrain.TweetSharp.Model.TwitterStatus> comparison = delegate(Dimebrain.TweetSharp.Model.TwitterStatus one, Dimebrain.TweetSharp.Model.TwitterStatus two) {
                        return (int)Math.Round((one.CreatedDate - two.CreatedDate).TotalSeconds, 0);
                    };
                    // Ascending order is what makes the inserts at index 0 below leave the newest
                    // status at the top.
                    this.statuses.Sort(comparison);
                    // Starting from 0 on the first fetch gives Math.Max a value to compare
                    // against.
                    this.lastStatus = this.lastStatus ?? 0L;
                    foreach (Dimebrain.TweetSharp.Model.TwitterStatus status in this.statuses) {
                        ListViewItem item = new ListViewItem(status.User.ScreenName);
                        item.Tag = status;
                        item.SubItems.Add(status.Text);
                        // Each insert goes to the top and pushes the earlier rows down. Statuses
                        // at times 1, 2 and 3, inserted in that order, end up as rows 3, 2, 1
                        // above the rows that were already there.
                        this.timeLine.Items.Insert(0, item);
                        // Keeps the largest id across this batch and all earlier ones, for the
                        // next Since.
                        this.lastStatus = Math.Max(this.lastStatus.Value, status.Id);
                    }
                    // Trims from the bottom, which holds the oldest rows. With 120 rows and a
                    // limit of 100, the last 20 are removed.
                    while (this.timeLine.Items.Count > this.TIMELINE_MAX) {
                        this.timeLine.Items.RemoveAt(this.timeLine.Items.Count - 1);
                    }
                }
                this.isUpdatingTimeLine = false;
                this.txtBoxStatus.ReadOnly = false;
                this.UpdateMenuItem();
                this.UpdateStatusButton();
                this.menuItemUpdate.Enabled = true;
            };
            Invoke(callback);
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Up) {
            }
            if (e.KeyCode == Keys.Down) {
            }
            if (e.KeyCode == Keys.Left) {
            }
            if (e.KeyCode == Keys.Right) {
            }
            if (e.KeyCode == Keys.Return) {
            }
        }

        /// <summary>
        /// Copies the current column widths into optionData and writes it to XML, so MainForm_Load
        /// can restore both the widths and the credentials at the next start.
        /// </summary>
        private void MainForm_Closing(object sender, CancelEventArgs e) {
            this.optionData.TimeLineColumn1 = this.timeLine.Columns[0].Width;
            this.optionData.TimeLineColumn2 = this.timeLine.Columns[1].Width;
            SerializeHelper.SaveObjectXML(this.optionData);

        }

        /// <summary>
        /// Shows the activated status's creation time and text in a box titled with the author's
        /// screen name. It reads the first selected index and the TwitterStatus placed in Tag by
        /// GetHomeTimelineCallback.
        /// </summary>
        private void timeLine_ItemActivate(object sender, EventArgs e) {
            ListView lst = (ListView)sender;
            ListViewItem item = lst.Items[lst.SelectedIndices[0]];
            Dimebrain.TweetSharp.Model.TwitterStatus status = (Dimebrain.TweetSharp.Model.TwitterStatus)item.Tag;
            MessageBox.Show(status.CreatedDate.ToString("yyyy/MM/dd HH:mm:ss") + "\n" + status.Text, status.User.ScreenName);
        }

        /// <summary>
        /// Clicking the counter clears the draft and focuses the box, except while a post or
        /// refresh runs, when the box is read-only.
        /// </summary>
        private void labelLength_Click(object sender, EventArgs e) {
            if (!this.isUpdatingTimeLine) {
                this.txtBoxStatus.Text = "";
                this.txtBoxStatus.Focus();
            }
        }

        /// <summary>
        /// Looks up the profile of the selected status's author. All four profile menu items are
        /// disabled until GetProfile re-enables them, which allows one lookup at a time. It then
        /// switches to the profile tab (index 3) and shows a loading placeholder.
        /// </summary>
        private void menuItemProfile_Click(object sender, EventArgs e) {
            if (this.timeLine.SelectedIndices.Count == 0) { return; }

            ListViewItem item = this.timeLine.Items[this.timeLine.SelectedIndices[0]];
            Dimebrain.TweetSharp.Model.TwitterStatus status = (Dimebrain.TweetSharp.Model.TwitterStatus)item.Tag;
            this.menuItemDMProfile.Enabled = false;
            this.menuItemFollowingProfile.Enabled = false;
            this.menuItemProfile.Enabled = false;
            this.menuItemFollowedProfile.Enabled = false;
            this.tabControlMain.SelectedIndex = 3;
            var profileReq = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
                .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
                .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
                .Users().ShowProfileFor(status.User.ScreenName);
            this.txtBoxProfileScreenName.Text = "Loading ...";
            profileReq.CallbackTo(this.GetProfile);
            profileReq.RequestAsync();
        }

        /// <summary>
        /// Shared callback for all four profile lookups. On an error it shows a message and leaves
        /// an error marker in the screen-name box. On success it fills the name, location, screen
        /// name and biography and sets up the follow link. It then downloads the avatar
        /// synchronously on the UI thread; any failure there leaves the previous image in place. In
        /// every branch it finally re-enables the four profile menu items.
        /// </summary>
        private void GetProfile(object s, Dimebrain.TweetSharp.Model.TwitterResult result) {
            Action callback = delegate() {
                if (result.IsFailWhale || result.IsTwitterError) {
                    MessageBox.Show(result.AsError().ErrorMessage, "エラー");
                    this.txtBoxProfileScreenName.Text = "Error (一般)";
                } else if (result.IsNetworkError) {
                    MessageBox.Show("ネットワークエラー!", "エラー");
                    this.txtBoxProfileScreenName.Text = "Error (ネットワーク)";
                } else {
                    Dimebrain.TweetSharp.Model.TwitterUser user = result.AsUser();
                    if (user == null) {
                        MessageBox.Show("ネットワークエラー!(NULL)", "エラー");
                        this.txtBoxProfileScreenName.Text = "Error (ネットワーク)";
                    } else {
                        this.txtBoxProfileName.Text = user.Name;
                        this.txtBoxLocation.Text = user.Location;
                        this.txtBoxProfileScreenName.Text = user.ScreenName;
                        this.txtBoxBiography.Text = user.Description;
                        // Only a false value makes the follow link clickable. The user is stored
                        // in the link's Tag, where labelFollow_Click reads it.
                        if (user.IsFollowing == false) {
                            this.labelFollow.Enabled = true;
                            this.labelFollow.Tag = user;
                            this.labelFollow.Text = "フォローする";
                        } else {
                            this.labelFollow.Enabled = false;
                            this.labelFollow.Text = "フォロー中";
                        }
                        try {
                            if (user.ProfileImageUrl != "") {
                                WebClient wc = new WebClient();
                                MemoryStream ms = new MemoryStream(wc.DownloadData(user.ProfileImageUrl));
                                Bitmap bitmap = new Bitmap(ms);
                                // Resized through ImageHelper to 158 by 158, which fits inside the
                                // 160 by 160 picture box.
                                this.userImage.Image = ImageHelper.ResizeImage(bitmap, 158, 158);
                            }
                        } catch { }
                    }
                }
                this.menuItemFollowingProfile.Enabled = true;
                this.menuItemProfile.Enabled = true;
                this.menuItemFollowedProfile.Enabled = true;
                this.menuItemDMProfile.Enabled = true;
            };
            Invoke(callback);
        }

        private void menuItemReply_Click(object sender, EventArgs e) {
            if (this.timeLine.SelectedIndices.Count == 0) { return; }

            ListViewItem item = this.timeLine.Items[(this.timeLine.SelectedIndices != null && this.timeLine.SelectedIndices.Count > 0) ? this.timeLine.SelectedIndices[0] : 0];
            Dimebrain.TweetSharp.Model.TwitterStatus status = (Dimebrain.TweetSharp.Model.TwitterStatus)item.Tag;
            this.txtBoxStatus.Text = "@" + status.User.ScreenName + " ";
            this.txtBoxStatus.Focus();
            this.txtBoxStatus.SelectionStart = this.txtBoxStatus.Text.Length;
            this.txtBoxStatus.SelectionLength = 0;
        }

        /// <summary>
        /// Disables the update menu and asks for the followers list. GetFollower then starts the
        /// friends request, and GetFollowing re-enables the menu and shows the follow tab.
        /// </summary>
        private void menuItemUpdateFollow_Click(object sender, EventArgs e) {
            this.menuItemUpdate.Enabled = false;
            var userRequest = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
                .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
                .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
                .Users().GetFollowers();
            userRequest.CallbackTo(GetFollower);
            userRequest.RequestAsync();
        }

        /// <summary>
        /// Replaces followedList with the returned followers and sets the count label, for example
        /// "42" followed by the Japanese counter suffix. Any exception while building the list is
        /// reported as a parsing error. The friends request is issued after Invoke returns,
        /// whatever the followers step produced.
        /// </summary>
        private void GetFollower(object s, Dimebrain.TweetSharp.Model.TwitterResult result) {
            Action callback1 = delegate() {
                try {
                    if (result.IsFailWhale || result.IsTwitterError) {
                        MessageBox.Show(result.AsError().ErrorMessage, "エラー");
                    } else if (result.IsNetworkError) {
                        MessageBox.Show("ネットワークエラー!", "エラー");
                    } else {
                        if (result.AsUsers() == null) {
                            MessageBox.Show("ネットワークエラー! (NULL)", "エラー");
                            // This return leaves only the delegate, so the friends request below
                            // still runs.
                            return;
                        }
                        List<Dimebrain.TweetSharp.Model.TwitterUser> users = result.AsUsers().ToList();
                        this.labelFollowed.Text = users.Count.ToString() + "名";
                        this.followedList.Items.Clear();
                        foreach (Dimebrain.TweetSharp.Model.TwitterUser user in users) {
                            ListViewItem item = new ListViewItem(user.ScreenName);
                            item.Tag = user;
                            this.followedList.Items.Add(item);
                        }
                    }
                } catch {
                    MessageBox.Show("Parsingエラー (ネットワーク)", "エラー");
                }
            };
            Invoke(callback1);
            var friendsRequest = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
                .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
                .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
                .Users().GetFriends();
            friendsRequest.CallbackTo(GetFollowing);
            friendsRequest.RequestAsync();
        }

        /// <summary>
        /// Replaces followingList and rebuilds the DM recipient combo box from the same screen
        /// names, so the recipients offered are the accounts this user follows. In every branch it
        /// re-enables the update menu and switches to tab 1.
        /// </summary>
        private void GetFollowing(object s, Dimebrain.TweetSharp.Model.TwitterResult result) {
            Action callback1 = delegate() {
                try {
                    if (result.IsFailWhale || result.IsTwitterError) {
                        MessageBox.Show(result.AsError().ErrorMessage, "エラー");
                    } else if (result.IsNetworkError) {
                        MessageBox.Show("ネットワークエラー!", "エラー");
                    } else {
                        if (result.AsUsers() == null) {
                            MessageBox.Show("ネットワークエラー! (NULL)", "エラー");
                        } else {
                            // The combo box is cleared before the user list is built, so if
                            // building the list throws, it stays empty.
                            this.comboBoxDM.Items.Clear();
                            List<Dimebrain.TweetSharp.Model.TwitterUser> users = result.AsUsers().ToList();
                            this.labelFollowing.Text = users.Count.ToString() + "名";
                            this.followingList.Items.Clear();
                            foreach (Dimebrain.TweetSharp.Model.TwitterUser user in users) {
                                ListViewItem item = new ListViewItem(user.ScreenName);
                                item.Tag = user;
                                this.followingList.Items.Add(item);
                                this.comboBoxDM.Items.Add(user.ScreenName);
                            }
                        }
                    }
                } catch {
                    MessageBox.Show("Parsingエラー (ネットワーク)", "エラー");
                }
                this.menuItemUpdate.Enabled = true;
                this.tabControlMain.SelectedIndex = 1;
            };
            Invoke(callback1);
        }

        /// <summary>
        /// Follows the user whose profile is shown, read from the Tag that GetProfile set. The
        /// request is synchronous on the UI thread, so the window waits for it, including any
        /// retries. On success the link is disabled and relabelled, which stops a repeat click.
        /// </summary>
        private void labelFollow_Click(object sender, EventArgs e) {
            Label lbl = (Label)sender;
            Dimebrain.TweetSharp.Model.TwitterUser user = (Dimebrain.TweetSharp.Model.TwitterUser)lbl.Tag;
            var followersRequest = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
                .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
                .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
                .Friendships().Befriend(user.ScreenName);
            Dimebrain.TweetSharp.Model.TwitterResult result = followersRequest.Request();
            // Any error object on the result, even without the error flags, is treated as a
            // failure and its message is shown.
            if (result.IsFailWhale || result.IsTwitterError || result.AsError() != null) {
                MessageBox.Show(result.AsError().ErrorMessage, "エラー");
            } else if (result.IsNetworkError) {
                MessageBox.Show("ネットワークエラー!", "エラー");
            } else {
                MessageBox.Show("フォローしました。", "お知らせ");
                lbl.Enabled = false;
                lbl.Text = "フォロー中";
            }
        }

        /// <summary>
        /// Same counter rule as UpdateStatusButton, applied to the DM box without the busy check.
        /// For example, 120 characters give 20, a gray counter and an enabled send button.
        /// </summary>
        private void txtBoxDM_TextChanged(object sender, EventArgs e) {
            int length = 140 - this.txtBoxDM.Text.Trim().Length;
            this.labelDM.Text = length.ToString();
            if (length < 0) {
                this.labelDM.LinkColor = Color.Red;
                this.btnDMSend.Enabled = false;
            } else {
                this.labelDM.LinkColor = Color.Gray;
                if (length != 140) {
                    this.btnDMSend.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Clearing the text also triggers txtBoxDM_TextChanged, which resets the counter to 140.
        /// </summary>
        private void labelDM_Click(object sender, EventArgs e) {
            this.txtBoxDM.Text = "";
            this.txtBoxDM.Focus();
        }

        /// <summary>
        /// Requires a selected recipient and non-blank text, then sends synchronously to the
        /// selected screen name. After a successful send the button is disabled and the text is
        /// cleared; since an empty box gives a count of 140, TextChanged leaves the button
        /// disabled.
        /// </summary>
        private void btnDMSend_Click(object sender, EventArgs e) {
            if (this.comboBoxDM.SelectedItem == null || this.comboBoxDM.SelectedItem.ToString() == "") {
                MessageBox.Show("送り先を選択してください。またリストを更新するためには右下の「更新」からフォローリストを更新してください。", "エラー");
                return;
            }
            if (this.txtBoxDM.Text.Trim() == "") {
                MessageBox.Show("内容を入力してください!!", "エラー");
                return;
            }
            var dm = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
            .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
            .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
            .DirectMessages().Send(this.comboBoxDM.SelectedItem.ToString(),this.txtBoxDM.Text);
            Dimebrain.TweetSharp.Model.TwitterResult result = dm.Request();
            if (result.IsFailWhale || result.IsTwitterError || result.AsError() != null) {
                MessageBox.Show(result.AsError().ErrorMessage, "エラー");
            } else if (result.IsNetworkError) {
                MessageBox.Show("ネットワークエラー!", "エラー");
            } else {
                MessageBox.Show(this.comboBoxDM.SelectedItem.ToString() + "さんにダイレクトメッセージを送りました。","お知らせ");
                this.btnDMSend.Enabled = false;
                this.txtBoxDM.Text = "";
            }
        }

        /// <summary>
        /// Disables the update menu and asks for received direct messages; GetDirectMessage
        /// re-enables it.
        /// </summary>
        private void menuItemUpdateDM_Click(object sender, EventArgs e) {
            this.menuItemUpdate.Enabled = false;
            var request = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
                .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
                .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
                .DirectMessages().Received();
            request.CallbackTo(GetDirectMessage);
            request.RequestAsync();
        }

        /// <summary>
        /// Replaces dmList with the received messages, storing each message in its row's Tag, and
        /// puts the count in the tab title, for example "DM(3)". In every branch it re-enables the
        /// update menu and switches to tab 2.
        /// </summary>
        private void GetDirectMessage(object s, Dimebrain.TweetSharp.Model.TwitterResult result) {
            Action callback1 = delegate() {
                try {
                    if (result.IsFailWhale || result.IsTwitterError || result.AsError() != null) {
                        MessageBox.Show(result.AsError().ErrorMessage, "エラー");
                    } else if (result.IsNetworkError) {
                        MessageBox.Show("ネットワークエラー!", "エラー");
                    } else {
                        if (result.AsDirectMessages() == null) {
                            MessageBox.Show("ネットワークエラー! (NULL)", "エラー");
                        } else {
                            List<Dimebrain.TweetSharp.Model.TwitterDirectMessage> dms = result.AsDirectMessages().ToList();
                            this.dmList.Items.Clear();
                            this.tabPageDirectMessage.Text = "DM(" + dms.Count.ToString() + ")";
                            foreach (Dimebrain.TweetSharp.Model.TwitterDirectMessage msg in dms) {
                                ListViewItem item = new ListViewItem(msg.Sender.ScreenName);
                                item.SubItems.Add(msg.Text);
                                item.Tag = msg;
                                this.dmList.Items.Add(item);
                            }
                        }
                    }
                } catch {
                    MessageBox.Show("Parsing エラー (ネットワーク)", "エラー");
                }
                this.menuItemUpdate.Enabled = true;
                this.tabControlMain.SelectedIndex = 2;
            };
            Invoke(callback1);
        }

        /// <summary>
        /// Shows the activated message's time and text in a box titled with the sender's screen
        /// name, taken from the row's Tag.
        /// </summary>
        private void dmList_ItemActivate(object sender, EventArgs e) {
            ListViewItem item = this.dmList.Items[this.dmList.SelectedIndices[0]];
            Dimebrain.TweetSharp.Model.TwitterDirectMessage status = (Dimebrain.TweetSharp.Model.TwitterDirectMessage)item.Tag;
            MessageBox.Show(status.CreatedDate.ToString("yyyy/MM/dd HH:mm:ss") + "\n" + status.Text, status.Sender.ScreenName);
        }

        /// <summary>
        /// Profile lookup for the selected follower; it follows the same lock, tab-switch and
        /// callback steps as menuItemProfile_Click.
        /// </summary>
        private void menuItemFollowedProfile_Click(object sender, EventArgs e) {
            if (this.followedList.SelectedIndices.Count == 0) { return; }
            this.menuItemDMProfile.Enabled = false;
            this.menuItemFollowingProfile.Enabled = false;
            this.menuItemProfile.Enabled = false;
            this.menuItemFollowedProfile.Enabled = false;
            this.tabControlMain.SelectedIndex = 3;
            ListViewItem item = this.followedList.Items[this.followedList.SelectedIndices[0]];
            Dimebrain.TweetSharp.Model.TwitterUser user = (Dimebrain.TweetSharp.Model.TwitterUser)item.Tag;
            var profileReq = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
                .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
                .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
                .Users().ShowProfileFor(user.ScreenName);
            this.txtBoxProfileScreenName.Text = "Loading ...";
            profileReq.CallbackTo(this.GetProfile);
            profileReq.RequestAsync();
        }

        /// <summary>
        /// Profile lookup for the selected followed account, with the same steps as the other
        /// lookups.
        /// </summary>
        private void menuItemFollowingProfile_Click(object sender, EventArgs e) {
            if (this.followingList.SelectedIndices.Count == 0) { return; }
            this.menuItemDMProfile.Enabled = false;
            this.menuItemFollowingProfile.Enabled = false;
            this.menuItemProfile.Enabled = false;
            this.menuItemFollowedProfile.Enabled = false;
            this.tabControlMain.SelectedIndex = 3;
            ListViewItem item = this.followingList.Items[this.followingList.SelectedIndices[0]];
            Dimebrain.TweetSharp.Model.TwitterUser user = (Dimebrain.TweetSharp.Model.TwitterUser)item.Tag;
            var profileReq = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
                .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
                .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
                .Users().ShowProfileFor(user.ScreenName);
            this.txtBoxProfileScreenName.Text = "Loading ...";
            profileReq.CallbackTo(this.GetProfile);
            profileReq.RequestAsync();
        }

        /// <summary>
        /// Prepares a reply to the selected message: the sender becomes the selected recipient, and
        /// is first added to the combo box if the follow list did not supply that name. The DM box
        /// is then cleared and focused.
        /// </summary>
        private void menuItemDMReply_Click(object sender, EventArgs e) {
            if (this.dmList.SelectedIndices.Count == 0) { return; }
            
            ListViewItem item = this.dmList.Items[this.dmList.SelectedIndices[0]];
            Dimebrain.TweetSharp.Model.TwitterDirectMessage status = (Dimebrain.TweetSharp.Model.TwitterDirectMessage)item.Tag;
            if (this.comboBoxDM.Items.Contains(status.Sender.ScreenName)) {
                this.comboBoxDM.SelectedItem = status.Sender.ScreenName;
            } else {
                this.comboBoxDM.Items.Add(status.Sender.ScreenName);
                this.comboBoxDM.SelectedItem = status.Sender.ScreenName;
            }
            this.txtBoxDM.Text = "";
            this.txtBoxDM.Focus();
        }
        /// <summary>
        /// Same recipient selection as menuItemDMReply_Click, but it fills the DM box with the
        /// selected message's own text and puts the caret at the end.
        /// </summary>
        private void menuItemDMReflect_Click(object sender, EventArgs e) {
            if (this.dmList.SelectedIndices.Count == 0) { return; }

            ListViewItem item = this.dmList.Items[this.dmList.SelectedIndices[0]];
            Dimebrain.TweetSharp.Model.TwitterDirectMessage status = (Dimebrain.TweetSharp.Model.TwitterDirectMessage)item.Tag;
            if (this.comboBoxDM.Items.Contains(status.Sender.ScreenName)) {
                this.comboBoxDM.SelectedItem = status.Sender.ScreenName;
            } else {
                this.comboBoxDM.Items.Add(status.Sender.ScreenName);
                this.comboBoxDM.SelectedItem = status.Sender.ScreenName;
            }
            this.txtBoxDM.Text = status.Text;
            this.txtBoxDM.Focus();
            this.txtBoxDM.SelectionStart = this.txtBoxDM.Text.Length;
            this.txtBoxDM.SelectionLength = 0;
        }

        /// <summary>
        /// Asks for confirmation with No as the default button, then destroys the message by id
        /// synchronously. On success it reloads the DM list by calling the refresh handler
        /// directly; that handler ignores its sender and event arguments.
        /// </summary>
        private void menuItemDMDelete_Click(object sender, EventArgs e) {
            if (this.dmList.SelectedIndices.Count == 0) { return; }
            if (MessageBox.Show("本当に削除しますか？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) {
                return;
            }
            ListViewItem item = this.dmList.Items[this.dmList.SelectedIndices[0]];
            Dimebrain.TweetSharp.Model.TwitterDirectMessage status = (Dimebrain.TweetSharp.Model.TwitterDirectMessage)item.Tag;
            var delReq = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
                .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
                .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
                .DirectMessages().Destroy(status.Id);
            Dimebrain.TweetSharp.Model.TwitterResult result = delReq.Request();
            if (result.IsFailWhale || result.IsTwitterError) {
                MessageBox.Show(result.AsError().ErrorMessage, "エラー");
            } else if (result.IsNetworkError) {
                MessageBox.Show("ネットワークエラー!", "エラー");
            } else {
                MessageBox.Show("削除しました。", "お知らせ");
                menuItemUpdateDM_Click(null,null);
            }
        }

        /// <summary>
        /// Profile lookup for the sender of the selected direct message, with the same steps as the
        /// other lookups.
        /// </summary>
        private void menuItemDMProfile_Click(object sender, EventArgs e) {
            if (this.dmList.SelectedIndices.Count == 0) { return; }
            this.menuItemDMProfile.Enabled = false;
            this.menuItemFollowingProfile.Enabled = false;
            this.menuItemProfile.Enabled = false;
            this.menuItemFollowedProfile.Enabled = false;
            this.tabControlMain.SelectedIndex = 3;
            ListViewItem item = this.dmList.Items[this.dmList.SelectedIndices[0]];
            Dimebrain.TweetSharp.Model.TwitterDirectMessage status = (Dimebrain.TweetSharp.Model.TwitterDirectMessage)item.Tag;
            var profileReq = Dimebrain.TweetSharp.Fluent.FluentTwitter.CreateRequest()
                .AuthenticateAs(this.optionData.TwitterID, this.optionData.TwitterPassword)
                .Configuration.UseAutomaticRetries(Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Exception | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.ApiFailWhale | Dimebrain.TweetSharp.Fluent.Twitter.Configuration.RetryOn.Error, 5)
                .Users().ShowProfileFor(status.Sender.ScreenName);
            this.txtBoxProfileScreenName.Text = "Loading ...";
            profileReq.CallbackTo(this.GetProfile);
            profileReq.RequestAsync();
        }

        /// <summary>
        /// Shows the version information box.
        /// </summary>
        private void menuItemVersion_Click(object sender, EventArgs e) {
            MessageBox.Show("ヒwitt beta1\n2010.01.12\nLansatro 製作\n外部Library : TweetSharp","情報");
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base form release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: the main menu, five tab pages, list views with their context
        /// menus, and all event wiring. It also sets KeyPreview, so the form's KeyDown handler sees
        /// key presses before the focused control.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemSetting = new System.Windows.Forms.MenuItem();
            this.menuItemAccount = new System.Windows.Forms.MenuItem();
            this.menuItemVersion = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.menuItemUpdate = new System.Windows.Forms.MenuItem();
            this.menuItemUpdateTimeLine = new System.Windows.Forms.MenuItem();
            this.menuItemUpdateDM = new System.Windows.Forms.MenuItem();
            this.menuItemUpdateFollow = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageMain = new System.Windows.Forms.TabPage();
            this.labelLength = new System.Windows.Forms.LinkLabel();
            this.timeLine = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.timeLineMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemReply = new System.Windows.Forms.MenuItem();
            this.menuItemFollow = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemProfile = new System.Windows.Forms.MenuItem();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.txtBoxStatus = new System.Windows.Forms.TextBox();
            this.tabPageFollwerList = new System.Windows.Forms.TabPage();
            this.labelFollowed = new System.Windows.Forms.Label();
            this.labelFollowing = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.followedList = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.followedMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemFollowedBlock = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItemFollowedProfile = new System.Windows.Forms.MenuItem();
            this.followingList = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.folloingMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemFollowingProfile = new System.Windows.Forms.MenuItem();
            this.tabPageDirectMessage = new System.Windows.Forms.TabPage();
            this.labelDM = new System.Windows.Forms.LinkLabel();
            this.dmList = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.dmMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemDMReply = new System.Windows.Forms.MenuItem();
            this.menuItemDMReflect = new System.Windows.Forms.MenuItem();
            this.menuItemDMDelete = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItemDMProfile = new System.Windows.Forms.MenuItem();
            this.btnDMSend = new System.Windows.Forms.Button();
            this.txtBoxDM = new System.Windows.Forms.TextBox();
            this.comboBoxDM = new System.Windows.Forms.ComboBox();
            this.tabPageProfile = new System.Windows.Forms.TabPage();
            this.txtBoxProfileScreenName = new System.Windows.Forms.TextBox();
            this.txtBoxBiography = new System.Windows.Forms.TextBox();
            this.txtBoxLocation = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.labelFollow = new System.Windows.Forms.LinkLabel();
            this.txtBoxProfileName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.userImage = new System.Windows.Forms.PictureBox();
            this.tabPageSearch = new System.Windows.Forms.TabPage();
            this.tabControlMain.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            this.tabPageFollwerList.SuspendLayout();
            this.tabPageDirectMessage.SuspendLayout();
            this.tabPageProfile.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemSetting);
            this.mainMenu1.MenuItems.Add(this.menuItemUpdate);
            // 
            // menuItemSetting
            // 
            this.menuItemSetting.MenuItems.Add(this.menuItemAccount);
            this.menuItemSetting.MenuItems.Add(this.menuItemVersion);
            this.menuItemSetting.MenuItems.Add(this.menuItem6);
            this.menuItemSetting.MenuItems.Add(this.menuItemExit);
            this.menuItemSetting.Text = "メニュー";
            // 
            // menuItemAccount
            // 
            this.menuItemAccount.Text = "アカウント設定";
            this.menuItemAccount.Click += new System.EventHandler(this.menuItemAccount_Click);
            // 
            // menuItemVersion
            // 
            this.menuItemVersion.Text = "バージョン情報";
            this.menuItemVersion.Click += new System.EventHandler(this.menuItemVersion_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "-";
            // 
            // menuItemExit
            // 
            this.menuItemExit.Text = "終了";
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            // 
            // menuItemUpdate
            // 
            this.menuItemUpdate.MenuItems.Add(this.menuItemUpdateTimeLine);
            this.menuItemUpdate.MenuItems.Add(this.menuItemUpdateDM);
            this.menuItemUpdate.MenuItems.Add(this.menuItemUpdateFollow);
            this.menuItemUpdate.MenuItems.Add(this.menuItem3);
            this.menuItemUpdate.MenuItems.Add(this.menuItem4);
            this.menuItemUpdate.Text = "更新";
            // 
            // menuItemUpdateTimeLine
            // 
            this.menuItemUpdateTimeLine.Text = "タイムライン";
            this.menuItemUpdateTimeLine.Click += new System.EventHandler(this.menuItemUpdateTimeLine_Click);
            // 
            // menuItemUpdateDM
            // 
            this.menuItemUpdateDM.Text = "DM";
            this.menuItemUpdateDM.Click += new System.EventHandler(this.menuItemUpdateDM_Click);
            // 
            // menuItemUpdateFollow
            // 
            this.menuItemUpdateFollow.Text = "フォロー";
            this.menuItemUpdateFollow.Click += new System.EventHandler(this.menuItemUpdateFollow_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // menuItem4
            // 
            this.menuItem4.Enabled = false;
            this.menuItem4.Text = "すべて";
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageMain);
            this.tabControlMain.Controls.Add(this.tabPageFollwerList);
            this.tabControlMain.Controls.Add(this.tabPageDirectMessage);
            this.tabControlMain.Controls.Add(this.tabPageProfile);
            this.tabControlMain.Controls.Add(this.tabPageSearch);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Location = new System.Drawing.Point(0, 0);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(480, 536);
            this.tabControlMain.TabIndex = 0;
            // 
            // tabPageMain
            // 
            this.tabPageMain.Controls.Add(this.labelLength);
            this.tabPageMain.Controls.Add(this.timeLine);
            this.tabPageMain.Controls.Add(this.btnUpdate);
            this.tabPageMain.Controls.Add(this.txtBoxStatus);
            this.tabPageMain.Location = new System.Drawing.Point(0, 0);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.Size = new System.Drawing.Size(480, 492);
            this.tabPageMain.Text = "ホーム";
            // 
            // labelLength
            // 
            this.labelLength.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelLength.LinkColor = System.Drawing.Color.Gray;
            this.labelLength.Location = new System.Drawing.Point(3, 86);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(91, 40);
            this.labelLength.TabIndex = 14;
            this.labelLength.Text = "140";
            this.labelLength.Click += new System.EventHandler(this.labelLength_Click);
            // 
            // timeLine
            // 
            this.timeLine.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.timeLine.Columns.Add(this.columnHeader1);
            this.timeLine.Columns.Add(this.columnHeader2);
            this.timeLine.ContextMenu = this.timeLineMenu;
            this.timeLine.FullRowSelect = true;
            this.timeLine.Location = new System.Drawing.Point(3, 129);
            this.timeLine.Name = "timeLine";
            this.timeLine.Size = new System.Drawing.Size(474, 363);
            this.timeLine.TabIndex = 13;
            this.timeLine.View = System.Windows.Forms.View.Details;
            this.timeLine.ItemActivate += new System.EventHandler(this.timeLine_ItemActivate);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "作成者";
            this.columnHeader1.Width = 105;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "内容";
            this.columnHeader2.Width = 360;
            // 
            // timeLineMenu
            // 
            this.timeLineMenu.MenuItems.Add(this.menuItemReply);
            this.timeLineMenu.MenuItems.Add(this.menuItemFollow);
            this.timeLineMenu.MenuItems.Add(this.menuItem1);
            this.timeLineMenu.MenuItems.Add(this.menuItemProfile);
            // 
            // menuItemReply
            // 
            this.menuItemReply.Text = "返信";
            this.menuItemReply.Click += new System.EventHandler(this.menuItemReply_Click);
            // 
            // menuItemFollow
            // 
            this.menuItemFollow.Text = "フォロー";
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // menuItemProfile
            // 
            this.menuItemProfile.Text = "プロフィール";
            this.menuItemProfile.Click += new System.EventHandler(this.menuItemProfile_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new System.Drawing.Point(333, 85);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(144, 40);
            this.btnUpdate.TabIndex = 1;
            this.btnUpdate.Text = "投稿";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // txtBoxStatus
            // 
            this.txtBoxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxStatus.Location = new System.Drawing.Point(3, 3);
            this.txtBoxStatus.Multiline = true;
            this.txtBoxStatus.Name = "txtBoxStatus";
            this.txtBoxStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBoxStatus.Size = new System.Drawing.Size(474, 76);
            this.txtBoxStatus.TabIndex = 0;
            this.txtBoxStatus.TextChanged += new System.EventHandler(this.txtBoxStatus_TextChanged);
            // 
            // tabPageFollwerList
            // 
            this.tabPageFollwerList.Controls.Add(this.labelFollowed);
            this.tabPageFollwerList.Controls.Add(this.labelFollowing);
            this.tabPageFollwerList.Controls.Add(this.label3);
            this.tabPageFollwerList.Controls.Add(this.label1);
            this.tabPageFollwerList.Controls.Add(this.followedList);
            this.tabPageFollwerList.Controls.Add(this.followingList);
            this.tabPageFollwerList.Location = new System.Drawing.Point(0, 0);
            this.tabPageFollwerList.Name = "tabPageFollwerList";
            this.tabPageFollwerList.Size = new System.Drawing.Size(480, 492);
            this.tabPageFollwerList.Text = "フォロー";
            // 
            // labelFollowed
            // 
            this.labelFollowed.Location = new System.Drawing.Point(243, 8);
            this.labelFollowed.Name = "labelFollowed";
            this.labelFollowed.Size = new System.Drawing.Size(86, 40);
            this.labelFollowed.Text = "0名";
            // 
            // labelFollowing
            // 
            this.labelFollowing.Location = new System.Drawing.Point(7, 8);
            this.labelFollowing.Name = "labelFollowing";
            this.labelFollowing.Size = new System.Drawing.Size(100, 40);
            this.labelFollowing.Text = "0名";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(328, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(145, 40);
            this.label3.Text = "にされている";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(113, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 40);
            this.label1.Text = "をしている";
            // 
            // followedList
            // 
            this.followedList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.followedList.Columns.Add(this.columnHeader3);
            this.followedList.ContextMenu = this.followedMenu;
            this.followedList.Location = new System.Drawing.Point(243, 61);
            this.followedList.Name = "followedList";
            this.followedList.Size = new System.Drawing.Size(230, 428);
            this.followedList.TabIndex = 3;
            this.followedList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "ユーザー名";
            this.columnHeader3.Width = 203;
            // 
            // followedMenu
            // 
            this.followedMenu.MenuItems.Add(this.menuItemFollowedBlock);
            this.followedMenu.MenuItems.Add(this.menuItem5);
            this.followedMenu.MenuItems.Add(this.menuItemFollowedProfile);
            // 
            // menuItemFollowedBlock
            // 
            this.menuItemFollowedBlock.Text = "ブロック";
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "-";
            // 
            // menuItemFollowedProfile
            // 
            this.menuItemFollowedProfile.Text = "プロフィール";
            this.menuItemFollowedProfile.Click += new System.EventHandler(this.menuItemFollowedProfile_Click);
            // 
            // followingList
            // 
            this.followingList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.followingList.Columns.Add(this.columnHeader4);
            this.followingList.ContextMenu = this.folloingMenu;
            this.followingList.Location = new System.Drawing.Point(7, 61);
            this.followingList.Name = "followingList";
            this.followingList.Size = new System.Drawing.Size(230, 428);
            this.followingList.TabIndex = 0;
            this.followingList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "ユーザー名";
            this.columnHeader4.Width = 207;
            // 
            // folloingMenu
            // 
            this.folloingMenu.MenuItems.Add(this.menuItemFollowingProfile);
            // 
            // menuItemFollowingProfile
            // 
            this.menuItemFollowingProfile.Text = "プロフィール";
            this.menuItemFollowingProfile.Click += new System.EventHandler(this.menuItemFollowingProfile_Click);
            // 
            // tabPageDirectMessage
            // 
            this.tabPageDirectMessage.Controls.Add(this.labelDM);
            this.tabPageDirectMessage.Controls.Add(this.dmList);
            this.tabPageDirectMessage.Controls.Add(this.btnDMSend);
            this.tabPageDirectMessage.Controls.Add(this.txtBoxDM);
            this.tabPageDirectMessage.Controls.Add(this.comboBoxDM);
            this.tabPageDirectMessage.Location = new System.Drawing.Point(0, 0);
            this.tabPageDirectMessage.Name = "tabPageDirectMessage";
            this.tabPageDirectMessage.Size = new System.Drawing.Size(480, 492);
            this.tabPageDirectMessage.Text = "DM(0)";
            // 
            // labelDM
            // 
            this.labelDM.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelDM.LinkColor = System.Drawing.Color.Gray;
            this.labelDM.Location = new System.Drawing.Point(3, 86);
            this.labelDM.Name = "labelDM";
            this.labelDM.Size = new System.Drawing.Size(103, 39);
            this.labelDM.TabIndex = 4;
            this.labelDM.Text = "140";
            this.labelDM.Click += new System.EventHandler(this.labelDM_Click);
            // 
            // dmList
            // 
            this.dmList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dmList.Columns.Add(this.columnHeader5);
            this.dmList.Columns.Add(this.columnHeader6);
            this.dmList.ContextMenu = this.dmMenu;
            this.dmList.FullRowSelect = true;
            this.dmList.Location = new System.Drawing.Point(3, 129);
            this.dmList.Name = "dmList";
            this.dmList.Size = new System.Drawing.Size(474, 363);
            this.dmList.TabIndex = 3;
            this.dmList.View = System.Windows.Forms.View.Details;
            this.dmList.ItemActivate += new System.EventHandler(this.dmList_ItemActivate);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "差出人";
            this.columnHeader5.Width = 163;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "内容";
            this.columnHeader6.Width = 282;
            // 
            // dmMenu
            // 
            this.dmMenu.MenuItems.Add(this.menuItemDMReply);
            this.dmMenu.MenuItems.Add(this.menuItemDMReflect);
            this.dmMenu.MenuItems.Add(this.menuItemDMDelete);
            this.dmMenu.MenuItems.Add(this.menuItem8);
            this.dmMenu.MenuItems.Add(this.menuItemDMProfile);
            // 
            // menuItemDMReply
            // 
            this.menuItemDMReply.Text = "返信";
            this.menuItemDMReply.Click += new System.EventHandler(this.menuItemDMReply_Click);
            // 
            // menuItemDMReflect
            // 
            this.menuItemDMReflect.Text = "反射";
            this.menuItemDMReflect.Click += new System.EventHandler(this.menuItemDMReflect_Click);
            // 
            // menuItemDMDelete
            // 
            this.menuItemDMDelete.Text = "削除";
            this.menuItemDMDelete.Click += new System.EventHandler(this.menuItemDMDelete_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Text = "-";
            // 
            // menuItemDMProfile
            // 
            this.menuItemDMProfile.Text = "差出人プロフィール";
            this.menuItemDMProfile.Click += new System.EventHandler(this.menuItemDMProfile_Click);
            // 
            // btnDMSend
            // 
            this.btnDMSend.Enabled = false;
            this.btnDMSend.Location = new System.Drawing.Point(333, 85);
            this.btnDMSend.Name = "btnDMSend";
            this.btnDMSend.Size = new System.Drawing.Size(144, 40);
            this.btnDMSend.TabIndex = 2;
            this.btnDMSend.Text = "送る";
            this.btnDMSend.Click += new System.EventHandler(this.btnDMSend_Click);
            // 
            // txtBoxDM
            // 
            this.txtBoxDM.Location = new System.Drawing.Point(3, 3);
            this.txtBoxDM.Multiline = true;
            this.txtBoxDM.Name = "txtBoxDM";
            this.txtBoxDM.Size = new System.Drawing.Size(474, 76);
            this.txtBoxDM.TabIndex = 1;
            this.txtBoxDM.TextChanged += new System.EventHandler(this.txtBoxDM_TextChanged);
            // 
            // comboBoxDM
            // 
            this.comboBoxDM.Location = new System.Drawing.Point(113, 85);
            this.comboBoxDM.Name = "comboBoxDM";
            this.comboBoxDM.Size = new System.Drawing.Size(217, 41);
            this.comboBoxDM.TabIndex = 0;
            // 
            // tabPageProfile
            // 
            this.tabPageProfile.Controls.Add(this.txtBoxProfileScreenName);
            this.tabPageProfile.Controls.Add(this.txtBoxBiography);
            this.tabPageProfile.Controls.Add(this.txtBoxLocation);
            this.tabPageProfile.Controls.Add(this.label4);
            this.tabPageProfile.Controls.Add(this.labelFollow);
            this.tabPageProfile.Controls.Add(this.txtBoxProfileName);
            this.tabPageProfile.Controls.Add(this.label2);
            this.tabPageProfile.Controls.Add(this.userImage);
            this.tabPageProfile.Location = new System.Drawing.Point(0, 0);
            this.tabPageProfile.Name = "tabPageProfile";
            this.tabPageProfile.Size = new System.Drawing.Size(472, 498);
            this.tabPageProfile.Text = "プロフィール";
            // 
            // txtBoxProfileScreenName
            // 
            this.txtBoxProfileScreenName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxProfileScreenName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBoxProfileScreenName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.txtBoxProfileScreenName.Location = new System.Drawing.Point(8, 7);
            this.txtBoxProfileScreenName.Name = "txtBoxProfileScreenName";
            this.txtBoxProfileScreenName.Size = new System.Drawing.Size(291, 41);
            this.txtBoxProfileScreenName.TabIndex = 14;
            this.txtBoxProfileScreenName.Text = "Screen Name";
            // 
            // txtBoxBiography
            // 
            this.txtBoxBiography.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxBiography.Location = new System.Drawing.Point(8, 169);
            this.txtBoxBiography.Multiline = true;
            this.txtBoxBiography.Name = "txtBoxBiography";
            this.txtBoxBiography.ReadOnly = true;
            this.txtBoxBiography.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBoxBiography.Size = new System.Drawing.Size(457, 286);
            this.txtBoxBiography.TabIndex = 9;
            // 
            // txtBoxLocation
            // 
            this.txtBoxLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxLocation.Location = new System.Drawing.Point(107, 110);
            this.txtBoxLocation.Name = "txtBoxLocation";
            this.txtBoxLocation.ReadOnly = true;
            this.txtBoxLocation.Size = new System.Drawing.Size(192, 41);
            this.txtBoxLocation.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 111);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 40);
            this.label4.Text = "現在地";
            // 
            // labelFollow
            // 
            this.labelFollow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFollow.Enabled = false;
            this.labelFollow.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelFollow.Location = new System.Drawing.Point(0, 458);
            this.labelFollow.Name = "labelFollow";
            this.labelFollow.Size = new System.Drawing.Size(200, 40);
            this.labelFollow.TabIndex = 5;
            this.labelFollow.Text = "フォローする";
            this.labelFollow.Click += new System.EventHandler(this.labelFollow_Click);
            // 
            // txtBoxProfileName
            // 
            this.txtBoxProfileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxProfileName.Location = new System.Drawing.Point(107, 63);
            this.txtBoxProfileName.Name = "txtBoxProfileName";
            this.txtBoxProfileName.ReadOnly = true;
            this.txtBoxProfileName.Size = new System.Drawing.Size(192, 41);
            this.txtBoxProfileName.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(23, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 40);
            this.label2.Text = "名前";
            // 
            // userImage
            // 
            this.userImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.userImage.BackColor = System.Drawing.Color.Silver;
            this.userImage.Location = new System.Drawing.Point(306, 3);
            this.userImage.Name = "userImage";
            this.userImage.Size = new System.Drawing.Size(160, 160);
            this.userImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // tabPageSearch
            // 
            this.tabPageSearch.Location = new System.Drawing.Point(0, 0);
            this.tabPageSearch.Name = "tabPageSearch";
            this.tabPageSearch.Size = new System.Drawing.Size(472, 498);
            this.tabPageSearch.Text = "検索";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.tabControlMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "MainForm";
            this.Text = "ヒwitt beta1";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.tabControlMain.ResumeLayout(false);
            this.tabPageMain.ResumeLayout(false);
            this.tabPageFollwerList.ResumeLayout(false);
            this.tabPageDirectMessage.ResumeLayout(false);
            this.tabPageProfile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// A delegate type with no parameters and no return value, declared inside the form.
        /// </summary>
        private delegate void SetDelegate();
    }
}
