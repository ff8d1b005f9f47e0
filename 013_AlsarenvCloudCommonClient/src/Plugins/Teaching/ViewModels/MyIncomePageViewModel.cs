/*
 * Shows the signed-in user's total income from teaching. The constructor captures the account role
 * and the client account Id. GetIncome asks the teaching manager for that Id's total and rounds it
 * to two places. It raises the change notice for myIncome by hand, because myIncome is a plain
 * auto-property. Refresh wraps GetIncome with the busy flag, and errors in either method are
 * logged rather than thrown.
 */
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class MyIncomePageViewModel : AbstractTeachingTabItemViewModel
    {
        private readonly IAccountManager _accountManager;
        private RoleType roleType;
        private ITeachingManager _teachingManager;
        private IvCloudClientManager _vCloudClientManager;
        public float myIncome { get; set; }
        private string userId;
        
        
        private bool _visibilityOfIncome;

        public bool VisibilityOfIncome
        {
            get { return _visibilityOfIncome; }
            set
            {
                if (_visibilityOfIncome != value)
                {
                    _visibilityOfIncome = value;
                    OnPropertyChanged(()=>VisibilityOfIncome);
                }

            }
        }

        
        public MyIncomePageViewModel():
            base(String.Empty)
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            roleType = _accountManager.CurrentAccountDetail.RoleType;


            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            userId = _vCloudClientManager.Account.AccountId;
            
            // For any role other than Teacher the income is set to 0 here. GetIncome itself does
            // not check the role.
            if (roleType != RoleType.Teacher)
            {
                myIncome = 0;

            }

        }

        public  async Task Refresh()
        {
            try
            {
                IsBusy = true;
                await GetIncome();

            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get my posted videos failed, ex:{e}");
                return;
            }
            finally
            {
                // GetIncome already sets IsBusy to false in its own finally before this one runs.
                // The flag drops when the fetch completes, whether it succeeded or failed.
                IsBusy = false;
            }
        }

        public async Task GetIncome()
        {
            IsBusy = true;
            try
            {
                var income = await _teachingManager.FindTeacherAllIncome(userId);
                // Rounding happens before the float cast, so 1234.5678 becomes 1234.57.
                myIncome = (float)Math.Round(income, 2);
                OnPropertyChanged(()=>myIncome);

            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get regulation training myIncome failed, ex:{e}");
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public override void Clear()
        {

        }
    }
}
