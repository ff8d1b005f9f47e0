/*
 * Event data holding one keyword string, set once in the constructor and never changed.
 */
using System;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.DiagnosisTerm.Args
{
    public class TermKeyWordChangedEventArgs : EventArgs
    {
        public string KeyWord { get; }
        public TermKeyWordChangedEventArgs(string keyword)
        {
            this.KeyWord = keyword;
        }
    }
}
