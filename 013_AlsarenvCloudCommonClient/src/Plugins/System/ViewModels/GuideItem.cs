/*
 * A test-list entry that implements ITestItem with a fixed translated name and High quality,
 * carrying a caller-supplied position and guide flag; only Index can change after construction.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public class GuideItem : ViewModel, ITestItem
    {
        public int Index { get; set; }

        /// <summary>
        /// Evaluated on each read rather than cached.
        /// </summary>
        public string TestItemName => TranslateHelper.Translate("StartGuide");

        public Quality Quality => Quality.High;

        public bool IsGuide { get; }

        public GuideItem(bool isGuide,int index)
        {
            IsGuide = isGuide;
            Index = index;
        }

        public  void StartTest()
        {
            
        }

        public void StopTest()
        {
            
        }
    }
}
