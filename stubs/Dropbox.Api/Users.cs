// Stand-in for the Dropbox.Api library's user routes (see DropboxClient.cs): the account is the
// local user's.
using System;
using System.Threading.Tasks;

namespace Dropbox.Api.Users
{
    public class Name
    {
        public string DisplayName { get; internal set; }
    }

    public class FullAccount
    {
        public Name Name { get; internal set; }

        public string Email { get; internal set; }
    }

    public class UsersUserRoutes
    {
        public Task<FullAccount> GetCurrentAccountAsync()
        {
            return Task.FromResult(new FullAccount { Name = new Name { DisplayName = Environment.UserName }, Email = Environment.UserName + "@" + Environment.MachineName });
        }
    }
}
