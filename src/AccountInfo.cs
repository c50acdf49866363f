/*
 * Holds one account's credentials, icon choice, fetched messages and errors, and converts it to
 * and from a single tab-separated config line. CreateFromConfigSetting parses four fields and
 * decrypts the password, and ConfigString writes the same fields back in the same order,
 * protecting the password with Windows data protection for the current user. When that protection
 * rejects stored data, decryption falls back to Triple DES with a key that GetKeyBytes builds from
 * the machine and user names. The message and error lists are created on first read, and
 * ClearErrors resets both error lists together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace GmailForWin7
{
    public class AccountInfo
    {
        public string UserName { get; set; }
        public string AccountName { get; set; }
        public string Password { get; set; }
        public int IconIndex { get; set; }

        /// <summary>
        /// Triple DES takes a 24-byte key, so GetKeyBytes is asked for exactly this many bytes.
        /// </summary>
        private const int KeySize = 24;
        private List<EmailMessage> _messages;
        private List<string> _errors;
        private List<string> _errorsLeftToDisplay;

        public Icon CurrentIcon { get; set; }

        public static AccountInfo CreateFromConfigSetting(string configSetting)
        {
            // 0 = IconIndex
            // 1 = UserName
            // 2 = AccountNAme
            // 3 = EncryptedPassword
            const int IconIndex = 0;
            const int UserName = 1;
            const int AccountName = 2;
            const int EncryptedPassword = 3;

            const int NumValues = 4;
            char[] valueDelimiter = { '\t' };

            // The icon index, user name, account name and Base64 password, joined by tabs, split
            // into four entries; any other count, including one caused by a tab inside a field,
            // shows a message and returns null instead of throwing.
            string[] values = configSetting.Split(valueDelimiter);
            if (NumValues != values.Length)
            {
                MessageBox.Show("Error reading account settings in config file:(" + configSetting + ")");
                return null;
            }

            AccountInfo result = new AccountInfo();


            string iconIndexStr = values[IconIndex];
            int i = 0;

            // A failed parse leaves i at 0, so text such as "abc" gives icon 0; a value of -1, or
            // one at or beyond AccountIcons.Count, is also reset to 0, keeping IconIndex a valid
            // position in that list.
            Int32.TryParse(iconIndexStr, out i);
            if (0 > i || i >= GmailMain.AccountIcons.Count)
                i = 0;

            result.IconIndex = i;
            result.UserName = values[UserName];
            result.AccountName = values[AccountName];
            result.Password = DecryptPassword(values[EncryptedPassword]);

            return result;
        }

        static string EncryptPassword(string password)
        {
            byte[] stringBytes = Encoding.UTF8.GetBytes(password);

            // With no extra entropy and CurrentUser scope, only the same Windows user can
            // unprotect the result; Base64 turns the bytes into text without tabs, so the config
            // line keeps its four fields.
            byte[] encryptedBytes = ProtectedData.Protect(stringBytes, null, DataProtectionScope.CurrentUser);
            string encryptedString = Convert.ToBase64String(encryptedBytes, 0, encryptedBytes.Length);
            return encryptedString;
        }

        static string DecryptPassword(string encryptedPassword)
        {
            // Base64 decoding runs before the try, so only a CryptographicException from Unprotect
            // leads to the Triple DES fallback.
            byte[] encryptedBytes = Convert.FromBase64String(encryptedPassword);

            try
            {
                byte[] unprotectedBytes = ProtectedData.Unprotect(encryptedBytes, null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(unprotectedBytes);
            }
            catch (CryptographicException)
            {
                // Settings written by earlier versions use the machine/user derived key.
                return DecryptLegacyPassword(encryptedBytes);
            }
        }

        private static string DecryptLegacyPassword(byte[] encryptedBytes)
        {
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();

            // Decryption succeeds only for bytes produced with this same derived key, ECB mode and
            // PKCS7 padding; other input can make TransformFinalBlock throw.
            tdes.Key = GetKeyBytes(KeySize);
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();

            byte[] decryptedBytes = cTransform.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);

            string decryptedString = Encoding.UTF8.GetString(decryptedBytes);
            return decryptedString;
        }

        static byte[] GetKeyBytes(int keySize)
        {
            StringBuilder computerUserInfo = new StringBuilder();
            // Repeats the pattern until the text has at least keySize characters; for machine
            // "PC1" and user "U1" one pass gives 20 characters, so a second pass is added, making
            // 40.
            while (computerUserInfo.Length < keySize)
            {
                computerUserInfo.AppendFormat("Computer:{0} User:{1}", Environment.MachineName, Environment.UserName);
            }

            byte[] keyBytes = Encoding.UTF8.GetBytes(computerUserInfo.ToString());

            // UTF-8 uses at least one byte per character, so there are at least keySize bytes and
            // the first keySize are kept; in the example above the 40 bytes are cut to 24, ending
            // in "Comp".
            if (keySize != keyBytes.Length)
            {
                byte[] bytes = new byte[keySize];
                for (int i = 0; i < keySize; i++)
                {
                    bytes[i] = keyBytes[i];
                }

                keyBytes = bytes;
            }
            return keyBytes;
        }

        public List<EmailMessage> Messages
        {
            get
            {
                // Created on first read, so the getter never returns null, even after the setter
                // was given null.
                if (null == _messages)
                {
                    _messages = new List<EmailMessage>();
                }
                return _messages;
            }
            set
            {
                _messages = value;
            }
        }

        public List<string> Errors
        {
            get
            {
                if (null == _errors)
                {
                    _errors = new List<string>();
                }
                return _errors;
            }
            set
            {
                _errors = value;
            }
        }

        public List<string> ErrorsLeftToDisplay
        {
            get
            {
                // Filled once, on first read, with a copy of the errors present at that moment;
                // errors added to Errors later do not appear here until ClearErrors discards both
                // lists.
                if (null == _errorsLeftToDisplay)
                {
                    _errorsLeftToDisplay = new List<string>();
                    _errorsLeftToDisplay.AddRange(Errors);
                }
                return _errorsLeftToDisplay;
            }
            set
            {
                _errorsLeftToDisplay = value;
            }
        }

        public void ClearErrors()
        {
            // Both are nulled together so the next read of ErrorsLeftToDisplay copies from a new,
            // empty Errors list.
            _errors = null;
            _errorsLeftToDisplay = null;
        }

        public override string ToString()
        {
            return String.Format("{0} - {1}", AccountName, UserName);
        }

        public string ConfigString()
        {
            // Writes the fields in the order CreateFromConfigSetting reads them; none may contain
            // a tab, or reading the line back finds more than four values.
            return String.Format("{0}\t{1}\t{2}\t{3}",
                IconIndex,
                UserName,
                AccountName,
                EncryptPassword(Password));
        }
    }
}
