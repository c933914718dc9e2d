using UnityEngine;
using B = Host.Build;

namespace Host
{
    public static partial class StageScene
    {
        /// <summary>The melee and support enemy kinds of the later districts; null for another kind.</summary>
        static Enemy BossKind(string kind)
        {
            switch (kind)
            {
                default:
                    return null;
            }
        }

        /// <summary>A boss other than the headliner, placed (hidden) for its event.</summary>
        static Enemy OtherBoss(BossInGameEvent bossEvent, string kind)
        {
            throw new System.ArgumentException("no boss kind " + kind);
        }
    }
}
