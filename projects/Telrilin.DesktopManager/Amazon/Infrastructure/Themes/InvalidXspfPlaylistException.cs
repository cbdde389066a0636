using System;

namespace Amazon.Infrastructure.Themes
{
    /// <summary>
    /// Thrown when an XSPF document has no playlist element.
    /// </summary>
    public class InvalidXspfPlaylistException : Exception
    {
        public InvalidXspfPlaylistException(string message)
            : base(message)
        {
        }
    }
}
