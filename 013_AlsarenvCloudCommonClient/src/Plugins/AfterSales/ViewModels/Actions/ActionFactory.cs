/*
 * Chooses which action view model to build for an API from the exact set of keys in its values
 * map. One key "Click" gives a click action and one key "Toggle" a toggle. Exactly "Increase" and
 * "Decrease" give an up/down action, and exactly "Toggle", "Increase" and "Decrease" give a rotary
 * action. Any other key set falls back to a list of choices. Each test demands an exact key count,
 * so no two tests can match the same map.
 */
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels.Actions
{
    public class ActionFactory
    {
        public const string KeyClick = "Click";

        public const string KeyToggle = "Toggle";

        public const string KeyIncrease = "Increase";

        public const string KeyDecrease = "Decrease";

        private static bool IsClickAction(ICollection<string> mapsKey)
        {
            if (mapsKey != null && mapsKey.Count == 1)
            {
                return mapsKey.Contains("Click");
            }
            return false;
        }

        private static bool IsToggleAction(ICollection<string> mapsKey)
        {
            if (mapsKey != null && mapsKey.Count == 1)
            {
                return mapsKey.Contains("Toggle");
            }
            return false;
        }

        private static bool IsUpdownAction(ICollection<string> mapsKey)
        {
            if (mapsKey != null && mapsKey.Count == 2)
            {
                if (mapsKey.Contains("Increase"))
                {
                    return mapsKey.Contains("Decrease");
                }
                return false;
            }
            return false;
        }

        private static bool IsRotaryAction(ICollection<string> mapsKey)
        {
            if (mapsKey != null && mapsKey.Count == 3)
            {
                if (mapsKey.Contains("Toggle") && mapsKey.Contains("Increase"))
                {
                    return mapsKey.Contains("Decrease");
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// The chosen view model receives the same map and reads its values by these keys. Example:
        /// keys {"Toggle", "Increase"} pass no test, because there are two keys but no "Decrease",
        /// so they become two choices.
        /// </summary>
        public static ActionViewModel CreateAction(ApiInfoViewModel apiInfo, Dictionary<string, object> valuesMap)
        {
            if (valuesMap != null)
            {
                List<string> mapsKey = valuesMap.Keys.ToList();
                if (IsClickAction(mapsKey))
                {
                    return new ClickActionViewModel(apiInfo, valuesMap);
                }
                if (IsToggleAction(mapsKey))
                {
                    return new ToggleActionViewModel(apiInfo, valuesMap);
                }
                if (IsUpdownAction(mapsKey))
                {
                    return new UpdownActionViewModel(apiInfo, valuesMap);
                }
                if (IsRotaryAction(mapsKey))
                {
                    return new RotaryActionViewModel(apiInfo, valuesMap);
                }
                return new ChoicesActionViewModel(apiInfo, valuesMap);
            }
            // A null map yields null rather than an action, so callers must check for it.
            return null;
        }
    }
}
