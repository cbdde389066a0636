/*
 * Sends a set-ringtone command carrying a media file's path through the media service, and formats
 * millisecond durations as hours:minutes:seconds text.
 */
using System;

using Telrilin.DesktopManager.Framework.Command;
using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.Framework.Service
{
    public class AudioService : MediaService
    {
        public static bool SetRingtone(BaseMedia t)
        {
            string service = Commond.SERVICE_MEDIA;
            string method = Commond.METHOD_SET_RINGTONES;
            string message = CommondFactory.GenCommond(service, method, t.Path);
            return MediaService.RevMessage(message);
        }

        /// <summary>
        /// 将默认单位为毫秒的播放时长转换为标准的时长样式
        /// </summary>
        /// <param name="duration">单位为毫秒的播放时长</param>
        /// <returns>标准时长样式的字符串</returns>
        public static String DurationToString(long duration)
        {
            // Milliseconds are truncated to whole seconds, and the parts are not zero-padded:
            // 3,725,000 ms gives d=3725, seconds=5, minutes=62, hours=1, minutes=2, so the result
            // is "1:2:5".
            long d = duration / 1000;
            long seconds = d % 60;
            long minutes = d / 60;
            long hours = minutes / 60;
            minutes = minutes % 60;

            return hours + ":" + minutes + ":" + seconds;
        }
    }
}
