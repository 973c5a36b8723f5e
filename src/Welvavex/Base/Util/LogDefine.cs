namespace Welvavex.Base.Util
{
    /// <summary>
    /// The log levels as ints, to be OR-ed for LoggerFactory.GetInstance().SetLogLevel; the four
    /// together are ELogLevel.eAll. eDebug is the exception level.
    /// </summary>
    public class LogLevel
    {
        public const int eMesg = (int)ELogLevel.eMessage;
        public const int eWarning = (int)ELogLevel.eWarning;
        public const int eError = (int)ELogLevel.eError;
        public const int eDebug = (int)ELogLevel.eException;
    }

    /// <summary>
    /// The log outputs as ints for SetLogMedia; the engine's own log is its console window.
    /// </summary>
    public class LogMedia
    {
        public const int eUnityMedia = (int)ELogMedia.eConsoleWindow;
    }
}
