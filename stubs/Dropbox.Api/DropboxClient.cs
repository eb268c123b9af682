// Stand-in for the Dropbox.Api library, which the package registry doesn't serve and whose server
// can't be reached here: only the members the program calls, keeping the account's files in a
// local folder. The folder is named by the environment variable DROPBOX_STUB_FOLDER (default: a
// DropboxStub folder in the user's local application data). Sign-in accepts any code.
using System;
using System.IO;
using Dropbox.Api.Files;
using Dropbox.Api.Users;

namespace Dropbox.Api
{
    /// <summary>
    /// A signed-in connection to the account, whose files live in the local folder.
    /// </summary>
    public class DropboxClient : IDisposable
    {
        public DropboxClient(string oauth2AccessToken)
        {
            if (string.IsNullOrEmpty(oauth2AccessToken))
            {
                throw new ArgumentException("An access token is required.", "oauth2AccessToken");
            }
            Files = new FilesUserRoutes(Root);
            Users = new UsersUserRoutes();
        }

        /// <summary>
        /// The local folder that holds the account's files.
        /// </summary>
        internal static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("DROPBOX_STUB_FOLDER");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DropboxStub");
                }
                Directory.CreateDirectory(root);
                return root;
            }
        }

        public FilesUserRoutes Files { get; private set; }

        public UsersUserRoutes Users { get; private set; }

        public void Dispose()
        {
        }
    }
}
