using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps a demon summoned: when the demon dies, a new one is summoned at the charm after Delay
/// seconds and the dead one is removed.
/// </summary>
public class Charm : MonoBehaviour
{
    public GameObject DemonPrefab;
    public GameObject Demon;
    public float Delay;

    public void InstantiateDemonDelay()
    {
        StartCoroutine(InstantiateDemonDelayCoroutine());
    }

    private IEnumerator InstantiateDemonDelayCoroutine()
    {
        yield return new WaitForSeconds(Delay);

        InstantiateDemon();
    }

    private void InstantiateDemon()
    {
        GameObject demon = Instantiate(DemonPrefab, transform.position, Quaternion.identity);

        BattleCharacter battleCharacter = demon.GetComponent<BattleCharacter>();
        SummonedDemonHitPoint hitPoint = battleCharacter.HitPoint as SummonedDemonHitPoint;
        battleCharacter.BattleArchitect = Architect.Instance as BattleArchitect;
        hitPoint.Charm = this;

        // The new demon reports to the same spawn controller as the one it replaces.
        if (Demon != null)
        {
            hitPoint.SpawnController = (Demon.GetComponent<BattleCharacter>().HitPoint as EnemyHitPoint).SpawnController;
            Destroy(Demon);
        }

        Demon = demon;
        battleCharacter.Initialize();
    }
}
