// Stand-in for the Dropbox.Api library's OAuth 2 sign-in (see DropboxClient.cs): there is no
// Dropbox server here, so any authorization code is accepted and gives an access token.
using System;
using System.Threading.Tasks;

namespace Dropbox.Api
{
    public enum OAuthResponseType
    {
        Code
    }

    public class OAuth2Response
    {
        public string AccessToken { get; internal set; }
    }

    public static class DropboxOAuth2Helper
    {
        /// <summary>
        /// The page where the user allows the app and gets an authorization code.
        /// </summary>
        public static Uri GetAuthorizeUri(OAuthResponseType oauthResponseType, string clientId, string redirectUri)
        {
            return new Uri("https://www.dropbox.com/oauth2/authorize?response_type=code&client_id=" + Uri.EscapeDataString(clientId));
        }

        public static Task<OAuth2Response> ProcessCodeFlowAsync(string code, string appKey, string appSecret)
        {
            return Task.FromResult(new OAuth2Response { AccessToken = "local-" + code });
        }
    }
}
