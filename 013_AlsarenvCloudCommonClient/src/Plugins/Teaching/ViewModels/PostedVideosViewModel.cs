/*
 * Tab that lists the videos the current user has posted, filtered by the teaching manager's
 * selected classes. The GetVideoInfoFromManager override fetches one page using the base class's
 * PageIndex, PageSize and UserId. It then flags each returned video as paid before returning the
 * page.
 */
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;


namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class PostedVideosViewModel:AbstractTeachingTabItemViewModel
    {
        private bool _visibilityOfPosted;

        public bool VisibilityOfPosted
        {
            get { return _visibilityOfPosted; }
            set
            {
                if (_visibilityOfPosted != value)
                {
                    _visibilityOfPosted = value;
                    OnPropertyChanged(()=>VisibilityOfPosted);
                }

            }
        }


        /// <summary>
        /// Read once from the account manager at construction, so later role changes are not picked
        /// up.
        /// </summary>
        private RoleType _roleType;
        public PostedVideosViewModel() :
            base(String.Empty)
        {
            _roleType = this.AccountManager.CurrentAccountDetail.RoleType;
        }

        protected override async Task<IEnumerable<VideoInfo>> GetVideoInfoFromManager()
        {
            var ClassIds = this.TeachingManager.SelectedClassIds;

            var result =
                 await TeachingManager.FindIPostedVideos(PageIndex, PageSize,
                    null, UserId , ClassIds);
           foreach(var p in result)
           {
               // Every returned video is marked paid, whatever the manager reported.
               p.IsPaid = true;
           }

           return result;
           
            
            
        }
    }
}
