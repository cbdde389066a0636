namespace braraRex.BaseSync
{
    /// <summary>
    /// The id of an entry not stored yet.
    /// </summary>
    public enum PaarungType
    {
        NONE = 0
    }

    /// <summary>
    /// Custom type codes (0, as the phone's contacts store a labelled entry): an e-mail of an
    /// Outlook slot is labelled "Email1".."Email3", an IM address "IM".
    /// </summary>
    public enum MailType
    {
        NONE = 0
    }

    public enum ImType
    {
        NONE = 0
    }

    public enum PhotoType
    {
        NONE = 0
    }
}
