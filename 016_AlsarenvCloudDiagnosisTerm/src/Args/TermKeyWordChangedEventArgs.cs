/*
 * Event data for a keyword change, holding the keyword string exactly as passed in.
 */
using System;

namespace Alsaren.vCloud.DiagnosisTerm.Args
{
    public class TermKeyWordChangedEventArgs : EventArgs
    {
        public string KeyWord { get; }
        public TermKeyWordChangedEventArgs(string keyword)
        {
            KeyWord = keyword;
        }
    }
}
