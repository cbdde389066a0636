/*
 * Turns one XSPF playlist track element into an object whose values are fixed after construction.
 * The constructor calls Parse once. Parse queries child elements relative to the given navigator
 * under the "xspf" prefix and stores each one it finds through private setters. Missing elements
 * leave strings and Uris null and numbers zero. ToString uses null and zero to decide which of
 * seven fields to print as "Label: value" lines.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace Amazon.Infrastructure.Themes
{
    public class XspfTrack
    {
        private string album;
        private string albumASIN;
        private string asin;
        private string creator;
        private uint duration;
        private long fileSize;
        private string genre;
        private Uri image;
        private Uri location;
        private string title;
        private uint trackNumber;

        /// <summary>
        /// The navigator must sit on the track element itself, because every query in Parse is a
        /// relative child path. nsMgr must map the "xspf" prefix those paths use.
        /// </summary>
        public XspfTrack(XPathNavigator nav, XmlNamespaceManager nsMgr)
        {
            Parse(nav, nsMgr);
        }

        public string Album
        {
            get
            {
                return album; 
            }

            private set
            {
                album = value; 
            }
        }

        public string AlbumASIN
        {
            get
            {
                return albumASIN; 
            }

            private set
            {
                albumASIN = value; 
            }
        }

        public string ASIN
        {
            get
            {
                return asin; 
            }

            private set
            {
                asin = value; 
            }
        }

        public string Creator
        {
            get
            {
                return creator;
            }

            private set
            {
                creator = value; 
            }
        }

        public uint Duration
        {
            get
            {
                return duration; 
            }

            private set
            {
                duration = value; 
            }
        }

        public long FileSize
        {
            get
            {
                return fileSize; 
            }

            private set
            {
                fileSize = value; 
            }
        }

        public string Genre
        {
            get
            {
                return genre; 
            }

            private set
            {
                genre = value; 
            }
        }

        public Uri Image
        {
            get
            {
                return image; 
            }

            private set
            {
                image = value; 
            }
        }
                
        public Uri Location
        {
            get
            {
                return location; 
            }

            private set
            {
                location = value; 
            }
        }

        public string Title
        {
            get
            {
                return title; 
            }
            
            private set
            {
                title = value;
            }
        }

        public uint TrackNumber
        {
            get
            {
                return trackNumber; 
            }
            
            private set
            {
                trackNumber = value;
            }
        }

        /// <summary>
        /// Each lookup takes the first matching child, and ToString on the navigator yields that
        /// node's text content. No conversion is guarded, so text that is not an absolute URI, or a
        /// number that is empty, negative or too large, throws out of the constructor and no track
        /// is created.
        /// </summary>
        private void Parse(XPathNavigator nav, XmlNamespaceManager nsMgr)
        {
            XPathNavigator tmp = nav.SelectSingleNode("xspf:creator", nsMgr);
            if(tmp != null)
                this.Creator = tmp.ToString();

            tmp = nav.SelectSingleNode("xspf:album", nsMgr);
            if(tmp != null)
                this.Album = tmp.ToString();

            tmp = nav.SelectSingleNode("xspf:title", nsMgr);
            if(tmp != null)
                this.Title = tmp.ToString();

            tmp = nav.SelectSingleNode("xspf:location", nsMgr);
            if(tmp != null)
            {
                this.Location = new Uri(tmp.ToString());
                // Uri.Query is empty when the location has no query, and otherwise begins with
                // "?", which is dropped before the parameters are split on '&'.
                string query = this.Location.Query.StartsWith("?") ? this.Location.Query.Substring(1) : this.Location.Query;

                string URL;

                foreach(string s in query.Split(new char[]{'&'}))
                {
                    if(s.StartsWith("URL="))
                    {
                        // Only the text between the first and second '=' is kept, so any '='
                        // inside the value must be percent-encoded to survive.
                        URL = s.Split(new char[]{'='})[1];
                        this.Location = new Uri(Uri.UnescapeDataString(URL));
                    }
                }
            }

            tmp = nav.SelectSingleNode("xspf:image", nsMgr);
            if(tmp != null)
                this.Image = new Uri(tmp.ToString());

            tmp = nav.SelectSingleNode("xspf:duration", nsMgr);
            if(tmp != null)
                this.Duration = Convert.ToUInt32(tmp.ToString()); 

            tmp = nav.SelectSingleNode("xspf:trackNum", nsMgr);
            if(tmp != null)
                this.TrackNumber = Convert.ToUInt32(tmp.ToString()); 

            // Amazon-specific values come from meta elements matched by their exact rel attribute,
            // and the element text is the value.
            tmp = nav.SelectSingleNode("xspf:meta[@rel='http://www.amazon.com/dmusic/ASIN']", nsMgr);
            if(tmp != null)
                this.ASIN = tmp.ToString();

            tmp = nav.SelectSingleNode("xspf:meta[@rel='http://www.amazon.com/dmusic/albumASIN']", nsMgr);
            if(tmp != null)
                this.AlbumASIN = tmp.ToString();
          
            tmp = nav.SelectSingleNode("xspf:meta[@rel='http://www.amazon.com/dmusic/primaryGenre']", nsMgr);
            if(tmp != null)
                this.Genre = tmp.ToString();

            tmp = nav.SelectSingleNode("xspf:meta[@rel='http://www.amazon.com/dmusic/fileSize']", nsMgr);
            // File size is parsed as a signed 64-bit number, unlike the unsigned 32-bit duration
            // and track number.
            if(tmp != null)
                this.FileSize = Convert.ToInt64(tmp.ToString());
        }
        
        /// <summary>
        /// Only creator, album, title, location, image, duration and track number are printed.
        /// ASIN, album ASIN, genre and file size never appear.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            
            if(Creator != null)
                sb.AppendFormat("Creator: {0}{1}", Creator, Environment.NewLine);
            
            if(Album != null)
                sb.AppendFormat("Album: {0}{1}", Album, Environment.NewLine);
            
            if(Title != null)
                sb.AppendFormat("Title: {0}{1}", Title, Environment.NewLine);
            
            if(Location != null)
                sb.AppendFormat("Location: {0}{1}", Location, Environment.NewLine);
            
            if(Image != null)
                sb.AppendFormat("Image: {0}{1}", Image, Environment.NewLine);
            
            // Zero stands for "not set", so a track whose parsed duration or track number really
            // is 0 is left out as well.
            if(Duration != 0)
                sb.AppendFormat("Duration: {0}{1}", Duration, Environment.NewLine);
            
            if(TrackNumber != 0)
                sb.AppendFormat("Number: {0}{1}", TrackNumber, Environment.NewLine);
            
            return sb.ToString();
        }
    }
}
