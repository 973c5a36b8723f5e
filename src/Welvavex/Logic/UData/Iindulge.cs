/*
 * Declares a contract that holds a float ratio and a flag, transforms floats, records text and
 * shuts down.
 */
using UnityEngine;

namespace Welvavex.Logic.UData
{
    public interface Iindulge
    {
        void RecordText(string text);
        void SetIndulge(float ratio);
        float GetIndulgeRatio();
        bool IsIndulge();
        float ChangeWithIndulge(float src);
        void ShutDown();
    }
}
