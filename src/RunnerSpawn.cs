/*
 * Base for runner-stage objects that travel horizontally at the controller's DebrisSpeed and act
 * when they touch a character in the same lane. Enter, stay and exit triggers all test for a hit,
 * so the lane match is re-checked while the colliders overlap. hasCollidedCharacter limits each
 * object to one effect. Touching a Boundery-tagged collider destroys the object and reports it to
 * the controller.
 */
using UnityEngine;
 
public class RunnerSpawn : MonoBehaviour 
{
    public float Value;

    public AudioClip EffectAudioClip;
    
    public SpriteRenderer SpriteRenderer;

    public Rigidbody2D RigidBody;

    public RunnerSpawnLane DebrisLane;

	public RunnerSpawnController RunnerSpawnController;

    public BattleSpriteRenderer BattleSpriteRenderer;
	
    private bool hasCollidedCharacter;
    
	void FixedUpdate () 
    {
        // Velocity is reassigned every physics step, so a change to DebrisSpeed takes effect
        // immediately.
        RigidBody.velocity = new Vector2(RunnerSpawnController.DebrisSpeed, 0);
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        SetHitCharacter(other);

        SetHitBoundery(other);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        SetHitCharacter(other);
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        SetHitCharacter(collision);
    }

    protected void SetHitBoundery(Collider2D other)
    {
        if (other.CompareTag("Boundery"))
        {
            SetDie();
        }
    }

    protected void SetHitCharacter(Collider2D other)
    {
        if (hasCollidedCharacter)
        {
            return;
        }

        if (other.CompareTag("Character"))
        {
            // Every collider tagged Character must carry a Lane component for this lookup.
            int characterLaneIndex = other.GetComponent<Lane>().CurrentLaneIndex;

            if (DebrisLane.CurrentLaneIndex != characterLaneIndex)
            {
                return;
            }

            hasCollidedCharacter = true;

            // Color.clear hides the sprite. The object keeps moving until it reaches a boundary.
            SpriteRenderer.color = Color.clear;
            Effect(other);
        }           
    }

    protected virtual void Effect (Collider2D other)
    {
        if (EffectAudioClip != null)
        {
            RunnerSpawnController.BattleArchitect.SoundEffectsController.PlaySoundEffect(EffectAudioClip);
        }        
    }

	protected virtual void SetDie()
	{
		Destroy (gameObject);
		RunnerSpawnController.SetSpawnDied ();
	}
}
