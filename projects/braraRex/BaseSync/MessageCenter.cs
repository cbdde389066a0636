/*
 * Keeps a list of message senders and sends each outgoing byte message to all of them, reporting
 * whether every sender succeeded.
 */
using System.Collections.Generic;

namespace braraRex.BaseSync
{
    public class MessageCenter
    {
        List<IMessageSender> messageSenderList = new List<IMessageSender>();

        /// <summary>
        /// Registration is by object identity: a sender already in the list is not added a second
        /// time, and both paths report true.
        /// </summary>
        public bool AddRegister(IMessageSender messageSender)
        {
            for (int i = 0; i < messageSenderList.Count; i++)
            {
                if (ReferenceEquals(messageSender, messageSenderList[i]))
                {
                    return true;
                }
            }

            messageSenderList.Add(messageSender);
			
			return true;
        }

        public bool RemoveReister(IMessageSender messageSender)
        {
            for (int i = 0; i < messageSenderList.Count; i++)
            {
                if (ReferenceEquals(messageSender, messageSenderList[i]))
                {
                    messageSenderList.Remove(messageSender);
                    break;
                }
            }
			
			return true;
        }

        public bool SendMessage(byte[] message)
        {
			return SendMessage(message, false);
		}

        /// <summary>
        /// Calls every registered sender even after one fails, so one failure never skips later
        /// senders. Returns false if any sender failed, and true when the list is empty.
        /// </summary>
        public bool SendMessage(byte[] message, bool needAnswerOK)
        {
            bool isSuccess = true;
            for (int i = 0; i < messageSenderList.Count; i++)
            {
                bool b = messageSenderList[i].SendMessage(message, needAnswerOK);
				if(!b)
				{
					isSuccess = false;
				}
            }
			return isSuccess;
        }

        public bool ClearRegister()
        {
            messageSenderList.Clear();
			return true;
        }
    }
}
