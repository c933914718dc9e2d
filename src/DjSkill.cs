/*
 * Base class for DJ skills. It holds the skill's display sprites, banner, animations and damage
 * settings, and its Effect restores the normal time scale.
 */
using UnityEngine;

public class DjSkill : MonoBehaviour
{
	public float MaxValue;
	public string Name;
	public Animator BannerAnimator;
	public Sprite DjSkillIcon;
	public Sprite ButtonSprite;
	public Sprite SocketSprite;
    public GameObject SkillAnimation;
    public AnimationClip AttackAnimationClip;
    public float Increment = 0.1f;

	public virtual void Effect(float percentage)
	{
		Time.timeScale = 1;
	}
}
