/*
 * Scales design sizes to the current screen: string keys holding numbers are multiplied by
 * ScaleFactor, which is App.ScreenWidth / 640, and returned as plain values through Px or as
 * Thickness through Margin and Padding. The three nested dictionaries only replace their indexers,
 * so each lookup is computed from the key and no stored entry is read.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class ScreenHelper
    {
        /// <summary>
        /// Shared by all instances and nested types; it stays 0 until a ScreenHelper is
        /// constructed, so earlier lookups give zeros.
        /// </summary>
        public static double ScaleFactor;

        public PIXEL Px { get; }

        public MARGIN Margin { get; }
        
        public PADDING Padding { get; }

        public ScreenHelper()
        {
            // ScaleFactor is static, so each new ScreenHelper resets the factor for every indexer, e.g. a
            // 1280 screen gives 2.0.
            ScaleFactor = App.ScreenWidth / (double)640;
            Px=new PIXEL();
            Margin=new MARGIN();
            Padding=new PADDING();
        }


        public class PIXEL : Dictionary<string, double>
        {
            public new double this[string key]
            {
                get
                {
                    return Convert.ToDouble(key) * ScaleFactor;
                }
                // Assignments are ignored, so nothing can be stored through this indexer.
                set
                {
                }
            }
        }

        public class MARGIN :  Dictionary<string, Thickness>
        {
            public new Thickness this[string key]
            {
                get
                {
                    // One number sets all sides, two set horizontal then vertical, and any other
                    // count is read as left, top, right, bottom, e.g. "10-20" with factor 2 gives
                    // 20,40; a key with three parts throws on the missing fourth.
                    var arr = key.Split('-');
                    if (arr.Length == 1) return new Thickness(Convert.ToDouble(arr[0]) * ScaleFactor);
                    if (arr.Length == 2) return new Thickness(Convert.ToDouble(arr[0]) * ScaleFactor, Convert.ToDouble(arr[1]) * ScaleFactor);
                    return new Thickness(Convert.ToDouble(arr[0]) * ScaleFactor, Convert.ToDouble(arr[1]) * ScaleFactor, Convert.ToDouble(arr[2]) * ScaleFactor, Convert.ToDouble(arr[3]) * ScaleFactor);
                }
                set
                {
                }
            }
        }

        public class PADDING : Dictionary<string, Thickness>
        {
            public new Thickness this[string key]
            {
                get
                {
                    // Same key format as MARGIN: one, two or four dash-separated numbers, each
                    // multiplied by ScaleFactor.
                    var arr = key.Split('-');
                    if (arr.Length == 1) return new Thickness(Convert.ToDouble(arr[0]) * ScaleFactor);
                    if (arr.Length == 2) return new Thickness(Convert.ToDouble(arr[0]) * ScaleFactor, Convert.ToDouble(arr[1]) * ScaleFactor);
                    return new Thickness(Convert.ToDouble(arr[0]) * ScaleFactor, Convert.ToDouble(arr[1])  * ScaleFactor, Convert.ToDouble(arr[2]) * ScaleFactor, Convert.ToDouble(arr[3]) * ScaleFactor);
                }
                set
                {
                }
            }
        }
    }
}
