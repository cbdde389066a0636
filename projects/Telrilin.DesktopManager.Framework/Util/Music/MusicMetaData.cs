/*
 * Reads tag metadata from a local audio file through MetadataEditor and packs it into a BaseMedia.
 * The path-based overload stores a caller-supplied remote path and a fixed Id of "0". The FileInfo
 * overload also records file size, last-write time, display name and a MIME type chosen by
 * GetMimetype from the extension. Both return null when the file does not exist, fall back to
 * "<unknown>" for a missing author, and derive the title from the file name when the Title tag is
 * absent.
 */
using System;
using System.IO;
using Telrilin.DesktopManager.Framework.Domain;

namespace Telrilin.DesktopManager.Framework.Util.Music
{
    /// <summary>
    /// 获取音频媒体元数据
    /// </summary>
    public class MusicMetaData
    {
        /// <summary>
        /// 1. 当手机向PC客户端请求最新的音乐列表时
        /// 2. 服务器会向所有的客户端发送更新请求
        /// 此时，PC就会获取本地的音频媒体信息，向服务器发送更新消息
        /// 此方法用于获取本地的音频媒体信息
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="remotePath"></param>
        /// <returns></returns>
        public static BaseMedia GetMusicMetaData(string filePath, string remotePath)
        {
            // Callers get null rather than an exception for a missing file, so they must check the
            // result.
            if (!File.Exists(filePath))
                return null;

            BaseMedia audio = new BaseMedia();

            //暂时无此用
            audio.Id = "0";

            // Path holds the remote path, not filePath; the local path is used only to open the
            // editor and, below, to derive a fallback title.
            audio.Path = remotePath;

            using (MetadataEditor editor = new MetadataEditor(filePath))
            {
                // Get attribute value 
                object objHasAuthorName = editor.GetAttributeByName("Author");
                if (objHasAuthorName != null)
                {
                    audio.Artist = objHasAuthorName.ToString();
                }

                //如果没有指定艺术家，则默认为<unknown> 其他设备会根据/unknown/image来填充背景。
                else
                {
                    audio.Artist = "<unknown>";
                }
                object HasAlbumTitle = editor.GetAttributeByName("WM/AlbumTitle");
                if (HasAlbumTitle != null)
                {
                    // Album is left unchanged when the tag is missing; unlike Artist, it gets no
                    // placeholder.
                    audio.Album = HasAlbumTitle.ToString();
                }

                // Get duration in milliseconds
                object objHasDuration = editor.GetAttributeByName("Duration");
                if (objHasDuration != null)
                {
                    // The raw tag is parsed through its string form, so a non-integer value makes
                    // Convert.ToInt64 throw. Integer division by 10000 truncates, so 2,345,678,901
                    // becomes 234,567. When the tag is absent, Duration is left unset.
                    long durationInMilisecond = Convert.ToInt64(objHasDuration.ToString()) / 10000;
                    audio.Duration = durationInMilisecond;
                }
                object HasTitle = editor.GetAttributeByName("Title");
                if (HasTitle != null)
                {
                    audio.Title = HasTitle.ToString();
                }

                //否则用路径截取生成
                else
                {
                    // Takes the text between the last backslash and the last dot:
                    // C:\Music\song.mp3 gives start 9 and length 13 - 9 = 4, so "song". With no
                    // backslash the start is 0.
                    int index = filePath.LastIndexOf('\\') + 1;
                    audio.Title = filePath.Substring(index, filePath.LastIndexOf('.') - index);
                }

                //销毁MetadataEditor对象
                editor.Dispose();
            }
            return audio;
        }

        /// <summary>
        /// 获取MusicObject元数据
        /// </summary>
        /// <param name="info"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static BaseMedia GetMusicMetaData(FileInfo info, int id)
        {
            if (!info.Exists)
            {
                return null;
            }

            BaseMedia audio = new BaseMedia();

            // Unlike the other overload, Path is the local full path and Id is the caller's number
            // in string form.
            audio.Path = info.FullName;

            audio.Id = id.ToString();

            audio.Size = info.Length;//以字节为单位

            // Local last-write time in 24-hour form, so 2:05 pm is written as 14:05:00.
            audio.UpdateTime = info.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss");

            audio.DisplayName = info.Name;

            using (MetadataEditor editor = new MetadataEditor(info.FullName))
            {
                // Get attribute value 
                object objHasAuthorName = editor.GetAttributeByName("Author");
                if (objHasAuthorName != null)
                {
                    audio.Artist = objHasAuthorName.ToString();
                }

                //如果没有指定艺术家，则默认为<unknown> 其他设备会根据/unknown/image来填充背景。
                else
                {
                    audio.Artist = "<unknown>";
                }
                object HasAlbumTitle = editor.GetAttributeByName("WM/AlbumTitle");
                if (HasAlbumTitle != null)
                {
                    audio.Album = HasAlbumTitle.ToString();
                }

                // Get duration in milliseconds
                object objHasDuration = editor.GetAttributeByName("Duration");
                if (objHasDuration != null)
                {
                    long durationInMilisecond = Convert.ToInt64(objHasDuration.ToString()) / 10000;
                    audio.Duration = durationInMilisecond;
                }
                object HasTitle = editor.GetAttributeByName("Title");
                if (HasTitle != null)
                {
                    audio.Title = HasTitle.ToString();
                }

                //否则用路径截取生成
                else
                {
                    // Drops only the last extension, so "a.b.mp3" gives "a.b"; a name without
                    // any dot is used as it is.
                    audio.Title = Path.GetFileNameWithoutExtension(info.Name);
                }

                //获取对应的mimetype
                audio.MimeType = GetMimetype(info);
                editor.Dispose();
            }
            return audio;
        }

        /// <summary>
        /// Compares the extension case-insensitively after stripping the leading dot, so ".WAV"
        /// gives "audio/wav". Unlisted extensions, an empty extension and mp4 all yield
        /// "audio/mpeg".
        /// </summary>
        public static string GetMimetype(FileInfo info)
        {
            //support(3GPP, mid, mp3, mp4, ogg, wav, wma)
            string ext = info.Extension.TrimStart('.');
            // Default for any extension that no branch below matches.
            string mimetype = "audio/mpeg";
            if (ext.Equals("3gp", StringComparison.InvariantCultureIgnoreCase) || ext.Equals("3gpp", StringComparison.InvariantCultureIgnoreCase))
            {
                mimetype = "audio/3gpp";
            }
            else if (ext.Equals("mp3", StringComparison.InvariantCultureIgnoreCase) || ext.Equals("mp4", StringComparison.InvariantCultureIgnoreCase))
            {
                mimetype = "audio/mpeg";
            }
            else if (ext.Equals("wma", StringComparison.InvariantCultureIgnoreCase))
            {
                mimetype = "audio/wma";
            }
            else if (ext.Equals("wav", StringComparison.InvariantCultureIgnoreCase))
            {
                mimetype = "audio/wav";
            }
            else if (ext.Equals("mid", StringComparison.InvariantCultureIgnoreCase))
            {
                mimetype = "audio/mid";
            }
            else if (ext.Equals("ogg", StringComparison.InvariantCultureIgnoreCase))
            {
                mimetype = "audio/ogg";
            }
            return mimetype;
        }

    }
}
