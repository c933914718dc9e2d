/*
 * A repeating vertical-laser pattern. Initialize starts a cycle that places one child laser at
 * each current player's x position and activates it, waits Delay seconds, then starts the cycle
 * again. StopVerticalLasers hides every child, halts the cycle and disables this object.
 */
using System.Collections;
using UnityEngine;

public class VerticalLasers : MonoBehaviour
{
    public PlayerCharactersController PlayerCharactersController;
    public float Delay;
    public VerticalLaser[] VerticalLaserChildren;
    private IEnumerator currentAwakeCoroutine;

    public void Initialize()
    {
        this.AwakeCoroutineCaller();
    }

    private void InitializeVerticalLasers()
    {
        // This needs at least as many children as players. Child i follows player i, and lasers
        // beyond the player count are left as they are.
        for (int i = 0; i < this.PlayerCharactersController.CurrentPlayerCharacters.Count; i++)
        {
            VerticalLaser laser = this.VerticalLaserChildren[i];
            laser.transform.position = new Vector2(this.PlayerCharactersController.CurrentPlayerCharacters[i].transform.position.x, 0);
            laser.gameObject.SetActive(true);
        }
    }

    public void AwakeCoroutineCaller()
    {
        this.currentAwakeCoroutine = this.AwakeCoroutine();
        this.StartCoroutine(this.currentAwakeCoroutine);
    }

    public void StopVerticalLasers()
    {
        this.DeactivateLasers();
        this.StopAwakeCoroutine();
        this.gameObject.SetActive(false);
    }

    private void DeactivateLasers()
    {
        for (int i = 0; i < this.VerticalLaserChildren.Length; i++)
        {
            this.VerticalLaserChildren[i].gameObject.SetActive(false);
        }
    }

    private void StopAwakeCoroutine()
    {
        if (this.currentAwakeCoroutine != null)
        {
            this.StopCoroutine(this.currentAwakeCoroutine);
        }
    }

    private IEnumerator AwakeCoroutine()
    {
        this.InitializeVerticalLasers();
        yield return new WaitForSeconds(this.Delay);
        // Each cycle starts a fresh coroutine and stores it, so StopAwakeCoroutine always halts
        // the newest one.
        this.AwakeCoroutineCaller();
    }
}
