/*
 * Shows one menu character at a time. GetCharacterPreviews destroys the previous clone and
 * instantiates the chosen prefab with its Clicker disabled. It then places the clone under this
 * object at previewPosition and previewScale and initializes it. When this object is active, it
 * plays the attack animation once. The coroutine sets the bool and waits one end of frame before
 * reading the current state's length. It waits that long, then clears the bool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuCharacterPreviews : MonoBehaviour
{
    public PlayerCharacter[] PlayerCharacters;
    public BattleArchitect BattleArchitect;

    private PlayerCharacter currentPlayer;
    private int currentCharacterIndex;
    private IEnumerator currentAttackAnimationCoroutine;

    /// <summary>
    /// The clone's world position is assigned after parenting, so this is a world position, not a
    /// local one.
    /// </summary>
    public Vector2 previewPosition = new Vector2(-11.7f, -7.7f);
    public Vector2 previewScale = new Vector2(6.0f, 6.0f);

    public PlayerCharacter GetCharacterPreviews(int currentCharacterIndex)
    {
        this.currentCharacterIndex = currentCharacterIndex;
        InstantiateCurrentPlayer();
        currentPlayer.Initialize();
        // Coroutines cannot start on an inactive GameObject, so an inactive menu gets the preview
        // without the animation.
        if (gameObject.activeInHierarchy)
        {
            // The last preview's attack is stopped so it cannot act on the new one.
            if (currentAttackAnimationCoroutine != null)
            {
                StopCoroutine(currentAttackAnimationCoroutine);
            }
            currentAttackAnimationCoroutine = AttackAnimationCoroutine();
            StartCoroutine(currentAttackAnimationCoroutine);
        }
        return currentPlayer;
    }

    private void InstantiateCurrentPlayer()
    {
        DestroyCurrentPlayerGameObject();
        currentPlayer = Instantiate(PlayerCharacters[currentCharacterIndex], Vector2.zero, Quaternion.identity);
        // The Clicker is disabled so the preview does not respond to battle clicks.
        currentPlayer.Clicker.enabled = false;
        currentPlayer.BattleArchitect = BattleArchitect;
        currentPlayer.transform.SetParent(transform);
        currentPlayer.transform.position = previewPosition;
        currentPlayer.transform.localScale = previewScale;
    }

    private void DestroyCurrentPlayerGameObject()
    {
        if (currentPlayer == null)
        {
            return;
        }
        // Destroy takes effect at the end of the frame, so the old clone briefly coexists with the
        // new one.
        Destroy(currentPlayer.gameObject);
    }

    private IEnumerator AttackAnimationCoroutine()
    {
        currentPlayer.Animator.ResetTrigger("Performing Action");
        currentPlayer.Animator.SetBool("Performing Action", true);
        // Waiting one frame lets the animator enter the action state, so the length read next
        // belongs to that clip.
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(currentPlayer.Animator.GetCurrentAnimatorStateInfo(0).length);
        currentPlayer.Animator.SetBool("Performing Action", false);
    }
}
