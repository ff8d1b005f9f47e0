/*
 * Convenience send methods for ClientLeaf. They apply a fresh transfer token, attach account data
 * and message properties to dictionary messages, and then call the token-taking overloads of
 * ClientLeaf. The request-and-reply forms retry failed sends, while the streaming forms send once.
 * The account-data provider is a single static delegate shared by every ClientLeaf in the process.
 */
namespace Alsaren.IUS.Common.Network.Leaf
{
    using Log;
    using Transfer;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public static class ClientLeafExtension
    {
        /// <summary>
        /// Static, so the last registration wins for every leaf. The clientLeaf argument of the
        /// register method is not used.
        /// </summary>
        private static Func<Message> _getAccountDataMessage;

        public static void RegisterGetAccountDataMessageFunc(this ClientLeaf clientLeaf,Func<Message> getAccountData)
        {
            _getAccountDataMessage = getAccountData;
        }

        /// <summary>
        /// Makes up to three attempts, with a one-second pause between them.
        /// ConnectionTimeoutException is rethrown at once without a retry.
        /// </summary>
        public static Message Send(this ClientLeaf clientLeaf, Message message, int timeout = 10000)
        {
            // Never set, so the WaitOne below serves only as a one-second pause.
            ManualResetEvent manual = new ManualResetEvent(false);
            int sendTimes = 1;
            // ApplyToken throws InvalidOperationException on a closed leaf, before any attempt is
            // made. The same token is reused for every attempt, so a receiving Leaf that still
            // caches its reply under this token resends that reply instead of raising
            // MessageArrived again.
            TransferToken transferToken = clientLeaf.ApplyToken();
            DictionaryMessage dictionaryMessage = message as DictionaryMessage;
            // Only a DictionaryMessage gets the account data and properties. The caller's message
            // is changed in place, once, before the retry loop.
            if (dictionaryMessage != null)
            {
                if (_getAccountDataMessage!=null)
                {
                    Message userAccountMessage = _getAccountDataMessage();
                    dictionaryMessage.AddMessage(userAccountMessage);
                }
                TransferMessageHelper.SetMessageProperties(dictionaryMessage);
            }
           
            while (true)
            {
                try
                {
                    return clientLeaf.Send(transferToken, message, timeout);
                }
                catch (ConnectionTimeoutException)
                {
                    Logger.WriteLineInfo($"Clintleaf Extention: Current client leaf status: {clientLeaf.Online}");
                    Logger.WriteLineError($"Message {message.GetType()} ConnectionTimeoutException");
                    throw;
                }
                catch (Exception)
                {
                    // Example: attempt 1 fails with sendTimes 1, so it pauses and sendTimes
                    // becomes 2. Attempt 2 fails, it pauses again and sendTimes becomes 3. Attempt
                    // 3 fails and 3 >= 3 rethrows, so there are at most three sends and two
                    // pauses.
                    if (sendTimes >= 3)
                    {
                        throw;
                    }
                    manual.WaitOne(TimeSpan.FromSeconds(1));
                    sendTimes++;
                }
            }
        }

        /// <summary>
        /// Streaming send with the same preparation but no retry; the timeout passed through is 0.
        /// </summary>
        public static void Send(this ClientLeaf clientLeaf, Message message, Action<SequenceSendResult> resultCallback)
        {
            TransferToken transferToken = clientLeaf.ApplyToken();
            DictionaryMessage dictionaryMessage = message as DictionaryMessage;
            if (dictionaryMessage != null)
            {
                if(_getAccountDataMessage!=null)
                {
                    Message userAccountMessage = _getAccountDataMessage();
                    dictionaryMessage.AddMessage(userAccountMessage);
                }
                TransferMessageHelper.SetMessageProperties(dictionaryMessage);
            }
            clientLeaf.Send(transferToken, message, resultCallback,0);
        }

        /// <summary>
        /// Awaitable copy of the retrying Send. Task.Delay replaces the blocking pause, and the
        /// same three-attempt limit applies.
        /// </summary>
        public static async Task<Message> SendAsync(this ClientLeaf clientLeaf, 
                                                    Message message, 
                                                    int timeout = 10000)
        {
            int sendTimes = 1;
            TransferToken transferToken = clientLeaf.ApplyToken();
            DictionaryMessage dictionaryMessage = message as DictionaryMessage;
            if (dictionaryMessage != null)
            {
                if (_getAccountDataMessage !=null)
                {
                    Message userAccountMessage = _getAccountDataMessage();                    
                    dictionaryMessage.AddMessage(userAccountMessage);
                }
                TransferMessageHelper.SetMessageProperties(dictionaryMessage);
            }
           
            while (true)
            {
                try
                {
                    return await clientLeaf.SendAsync(transferToken, message, timeout);
                }
                catch (ConnectionTimeoutException)
                {
                    Logger.WriteLineError($"Message {message.GetType()} ConnectionTimeoutException");
                    throw;
                }
                catch (Exception)
                {
                    if (sendTimes >= 3)
                    {
                        throw;
                    }
                    await Task.Delay(TimeSpan.FromSeconds(1));
                    sendTimes++;
                }
            }
        }

        /// <summary>
        /// Prepares the message like the other overloads, then calls the blocking streaming
        /// ClientLeaf.Send with a zero timeout. There is no await, so the whole send finishes
        /// before the task is returned.
        /// </summary>
        public static async Task SendAsync(this ClientLeaf clientLeaf, 
                                        Message message,
                                        Action<SequenceSendResult> resultCallback)
        {
            TransferToken transferToken = clientLeaf.ApplyToken();
            DictionaryMessage dictionaryMessage = message as DictionaryMessage;
            if (dictionaryMessage != null)
            {
                if (_getAccountDataMessage !=null)
                {
                    Message userAccountMessage = _getAccountDataMessage();
                    dictionaryMessage.AddMessage(userAccountMessage);
                }
                TransferMessageHelper.SetMessageProperties(dictionaryMessage);
            }
            clientLeaf.Send(transferToken, message, resultCallback, 0);
        }
    }
}
