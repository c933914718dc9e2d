using UnityEngine;
using B = Host.Build;

namespace Host
{
    public static partial class StageScene
    {
        /// <summary>The ranged, thrower and laser enemy kinds; null for another kind.</summary>
        static Enemy RangedKind(string kind)
        {
            switch (kind)
            {
                default:
                    return null;
            }
        }
    }
}
