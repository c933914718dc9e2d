using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Host
{
    /// <summary>
    /// Stands in for an effect's or panel's animation clip and the event on its last frame: after
    /// Length seconds the object is destroyed (the Destroyer event of hit, miss and explosion
    /// effects) or hidden. Runs each time the object is shown.
    /// </summary>
    public class ClipEnd : MonoBehaviour
    {
        public float Length = 0.5f;
        public bool Hide;
        public bool RealTime;
        /// <summary>Time scale the clip's last event sets (the sleep animation restores 1), or -1.</summary>
        public float TimeScaleAtEnd = -1f;

        void OnEnable()
        {
            StartCoroutine(Play());
        }

        IEnumerator Play()
        {
            if (RealTime)
                yield return new WaitForSecondsRealtime(Length);
            else
                yield return new WaitForSeconds(Length);
            if (TimeScaleAtEnd >= 0f)
                Time.timeScale = TimeScaleAtEnd;
            if (Hide)
                gameObject.SetActive(false);
            else
                Destroy(gameObject);
        }
    }

    /// <summary>Stands in for an animation event: Delay seconds after the object is shown, Event runs.</summary>
    public class ClipEvent : MonoBehaviour
    {
        public float Delay;
        public UnityEvent Event = new UnityEvent();

        void OnEnable()
        {
            StartCoroutine(Play());
        }

        IEnumerator Play()
        {
            yield return new WaitForSeconds(Delay);
            Event.Invoke();
        }
    }

    /// <summary>
    /// A disabled Canvas draws and takes clicks for nothing under it: the content object is shown
    /// exactly while the canvas is enabled.
    /// </summary>
    public class CanvasContent : MonoBehaviour
    {
        public Canvas Canvas;
        public GameObject Content;

        void LateUpdate()
        {
            if (Content.activeSelf != Canvas.enabled)
                Content.SetActive(Canvas.enabled);
        }
    }

    /// <summary>
    /// Stands in for an enemy's death clip, whose last event removes the body: Length seconds
    /// after the animator's "Dead" is set, the object is destroyed.
    /// </summary>
    public class DeathClip : MonoBehaviour
    {
        public Animator Animator;
        public float Length = 1f;
        float diedAt = -1f;

        void Update()
        {
            if (diedAt < 0f && Animator.GetBool("Dead"))
                diedAt = Time.time;
            if (diedAt >= 0f && Time.time >= diedAt + Length)
                Destroy(gameObject);
        }
    }
}
