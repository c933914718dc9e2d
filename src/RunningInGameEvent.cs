/*
 * Runs the runner stage of a battle. It starts the parallax, sets the players running, enables
 * lane input and the runner stage, and activates zombies for a five-second countdown. After the
 * countdown the players lose invulnerability, and the stage timer and spawner start.
 * IncrementSpeed raises the background and run-animation speed in small steps. Ending waits out
 * any game over, clears spawns, and lets the background texture finish its loop before the base
 * event ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RunningInGameEvent : InGameEvent
{
    public PlayerCharactersController PlayerCharactersController;
    public int CurrentIncrementCount;
    public RunnerSpawnController RunnerSpawnController;
    public LaneInputController LaneInputController;

    private const float healPercentage = 0.6f;
    /// <summary>
    /// At most 30 steps of 0.01, so the parallax can rise from 0.5 to at most 0.8.
    /// </summary>
    private const int maxIncrementCount = 30;
    private const float backgroundOffsetSpeed = 0.5f;
    private const float speedIncrement = 0.01f;

    private float countDownDuration = 5f;

    private IEnumerator currentStartRunnerCoroutine;

    public override void TriggerEvent()
    {
        base.TriggerEvent();
        // Lane input must know this event before the runner starts.
        LaneInputController.RunningInGameEvent = this;
        StartRunner();
    }
    /// <summary>
    /// Jumps straight to the end: invulnerability off, startup halted, every player healed, then
    /// the normal ending.
    /// </summary>
    public void Skip()
    {
        InitializePlayersAtRunning();
        StopRunner();
        HealRunners();
        EndEvent();
    }
    public void HealRunners()
    {
        for (int i = 0; i < PlayerCharactersController.CurrentPlayerCharacters.Count; i++)
        {
            // Heals 60% of max life, for example 60 points when MaxLife is 100.
            PlayerCharactersController.CurrentPlayerCharacters[i].HitPoint.Heal(PlayerCharactersController.CurrentPlayerCharacters[i].HitPoint.MaxLife * healPercentage);
        }
    }
    public void IncrementSpeed()
    {

        if (CurrentIncrementCount == maxIncrementCount)
        {
            return;
        }
        CurrentIncrementCount++;

        ((BattleArchitect)Architect).BattleBackgroundController.MiddleParallax.XSpeed += speedIncrement;
        AddCharacterRunAnimationAnimationSpeed();
        RunnerSpawnController.IncrementDebrisSpeed();
    }

    public void AddCharacterRunAnimationAnimationSpeed()
    {
        for (int i = 0; i < PlayerCharactersController.CurrentPlayerCharacters.Count; i++)
        {
            PlayerCharactersController.CurrentPlayerCharacters[i].DefaultAction.Movement.AddSpeedMultiplier(speedIncrement);
        }
    }
    public void ResetCharacterRunAnimationSpeed()
    {
        for (int i = 0; i < PlayerCharactersController.CurrentPlayerCharacters.Count; i++)
        {
            PlayerCharactersController.CurrentPlayerCharacters[i].DefaultAction.Movement.ResetSpeedMultiplier();
        }
    }
    public void StartRunner()
    {
        // The coroutine is kept so that StopRunner can halt this startup sequence.
        currentStartRunnerCoroutine = StartRunnerCoroutine();
        StartCoroutine(currentStartRunnerCoroutine);
    }
    public void StopRunner()
    {
        if (currentStartRunnerCoroutine != null)
        {
            StopCoroutine(currentStartRunnerCoroutine);
        }
    }
    private IEnumerator StartRunnerCoroutine()
    {
        // Waits a frame so that other setup finishes before the background speed is set.
        yield return new WaitForEndOfFrame();
        ((BattleArchitect)Architect).BattleBackgroundController.MiddleParallax.XSpeed = backgroundOffsetSpeed;
        yield return new WaitForSeconds(2);
        PlayerCharactersController.SetPlayersMoving();
        LaneInputController.Initialize();
        ((BattleArchitect)Architect).RunnerStageController.ActivateRunner();
        // Zombies appear for countdownDuration seconds before players become hittable and spawning
        // begins.
        yield return StartCoroutine(CountDownCoroutine());
        InitializePlayersAtRunning();
        StartRunner(PlayerCharactersController.CurrentPlayerCharacters);
    }
    public void InitializePlayersAtRunning()
    {
        PlayerCharactersController.SetPlayerSystemInvulnerable(false);
    }
    private IEnumerator CountDownCoroutine()
    {
        ((BattleArchitect)Architect).RunnerStageController.SetZombiesActive(true);
        yield return new WaitForSeconds(countDownDuration);
    }
    /// <summary>
    /// Waits for the texture offset to reach 1 at the base speed. Example: an offset of 0.25 gives
    /// (1 - 0.25) / 0.5 = 1.5 seconds. Only after that are the speeds reset and the zombies turned
    /// off.
    /// </summary>
    private IEnumerator MiddleBackgroundOffsetCoroutine()
    {
        Renderer renderInstance = ((BattleArchitect)Architect).BattleBackgroundController.MiddleRenderer;

        float startOffset = renderInstance.material.mainTextureOffset.x;
        float remainder = 1 - startOffset;
        float duration = remainder / backgroundOffsetSpeed;
        yield return new WaitForSeconds(duration);

        ResetCharacterRunAnimationSpeed();
        ((BattleArchitect)Architect).RunnerStageController.SetZombiesActive(false);
        ((BattleArchitect)Architect).BattleBackgroundController.MiddleParallax.Reset();
    }
    private void StartRunner(List<PlayerCharacter> currentPlayerCharacters)
    {
        ((BattleArchitect)Architect).StageController.StartTimer();  
        RunnerSpawnController.Initialize();
    }

    public override void EndEvent()
    {
        StartCoroutine(RunnerEndEventCoroutine());
    }
    /// <summary>
    /// Holds the ending while the game-over flag is set, so cleanup does not run during a game
    /// over.
    /// </summary>
    private IEnumerator RunnerEndEventCoroutine()
    {
        while (((BattleArchitect)Architect).GameOverController.IsGameOver)
        {
            yield return null;
        }
        LaneInputController.Deactivate();
        DestroyAllRunnerSpawns();
        // The base ending runs only after the background coroutine completes.
        yield return StartCoroutine(MiddleBackgroundOffsetCoroutine());
        base.EndEvent();
    }
    private void DestroyAllRunnerSpawns()
    {
        // Removes every object tagged "Runner Spawn" and then stops further spawning.
        var runnerSpawns = GameObject.FindGameObjectsWithTag("Runner Spawn");
        for (int i = 0; i < runnerSpawns.Length; i++)
        {
            Destroy(runnerSpawns[i]);
        }
        RunnerSpawnController.StopSpawn();
    }

}
