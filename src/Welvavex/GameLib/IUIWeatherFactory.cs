namespace Welvavex.GameLib
{
    /// <summary>
    /// Hands out the one weather display.
    /// </summary>
    public class IUIWeatherFactory
    {
        public static IUIWeather getInstance()
        {
            return UIWeather.GetInstance();
        }
    }
}
