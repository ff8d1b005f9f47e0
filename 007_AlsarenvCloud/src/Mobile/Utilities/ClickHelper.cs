/*
 * Debounces clicks: IsDoubleClick returns true while less than the interval (500 ms by default)
 * has passed since the last accepted click. Rejected clicks never reset that time.
 */
using System;

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class ClickHelper
    {
        private readonly TimeSpan _interval;//两次点击的间隔时间  

        /// <summary>
        /// Set ten seconds back so the first call is accepted unless the interval exceeds ten
        /// seconds.
        /// </summary>
        private DateTime _lastClickTime = DateTime.Now.AddSeconds(-10);//上次点击的时间  

        public ClickHelper()
        {
            _interval = TimeSpan.FromMilliseconds(500);//默认时间间隔  
        }

        public ClickHelper(TimeSpan timeSpan)
        {
            _interval = timeSpan;//重置时间间隔  
        }

        /// <summary>  
        /// 判断是否是第二次点击  
        /// </summary>  
        public bool IsDoubleClick()
        {
            DateTime nowTime = DateTime.Now;//当前时间  
            TimeSpan subTime = nowTime - _lastClickTime;

            if (subTime < _interval)//两次点击了  
            {
                return true;
            }
            _lastClickTime = nowTime;//更新时间  
            return false;
        }

    }
}
