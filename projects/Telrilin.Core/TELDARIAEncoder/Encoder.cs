namespace Telrilin.Core.TELDARIAEncoder
{
    /// <summary>
    /// The encoder of the braraRex add-in's server payloads.
    /// </summary>
    public class Encoder : DalneLia.Encoder
    {
    }
}
