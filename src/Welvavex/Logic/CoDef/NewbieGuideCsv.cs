namespace Welvavex.Logic.CoDef
{
    /// <summary>
    /// Ids of the tutorial's storyboard sessions (rows of the story table).
    /// </summary>
    public class NewbieGuideCsv
    {
        public static class IDCode
        {
            public const int SESSION_990 = 990;
            public const int SESSION_991 = 991;
            public const int SESSION_992 = 992;
            public const int SESSION_993 = 993;
        }
    }
}
