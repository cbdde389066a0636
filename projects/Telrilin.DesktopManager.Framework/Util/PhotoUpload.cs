using System.Collections.Generic;
using System.Net;

namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// Posts photos to a sharing service (TwitPic, Facebook): each file is one multipart upload to
    /// the address, whose query string carries the text, under the account's HTTP sign-in.
    /// </summary>
    public class PhotoUpload
    {
        /// <summary>
        /// Uploads the files in turn. A WebException ends it: without a Response when the service
        /// can't be reached, with one when it refused the upload.
        /// </summary>
        public static void Post(string address, IList<string> files, string userName, string password)
        {
            using (WebClient client = new WebClient())
            {
                client.Credentials = new NetworkCredential(userName, password);
                foreach (string file in files)
                {
                    client.UploadFile(address, file);
                }
            }
        }
    }
}
