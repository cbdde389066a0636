/*
 * Carries out the OAuth 2.0 authorization-code exchange with Google's endpoints for the Tasks
 * scope. getAuthorizationCodeUrl builds the consent address. Once the caller has the returned
 * code, getToken exchanges it for tokens, using the client id, secret and redirect URI given to
 * the constructor. Access and refresh tokens are kept through SettingsAccessor, so they are
 * written to the settings file and outlive the instance. The computed expiry time lives only in
 * the instance field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using Jayrock.Json;
using Jayrock.Json.Conversion;
using braraRex.Util;

namespace braraRex.Util.GoogleTask
{
    public class BaseGoogleTaskAPI
    {
        public const int REQUEST_GET = 0;
        public const int REQUEST_POST = 1;
        public const int REQUEST_UPDATE = 2;
        public const int REQUEST_PUT = 3;
        public const int REQUEST_DELETE = 4;
        public const int REQUEST_POST_JSON = 5;
        public const int REQUEST_UPDATE_JSON = 6;
        public const int REQUEST_PUT_JSON = 7;
        public const int REQUEST_POST_ATOM = 8;
        #region Property

        /// <summary>
        /// Reads and writes go straight to SettingsAccessor, so each assignment rewrites the
        /// settings file and all instances share the same token.
        /// </summary>
        public string ApiAccessToken
        {
            get { return SettingsAccessor.AccessTokenOfTask; }
            set { SettingsAccessor.AccessTokenOfTask = value; }
        }
        public string ApiRefreshToken
        {
            get { return SettingsAccessor.RefreshTokenOfTask; }
            set { SettingsAccessor.RefreshTokenOfTask = value; }
        }

        /// <summary>
        /// Local time at which the access token counts as expired. Only getToken sets it, and it is
        /// not saved to the settings file.
        /// </summary>
        protected Nullable<DateTime> apiExpiresIn;
        public Nullable<DateTime> ApiExpiresIn
        {
            get { return apiExpiresIn; }
            set { apiExpiresIn = value; }
        }

        protected string clientId;
        public string ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }

        protected string clientSecret;
        public string ClientSecret
        {
            get { return clientSecret; }
            set { clientSecret = value; }
        }

        protected string redirectUri;
        public string RedirectUri
        {
            get { return redirectUri; }
            set { redirectUri = value; }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// The three values are kept only when all are non-null; if any one is null, all three stay
        /// null.
        /// </summary>
        public BaseGoogleTaskAPI(string pClientId, string pClientSecret, string pRedirectUri)
        {
            clientId = null;
            clientSecret = null;
            redirectUri = null;

            if (pClientId != null && pClientSecret != null && pRedirectUri != null)
            {
                clientId = pClientId;
                clientSecret = pClientSecret;
                redirectUri = pRedirectUri;
            }
        }

        #endregion

        #region OAuth

        /// <summary>
        /// Static, so no instance is needed. The arguments are placed into the query string without
        /// URL encoding.
        /// </summary>
        public static string getAuthorizationCodeUrl(string clientId, string redirectUri)
        {
            // Get Authorization code
            return string.Format(
                "https://accounts.google.com/o/oauth2/auth?client_id={0}&redirect_uri={1}&scope=https://www.googleapis.com/auth/tasks&response_type=code",
                clientId,
                redirectUri);
        }

        /// <summary>
        /// Posts the code to the token endpoint and stores the returned tokens and expiry. Returns
        /// false for a null code, a BadRequest status, or any exception while requesting or
        /// parsing, including a reply without access_token or expires_in. ClientId, ClientSecret
        /// and RedirectUri must be non-null, because the body is built before the try and a null
        /// there throws to the caller.
        /// </summary>
        public Boolean getToken(string code)
        {
            if (code == null)
            {
                return false;
            }

            // For well-formed strings the UTF-8 round trip returns the same text. The values go
            // into the form body without URL encoding.
            string postData = string.Format(
                "client_id={0}&client_secret={1}&redirect_uri={2}&code={3}&grant_type=authorization_code",
                System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(clientId)),
                System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(clientSecret)),
                System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(redirectUri)),
                System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(code)));

            HttpWebResponse response = null;
            try
            {
                while (response == null)
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri("https://accounts.google.com/o/oauth2/token"));
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(postData);
                    request.KeepAlive = false;
                    request.ContentLength = postBytes.Length;

                    Stream instream = request.GetRequestStream();
                    instream.Write(postBytes, 0, postBytes.Length);
                    instream.Close();
                    response = (HttpWebResponse)request.GetResponse();
                }

                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    response.Close();
                    return false;
                }
                string content = "";
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    content = sr.ReadToEnd();
                }

                // The reply is parsed with Jayrock and copied into a generic dictionary so fields
                // can be looked up by name.
                System.Collections.DictionaryBase tokenJson = (System.Collections.DictionaryBase)JsonConvert.Import(content);
                Dictionary<string, object> dicToken = DictionaryBaseToDictionary(tokenJson);
                //access_token, expires_in, refresh_token, token_type
                ApiAccessToken = dicToken["access_token"].ToString();
                // A reply without "refresh_token" keeps the refresh token already stored.
                if (dicToken.ContainsKey("refresh_token"))
                {
                    ApiRefreshToken = dicToken["refresh_token"].ToString();
                }
                string expires_in = dicToken["expires_in"].ToString();
                if (apiExpiresIn != null)
                {
                    apiExpiresIn = null;
                }

                if (expires_in != null)
                {
                    // 30 seconds are taken off the lifetime so the token counts as expired
                    // slightly early. For example, expires_in 3600 gives an expiry 3570 seconds
                    // from now.
                    int intExpiresIn = int.Parse(expires_in) - 30;
                    apiExpiresIn = DateTime.Now.AddSeconds(intExpiresIn);
                }
                response.Close();
                return true;
            }
            catch
            {
                if (response != null)
                {
                    response.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// Copies each entry, keyed by its key's ToString. Two keys with the same text would make
        /// Add throw ArgumentException.
        /// </summary>
        protected Dictionary<string, object> DictionaryBaseToDictionary(System.Collections.DictionaryBase dict)
        {
            Dictionary<string, object> d = new Dictionary<string, object>(dict.Count);
            System.Collections.IEnumerator iter = dict.GetEnumerator();
            while (iter.MoveNext())
            {
                if (iter.Current != null)
                {
                    System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry)iter.Current;
                    d.Add(de.Key.ToString(), de.Value);
                }
            }
            return d;
        }
        #endregion

    }
}
