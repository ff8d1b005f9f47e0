using System;

namespace Alsaren.vCloud.Common.Client.Managers
{
    /// <summary>
    /// Marks a page view model as the local implementation of a page contract (used on
    /// ParticipantCourseLivePageViewModel): Key names the page, Contract is the I*PageViewModel it implements and
    /// SharedPageKeyObject, when set, is the key under which one page instance is shared.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class LocalPageViewModelExportingAttribute : Attribute
    {
        public LocalPageViewModelExportingAttribute(string key, Type contract)
        {
            Key = key;
            Contract = contract;
        }

        public string Key { get; }

        public Type Contract { get; }

        public object SharedPageKeyObject { get; set; }
    }
}
