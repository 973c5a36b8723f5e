/*
 * Lets UI weather be shown either by EUIWeatherType, eFine at 0 through eWindy at 5, or by prefab
 * name, and later released.
 */
using UnityEngine;

namespace Welvavex.GameLib
{
    public enum EUIWeatherType
    {
        eFine = 0,
        eRain,
        eHeavyRain,
        eThunderStorm,
        eSnow,
        eWindy,
    }
}

namespace Welvavex.GameLib
{
    public interface IUIWeather
    {
        void DisplayWeather(EUIWeatherType eType);
        void DisplayWeather(string weatherPrefabStr);
        void Release();
    }

}
