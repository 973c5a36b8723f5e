/*
 * Keeps one process-wide text that sets a reward ratio. GetIndulgeRatio reads text containing 50
 * as 0.5, other text containing 5 as 0, and empty or other text as 1. SetIndulge writes that text
 * from a ratio, RecordText stores text as given, and ChangeWithIndulge multiplies a value by the
 * ratio. ShutDown clears the singleton so that the next GetInstance starts with empty text.
 */
using System;
using System.Xml.Serialization;

namespace Welvavex.Logic.UData
{
    public class Indulge : Iindulge
    {
        private static Indulge instance;
        public string curText = string.Empty;
        private Indulge()
        {
        }
        public void ShutDown()
        {
            instance = null;
        }

        public static Indulge GetInstance()
        {
            if (instance == null)
            {
                instance = new Indulge();
            }
            return instance;
        }


        public void RecordText(string text)
        {
            curText = text;
        }

        /// <summary>
        /// A ratio of exactly 1, or any ratio above 0.51, leaves the text unchanged. For example,
        /// 0.5 writes 50 and -1 writes 5.
        /// </summary>
        public void SetIndulge(float ratio)
        {
            if (ratio == 1f)
            {
                return;
            }
            if (0f >= ratio)
            {
                curText = "5";
                return;
            }
            if (0.51 >= ratio)
            {
                curText = "50";
                return;
            }
        }

        public float GetIndulgeRatio()
        {
            if (string.IsNullOrEmpty(curText))
            {
                return 1f;
            }
            // The 50 check must come first because 50 also contains 5. Text such as 15 maps to 0.
            if (curText.Contains("50"))
            {
                return 0.5f;
            }
            if (curText.Contains("5"))
            {
                return 0f;
            }
            return 1f;
        }

        public bool IsIndulge()
        {
            return 1f != GetIndulgeRatio();
        }

        /// <summary>
        /// With text 50, an input of 200 returns 100. With text 5, it returns 0.
        /// </summary>
        public float ChangeWithIndulge(float src)
        {
            float ratio = 1f;
            if ((ratio = GetIndulgeRatio()) == 1f)
            {
                return src;
            }
            ratio *= src;
            return ratio;
        }
    }
}
