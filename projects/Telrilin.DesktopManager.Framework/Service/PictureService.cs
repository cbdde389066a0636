using System;

using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.Framework.Service
{
    public class PictureService : MediaService
    {
        /// <summary>
        /// Asks the phone to make the photo at t.Path its wallpaper and returns whatever
        /// RevMessage reports. The path must be the one the phone knows, not a local copy.
        /// </summary>
        public static bool SetWallPaper(BaseMedia t)
        {
            try
            {
                if (t == null)
                {
                    return false;
                }
                String commond = CommondFactory.GenCommond(Commond.SERVICE_MEDIA, Commond.METHOD_SET_WALLPAPER, t.Path);
                return MediaService.RevMessage(commond);
            }
            catch { }
            return false;
        }
    }
}
