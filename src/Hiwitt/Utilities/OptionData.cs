/*
 * Holds the saved account and the timeline's two column widths, which start at 105 and 360 when no
 * saved value replaces them.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Hiwitt.Utilities {
    public class OptionData {
        public string TwitterID { get; set; }
        // Read from older files; saved only as TwitterProtectedPassword, encrypted for the current user.
        public string TwitterPassword { get; set; }
        public string TwitterProtectedPassword {
            // The getter encrypts the password's UTF-8 bytes with DPAPI for the current Windows
            // user and Base64-encodes them. The setter reverses both steps, so a value saved under
            // another user, or a null value, throws instead of loading.
            get { return this.TwitterPassword == null ? null : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(this.TwitterPassword), null, DataProtectionScope.CurrentUser)); }
            set { this.TwitterPassword = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser)); }
        }
        public int TimeLineColumn1 { get; set; } = 105;
        public int TimeLineColumn2 { get; set; } = 360;

        /// <summary>
        /// Under the ShouldSerialize naming pattern that XmlSerializer follows, returning false
        /// leaves the plain password out of written XML.
        /// </summary>
        public bool ShouldSerializeTwitterPassword() {
            return false;
        }
    }
}
