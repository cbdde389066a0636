namespace Telrilin.Core.I8NEncoder
{
    /// <summary>
    /// The encoder of the settings files and the feedback payload; the count may come as the
    /// file's header byte.
    /// </summary>
    public class Encoder : DalneLia.Encoder
    {
        public string[] getDecodingString(string source, uint count)
        {
            return getDecodingString(source, (int)count);
        }
    }
}
