/*
 * Test spawner that freezes game time and shows its panel. While open, it spawns the enemy chosen
 * in EnemySelectionController wherever the left mouse button is held inside a vertical band of the
 * world. Input is polled in a coroutine with real-time waits, because Time.timeScale is 0.
 * Starting detection first stops any previous coroutine, so only one polls at a time.
 * StopInputDetection hides the panel and restores normal time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestEnemyInstantiationController : EnemySpawnController
{
    public EnemySelectionController EnemySelectionController;

    public GameObject TestEnemyInstantiationPanel;

    private const float instantiationDelay = 0.3f;

    private IEnumerator currentDetectInputCoroutine;

    public override void Initialize()
    {
        EnemyHashSet = new HashSet<Enemy>();
    }

    public override void SetSpawnDied(Enemy enemy)
    {       
    }


    public void DetectInputCaller ()
    {
        if (currentDetectInputCoroutine != null)
        {
            StopInputDetection();
        }

        Time.timeScale = 0f;
        TestEnemyInstantiationPanel.gameObject.SetActive(true);

        currentDetectInputCoroutine = DetectInputCoroutine();

        StartCoroutine(currentDetectInputCoroutine);
    }

    public void StopInputDetection()
    {
        StopCoroutine(currentDetectInputCoroutine);

        TestEnemyInstantiationPanel.gameObject.SetActive(false);
        Time.timeScale = 1f;
    }

    private IEnumerator DetectInputCoroutine()
    {
        while (true)
        {
            if (Input.GetMouseButton(0))
            {
                Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);               

                // Only world y strictly between -20 and 7 spawns. A press outside that band still
                // incurs the 0.3 s wait.
                if (mousePos.y > -20f && mousePos.y < 7f)
                {
                    Spawn(EnemySelectionController.CurrentEnemyIndex);
                }

                // Scaled waits would never finish at timeScale 0, so a real-time wait is used.
                // Holding the button spawns about one enemy every 0.3 s.
                yield return new WaitForSecondsRealtime(instantiationDelay);
            }

            // yield return null still advances each frame while time is frozen, so polling
            // continues.
            yield return null;
        }
    }

    protected override Vector2 GetSpawnPosition()
    {
        // Uses the current mouse position, the same point DetectInputCoroutine tests against the
        // band.
        Vector2 spawnPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        return spawnPosition;
    }
}
