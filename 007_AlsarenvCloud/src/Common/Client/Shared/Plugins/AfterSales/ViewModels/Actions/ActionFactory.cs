using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels.Actions
{
    /// <summary>
    /// The <see cref="ActionFactory"/> create <see cref="ActionViewModel"/> for a values map.
    /// </summary>
    public class ActionFactory
    {
        public const string KeyClick = "Click";
        public const string KeyToggle = "Toggle";
        public const string KeyIncrease = "Increase";
        public const string KeyDecrease = "Decrease";

        /// <summary>
        /// Whether the Map is the Click Action
        /// </summary>
        /// <param name="mapsKey"></param>
        /// <returns></returns>
        private static bool IsClickAction(ICollection<string> mapsKey)
        {
            // Only a map whose sole key is Click qualifies; extra keys fall through to the later
            // checks.
            return mapsKey != null && mapsKey.Count == 1 && mapsKey.Contains(KeyClick);
        }

        /// <summary>
        /// Whether the Map is the Toggle Action
        /// </summary>
        /// <param name="mapsKey"></param>
        /// <returns></returns>
        private static bool IsToggleAction(ICollection<string> mapsKey)
        {
            return mapsKey != null && mapsKey.Count == 1 && mapsKey.Contains(KeyToggle);
        }

        /// <summary>
        /// Whether the Map is the Updown Action
        /// </summary>
        /// <param name="mapsKey"></param>
        /// <returns></returns>
        private static bool IsUpdownAction(ICollection<string> mapsKey)
        {
            // Needs exactly Increase and Decrease; adding Toggle makes it a rotary action instead.
            return mapsKey != null && mapsKey.Count == 2 && mapsKey.Contains(KeyIncrease) && mapsKey.Contains(KeyDecrease);
        }

        /// <summary>
        /// Whether the Map is the Rotary Action
        /// </summary>
        /// <param name="mapsKey"></param>
        /// <returns></returns>
        private static bool IsRotaryAction(ICollection<string> mapsKey)
        {
            // Checked after up/down, but the key counts differ, so the order of these checks does
            // not matter.
            return mapsKey != null && mapsKey.Count == 3 && mapsKey.Contains(KeyToggle) && mapsKey.Contains(KeyIncrease) && mapsKey.Contains(KeyDecrease);
        }

        /// <summary>
        /// Create Action
        /// </summary>
        /// <param name="apiInfo"></param>
        /// <param name="valuesMap"></param>
        /// <returns></returns>
        public static ActionViewModel CreateAction(ApiInfoViewModel apiInfo, Dictionary<string, object> valuesMap)
        {
            // A null map yields no action; any non-null map that matches none of the shapes,
            // including an empty one, becomes a choices action.
            if (valuesMap != null)
            {
                var mapsKey = valuesMap.Keys.ToList();
                if (IsClickAction(mapsKey))
                {
                    return new ClickActionViewModel(apiInfo, valuesMap);
                }
                else if (IsToggleAction(mapsKey))
                {
                    return new ToggleActionViewModel(apiInfo, valuesMap);
                }
                else if (IsUpdownAction(mapsKey))
                {
                    return new UpdownActionViewModel(apiInfo, valuesMap);
                }
                else if (IsRotaryAction(mapsKey))
                {
                    return new RotaryActionViewModel(apiInfo, valuesMap);
                }
                else
                {
                    // Default Action
                    return new ChoicesActionViewModel(apiInfo, valuesMap);
                }
            }

            return null;
        }
    }
}
