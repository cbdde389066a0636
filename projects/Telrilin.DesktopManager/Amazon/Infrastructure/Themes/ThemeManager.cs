using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Xml;
using Amazon.Infrastructure.Requests;

namespace Amazon.Infrastructure.Themes
{
    /// <summary>
    /// The music store's items and its album look-up through the Product Advertising API
    /// (ItemLookup). The keys are placeholders, as in ThemeUtil, so a look-up is refused by the
    /// service and gives null.
    /// </summary>
    public class ThemeManager
    {
        private const string MY_AWS_ACCESS_KEY_ID = "YOUR_AWS_ACCESS_KEY_ID";
        private const string MY_AWS_SECRET_KEY = "YOUR_AWS_SECRET_KEY";
        private const string DESTINATION = "ecs.amazonaws.com";
        private const string NAMESPACE = "http://webservices.amazon.com/AWSECommerceService/2010-11-01";

        /// <summary>
        /// The store's associate tag, sent with look-ups and preview links.
        /// </summary>
        public static string AssociateTag = "YOUR_ASSOCIATE_TAG";

        /// <summary>
        /// One search result as ThemeUtil.ArtistTracks reads it from ItemAttributes.
        /// </summary>
        public class BaseTrack
        {
            public string ASIN;
            public string DetailPage;
            public List<string> Artist;
            public string Binding;
            public string Publisher;
            public string Title;
            public string Group;
            public string NumberOfDiscs;
            public string ReleaseDate;
            public string Format;
            /// <summary>Running time in seconds.</summary>
            public uint Duration;
        }

        /// <summary>
        /// What the store page shows of a track or an album.
        /// </summary>
        public class Item
        {
            public string ASIN;
            public string Title;
            public string Creator;
            public string ArtistASIN;
            public string Price;
            public bool IsFree;
            /// <summary>The cover once loaded; null until then.</summary>
            public Image Icon;
            /// <summary>Where the cover is.</summary>
            public Uri Image;
            public DateTime ReleaseDate;
        }

        public class Track : Item
        {
            public string AlbumASIN;
            /// <summary>Length in milliseconds.</summary>
            public double Duration;
        }

        public class Album : Item
        {
            public string Copyright;
            public IList<Track> TrackList;
        }

        public class Artist
        {
            public string ASIN;
            public string Name;
        }

        /// <summary>
        /// Looks an album up by its ASIN with its attributes, price, cover and track list. Null
        /// when the service cannot be reached, refuses the request or knows no such item.
        /// </summary>
        public static Album LookupAlbum(string asin, string associateTag)
        {
            try
            {
                SignedRequestHelper helper = new SignedRequestHelper(MY_AWS_ACCESS_KEY_ID, MY_AWS_SECRET_KEY, DESTINATION);
                string url = helper.Sign("Service=AWSECommerceService&Version=2010-11-01&Operation=ItemLookup&ItemId=" + asin
                    + "&AssociateTag=" + associateTag + "&ResponseGroup=ItemAttributes,Images,OfferSummary,Tracks");
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                using (WebResponse response = WebRequest.Create(url).GetResponse())
                {
                    xml.Load(response.GetResponseStream());
                }
                XmlNamespaceManager ns = new XmlNamespaceManager(xml.NameTable);
                ns.AddNamespace("a", NAMESPACE);
                XmlNode item = xml.SelectSingleNode("//a:Item", ns);
                if (item == null)
                {
                    return null;
                }
                Album album = new Album();
                album.ASIN = Text(item, "a:ASIN", ns);
                album.Title = Text(item, "a:ItemAttributes/a:Title", ns);
                album.Creator = Text(item, "a:ItemAttributes/a:Artist", ns);
                album.Copyright = Text(item, "a:ItemAttributes/a:Label", ns);
                DateTime.TryParse(Text(item, "a:ItemAttributes/a:ReleaseDate", ns), CultureInfo.InvariantCulture, DateTimeStyles.None, out album.ReleaseDate);
                album.Price = Text(item, "a:OfferSummary/a:LowestNewPrice/a:FormattedPrice", ns);
                album.IsFree = Text(item, "a:OfferSummary/a:LowestNewPrice/a:Amount", ns) == "0";
                Uri.TryCreate(Text(item, "a:LargeImage/a:URL", ns), UriKind.Absolute, out album.Image);
                album.TrackList = new List<Track>();
                foreach (XmlNode node in item.SelectNodes("a:Tracks/a:Disc/a:Track", ns))
                {
                    Track track = new Track();
                    track.Title = node.InnerText;
                    track.Creator = album.Creator;
                    track.AlbumASIN = album.ASIN;
                    track.ReleaseDate = album.ReleaseDate;
                    album.TrackList.Add(track);
                }
                return album;
            }
            catch
            {
                return null;
            }
        }

        private static string Text(XmlNode node, string path, XmlNamespaceManager ns)
        {
            XmlNode found = node.SelectSingleNode(path, ns);
            return found == null ? "" : found.InnerText;
        }
    }
}
