using UnityEngine;
using B = Host.Build;

namespace Host
{
    public static partial class StageScene
    {
    }
}
