/*
 * Holds one numbered description entry for binding; the constructor fixes Index and stores the
 * text in the Description property inherited from ViewModel.
 */
using System;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class AIDiagnosisDescriptionViewModel : ViewModel
    {
        public int Index { get; }

        public AIDiagnosisDescriptionViewModel(int index, String description)
        {
            Index = index;
            Description = description;
        }
    }
}
