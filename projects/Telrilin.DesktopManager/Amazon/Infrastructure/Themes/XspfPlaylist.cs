/*
 * Builds an in-memory model of an XSPF playlist from an XPath navigator. The constructor parses
 * right away, reading the title, creator and tracks of the first playlist element it finds. Each
 * track node is handed to XspfTrack along with the same namespace manager. ToString renders the
 * result as a multi-line text summary.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace Amazon.Infrastructure.Themes
{
    public class XspfPlaylist
    {
        string mCreator;
        string mTitle;
        /// <summary>
        /// Filled only by Parse. Tracks returns this same mutable collection, so changes made by
        /// callers show up here and in ToString.
        /// </summary>
        readonly Collection<XspfTrack> mTracks = new Collection<XspfTrack>();

        public XspfPlaylist(XPathNavigator nav)
        {
            Parse(nav);
        }

        void Parse(XPathNavigator nav)
        {
            var nsmgr = new XmlNamespaceManager(nav.NameTable);
            nsmgr.AddNamespace("ns5", "http://internal.example/digital/video/ucp");
            nsmgr.AddNamespace("xspf", "http://xspf.org/ns/0/");

            // Every query uses the "xspf" prefix, which resolves to the XSPF namespace bound on the
            // line above. Elements in any other namespace never match. "//" searches the whole
            // document, and the first playlist in document order wins.
            var playlist = nav.SelectSingleNode("//xspf:playlist", nsmgr);
            if (playlist == null) {
                // Title and creator are optional. When absent they stay null, and ToString leaves
                // out their lines.
                throw new InvalidXspfPlaylistException("Xml doc is missing playlist element");
            }

            var titleNav = playlist.SelectSingleNode("xspf:title", nsmgr);
            if (titleNav != null) {
                // XPathNavigator.ToString gives the node's string value, which is the concatenated
                // text of the element.
                mTitle = titleNav.ToString();
            }

            var creatorNav = playlist.SelectSingleNode("xspf:creator", nsmgr);
            if (creatorNav != null) {
                mCreator = creatorNav.ToString();
            }

            // Only track elements under a trackList child of this playlist are matched, across all
            // such trackLists, in document order.
            var trackLists = playlist.Select("xspf:trackList/xspf:track", nsmgr);
            foreach (XPathNavigator trackList in trackLists) {
                mTracks.Add(new XspfTrack(trackList, nsmgr));
            }
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            if (mTitle != null) {
                builder.AppendFormat("Title: {0}" + Environment.NewLine, mTitle);
            }
            if (mCreator != null) {
                builder.AppendFormat("Creator: {0}" + Environment.NewLine, mCreator);
            }
            builder.AppendFormat("Track Count: {0}" + Environment.NewLine, mTracks.Count);

            // Numbering starts at 1. For example, two tracks produce "Track 1:" and "Track 2:"
            // headers, each followed by that track's own text.
            int i = 1;
            foreach (XspfTrack track in mTracks) {
                builder.AppendFormat("Track {0}:" + Environment.NewLine, i++);
                builder.Append(track.ToString());
            }

            return builder.ToString();
        }

        public string Creator
        {
            get { return mCreator; }
        }

        public string Title
        {
            get { return mTitle; }
        }

        public Collection<XspfTrack> Tracks
        {
            get { return mTracks; }
        }
    }
}
