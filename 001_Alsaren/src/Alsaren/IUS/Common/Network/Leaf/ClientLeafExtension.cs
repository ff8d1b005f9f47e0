/*
 * Adds send helpers to ClientLeaf that prepare a message and then hand it to the leaf's own
 * token-based Send. Two static hooks shape each outgoing DictionaryMessage, and both are
 * registered once and shared by every ClientLeaf in the process. The first supplies a message to
 * append, the second may replace the whole message, and only after both run are the properties
 * written. The two blocking-style overloads retry a failed send up to three times with a
 * one-second pause, but rethrow a connection timeout at once. The callback overloads make a single
 * attempt.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public static class ClientLeafExtension
    {
        /// <summary>
        /// Shared by all ClientLeaf instances, so registering again replaces the previous function
        /// for every leaf. While it is null, nothing is appended.
        /// </summary>
        private static Func<Message> _getAccountDataMessage;

        /// <summary>
        /// The clientLeaf argument is only the extension receiver; the function goes into the
        /// static field, not into that leaf.
        /// </summary>
        public static void RegisterGetAccountDataMessageFunc(this ClientLeaf clientLeaf, Func<Message> getAccountData)
        {
            _getAccountDataMessage = getAccountData;
        }

        /// <summary>
        /// The newer hook: it gets each DictionaryMessage before it is sent and returns the message to send.
        /// Static like the one above.
        /// </summary>
        private static Func<Message, Message> _setAccountDataMessage;

        /// <summary>
        /// As with the getter hook, the last registration wins for every leaf, and a null function
        /// turns the hook off.
        /// </summary>
        public static void RegisterSetAccountDataMessageFunc(this ClientLeaf clientLeaf, Func<Message, Message> setAccountData)
        {
            _setAccountDataMessage = setAccountData;
        }

        public static Message Send(this ClientLeaf clientLeaf, Message message, int timeout = 10000)
        {
            // Nothing ever sets this event, so the WaitOne below simply blocks for the full second
            // between attempts.
            var waiter = new ManualResetEvent(false);
            // Counts attempts. With 1 here and the >= 3 check, a send is tried at most three
            // times, with two one-second waits, before the third failure is rethrown.
            var sendTimes = 1;

            // Taken once, before the loop, so every retry carries the same token.
            var transferToken = clientLeaf.ApplyToken();

            if (message is DictionaryMessage dictionaryMessage)
            {
                if (_getAccountDataMessage != null)
                {
                    var accountDataMessage = _getAccountDataMessage.Invoke();
                    // Appended to the original message. If the hook below returns a different
                    // object, this data travels with it only if the hook copies it.
                    dictionaryMessage.AddMessage(accountDataMessage);
                }

                // The hook runs before the properties are written into the message, so what it sets (a
                // request's AccountData) is sent.
                if (_setAccountDataMessage != null)
                {
                    message = _setAccountDataMessage(message);
                }
                // The hook may return a message that is not a DictionaryMessage; then no
                // properties are written and the message is sent as returned.
                if (message is DictionaryMessage withAccountData)
                {
                    TransferMessageHelper.SetMessageProperties(withAccountData);
                }
            }

            while (true)
            {
                try
                {
                    return clientLeaf.Send(transferToken, message, timeout);
                }
                catch (ConnectionTimeoutException)
                {
                    // Logs the leaf's Online state before rethrowing, so a timeout is never
                    // retried.
                    Logger.WriteLineInfo(
                        string.Format("Clintleaf Extention: Current client leaf status: {0}", clientLeaf.Online));
                    Logger.WriteLineError(string.Format("Message {0} ConnectionTimeoutException", message.GetType()));
                    throw;
                }
                catch (Exception)
                {
                    // Trace: the first failure waits and moves 1 to 2, the second waits and moves
                    // 2 to 3, and the third failure rethrows here.
                    if (sendTimes >= 3)
                    {
                        throw;
                    }

                    waiter.WaitOne(TimeSpan.FromSeconds(1));

                    sendTimes++;
                }
            }
        }

        public static void Send(this ClientLeaf clientLeaf, Message message,
            Action<SequenceSendResult> resultCallback)
        {
            var token = clientLeaf.ApplyToken();

            if (message is DictionaryMessage dictionaryMessage)
            {
                if (_getAccountDataMessage != null)
                {
                    var accountDataMessage = _getAccountDataMessage.Invoke();
                    dictionaryMessage.AddMessage(accountDataMessage);
                }

                // Hook first, then the properties are written (see Send).
                if (_setAccountDataMessage != null)
                {
                    message = _setAccountDataMessage(message);
                }
                if (message is DictionaryMessage withAccountData)
                {
                    TransferMessageHelper.SetMessageProperties(withAccountData);
                }
            }

            // One attempt only, with no retry loop; the trailing 0 is passed to ClientLeaf.Send
            // unchanged.
            clientLeaf.Send(token, message, resultCallback, 0);
        }

        /// <summary>
        /// Same preparation and retry rules as the blocking Send, but the pause uses Task.Delay, so
        /// no thread is blocked while waiting.
        /// </summary>
        public static async Task<Message> SendAsync(this ClientLeaf clientLeaf, Message message, int timeout = 10000)
        {
            var sendTimes = 1;

            var transferToken = clientLeaf.ApplyToken();

            if (message is DictionaryMessage dictionaryMessage)
            {
                if (_getAccountDataMessage != null)
                {
                    var accountDataMessage = _getAccountDataMessage.Invoke();
                    dictionaryMessage.AddMessage(accountDataMessage);
                }

                // Hook first, then the properties are written (see Send).
                if (_setAccountDataMessage != null)
                {
                    message = _setAccountDataMessage(message);
                }
                if (message is DictionaryMessage withAccountData)
                {
                    TransferMessageHelper.SetMessageProperties(withAccountData);
                }
            }

            while (true)
            {
                try
                {
                    return await clientLeaf.SendAsync(transferToken, message, timeout);
                }
                catch (ConnectionTimeoutException)
                {
                    // Unlike the blocking Send, the Online state is not logged before the rethrow.
                    Logger.WriteLineError(string.Format("Message {0} ConnectionTimeoutException", message.GetType()));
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
        /// The body contains no await, so all of it, including the send, runs synchronously on the
        /// calling thread. An exception thrown inside is stored in the returned task rather than
        /// thrown at the call.
        /// </summary>
        public static async Task SendAsync(this ClientLeaf clientLeaf, Message message,
            Action<SequenceSendResult> resultCallback)
        {
            var token = clientLeaf.ApplyToken();

            if (message is DictionaryMessage dictionaryMessage)
            {
                if (_getAccountDataMessage != null)
                {
                    var accountDataMessage = _getAccountDataMessage.Invoke();
                    dictionaryMessage.AddMessage(accountDataMessage);
                }

                // Hook first, then the properties are written (see Send).
                if (_setAccountDataMessage != null)
                {
                    message = _setAccountDataMessage(message);
                }
                if (message is DictionaryMessage withAccountData)
                {
                    TransferMessageHelper.SetMessageProperties(withAccountData);
                }
            }

            clientLeaf.Send(token, message, resultCallback, 0);
        }
    }
}
