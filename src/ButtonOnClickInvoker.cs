/*
 * Forwards OnClick to the assigned button's onClick listeners, so subclasses can do extra work
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonOnClickInvoker : MonoBehaviour {
	public Button ButtonToInvoke;

	public virtual void OnClick () {
		ButtonToInvoke.onClick.Invoke();
	}
}
