/*
 * A rotating laser beam that spins about its z axis once initialized and damages any
 * Character-tagged collider it touches. Initialize runs in Start and can be called again by an
 * owning skill. EndAnimation stops the spin and snaps the beam back to zero rotation.
 */
using System.Collections;
using UnityEngine;

public class LaserLine : Laser
{
    public float RotateSpeed;
    private IEnumerator currentRotateCoroutine;

    private void Start()
    {
        this.Initialize();
    }

    public override void Initialize()
    {
        base.Initialize();
        this.RotateCaller();
    }

    public void RotateCaller()
    {
        this.currentRotateCoroutine = this.RotateCoroutine();
        this.StartCoroutine(this.currentRotateCoroutine);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Character"))
        {
            TargetGetter target = other.GetComponent<TargetGetter>();
            this.Damage(target);
        }
    }

    public void StopRotate()
    {
        if (this.currentRotateCoroutine != null)
        {
            this.StopCoroutine(this.currentRotateCoroutine);
        }

        this.transform.rotation = Quaternion.Euler(Vector3.zero);
    }

    /// <summary>
    /// This loop runs until it is stopped. Each frame it turns by RotateSpeed degrees per second
    /// scaled by frame time, so 90 at 60 fps is 1.5 degrees a frame.
    /// </summary>
    private IEnumerator RotateCoroutine()
    {
        while (true)
        {
            this.transform.Rotate(new Vector3(0, 0, this.RotateSpeed * Time.deltaTime));
            yield return null;
        }
    }

    public override void EndAnimation()
    {
        base.EndAnimation();
        this.StopRotate();
    }

    public override void Damage(TargetGetter target)
    {
        // After the base laser damage, this removes a further half of the target's maximum life,
        // for example 100 on a 200-life character.
        base.Damage(target);
        HitPoint hp = target.BattleCharacter.HitPoint;
        hp.Damage(hp.MaxLife * 0.5f);
    }
}
