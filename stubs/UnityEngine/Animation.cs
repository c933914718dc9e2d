// Plain stand-in for the Unity engine's animation (Animator, AnimatorStateInfo, AnimationClip,
// RuntimeAnimatorController), written for this project. The Animator is a parameter store with no state machine:
// its current state is one of its controller's clips (the first one, or the one last chosen with Play).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        float stateLength;
        int stateHash;

        internal AnimatorStateInfo(float length, int fullPathHash)
        {
            stateLength = length;
            stateHash = fullPathHash;
        }

        public float length { get { return stateLength; } }

        public int fullPathHash { get { return stateHash; } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        RuntimeAnimatorController controller;
        AnimationClip currentClip;

        /// <summary>Assigning another controller resets the Animator: parameters cleared, state back to the first clip.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                if (ReferenceEquals(value, controller)) return;
                controller = value;
                bools.Clear();
                floats.Clear();
                currentClip = null;
            }
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

        /// <summary>A trigger stays set (GetBool reads true) until ResetTrigger; nothing consumes it here.</summary>
        public void SetTrigger(string name) { bools[name] = true; }

        public void ResetTrigger(string name) { bools[name] = false; }

        // Nothing reads integer parameters back, so they are not kept.
        public void SetInteger(string name, int value) { }

        public void SetFloat(string name, float value) { floats[name] = value; }

        public float GetFloat(string name) { return floats.TryGetValue(name, out float value) ? value : 0f; }

        /// <summary>Enters the controller's clip whose name hashes to stateNameHash; unknown hashes leave the state.</summary>
        public void Play(int stateNameHash, int layer)
        {
            if (controller == null) return;
            foreach (AnimationClip clip in controller.animationClips)
            {
                if (clip != null && StateHash(clip) == stateNameHash)
                {
                    currentClip = clip;
                    return;
                }
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip clip = CurrentClip();
            return clip == null ? new AnimatorStateInfo(0f, 0) : new AnimatorStateInfo(clip.length, StateHash(clip));
        }

        AnimationClip CurrentClip()
        {
            if (currentClip != null) return currentClip;
            if (controller == null || controller.animationClips == null || controller.animationClips.Length == 0) return null;
            return controller.animationClips[0];
        }

        // A state is named after its clip; its hash is a stable hash of that name (FNV-1a).
        static int StateHash(AnimationClip clip)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in clip.name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return (int)hash;
            }
        }
    }
}
