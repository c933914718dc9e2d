/*
 * Holds an Animator reference for one menu panel.
 */
using UnityEngine;

public class MenuPanel : MonoBehaviour
{
	public Animator Animator;
}
