/*
 * Declares sending a byte message, with a flag for needing an OK answer.
 */
namespace braraRex.BaseSync
{
    public interface IMessageSender
    {
        bool SendMessage(byte[] message, bool needAnswerOK);
    }
}
