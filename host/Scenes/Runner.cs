/*
 * Builds the runner stage segment and the prefabs it spawns. RunnerSegment creates the segment
 * with its music and highway materials and one RunningInGameEvent wired to lane input and a
 * RunnerSpawnController. It fills one spawn slot per entry of spec.RunnerLanes, then adds the HUD
 * countdown with its skip button and a trigger wall. RunnerSpawn<T> is the shared prefab builder
 * for both spawn kinds, giving each a sprite, movement, a physics body, a lane component and a
 * trigger collider.
 */
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    public static partial class StageScene
    {
        /// <summary>
        /// The runner segment: one RunningInGameEvent with the lane input, the spawner of debris and
        /// healing pickups coming down the three lanes, the "Boundery" behind the band that counts
        /// a spawn as done, and the countdown panel (with "Skip Running") the runner shows.
        /// </summary>
        static StageSegment RunnerSegment()
        {
            RunnerStageSegment segment = B.Make<RunnerStageSegment>("Runner Segment", manager);
            segment.BattleArchitect = arch;
            segment.BackgroundAudioClip = B.Clip("Runner Music", 60f);
            segment.BackgroundMaterial = NewMaterial("Highway");
            segment.ExtensionMaterial = NewMaterial("Highway Extension");
            segment.PlayerStartPositions = new Vector2[4];

            RunningInGameEvent run = B.Make<RunningInGameEvent>("Run", segment.gameObject);
            run.Architect = arch;
            run.StageSegment = segment;
            run.PlayerCharactersController = arch.PlayerCharactersController;
            // The lane input component sits on the manager object, not on the run event's object,
            // but it drives the same player characters controller.
            run.LaneInputController = manager.AddComponent<LaneInputController>();
            run.LaneInputController.PlayerCharactersController = arch.PlayerCharactersController;
            RunnerSpawnController spawner = run.RunnerSpawnController = run.gameObject.AddComponent<RunnerSpawnController>();
            spawner.BattleArchitect = arch;
            spawner.InGameEvent = run;
            spawner.LaneSpawnIndeces = spec.RunnerLanes;
            // Spawns is sized from RunnerLanes, so slot i pairs with lane entry i.
            spawner.Spawns = new Spawn[spec.RunnerLanes.Length];
            GameObject debris = RunnerSpawn<Debris>("Debris", 0.1f);
            debris.GetComponent<Debris>().Explosion = Fx("Crash");
            GameObject pickup = RunnerSpawn<HealingRunnerSpawn>("Healing Pickup", 0.2f);
            pickup.GetComponent<HealingRunnerSpawn>().HealEffect = Fx("Heal Sparkle");
            for (int i = 0; i < spawner.Spawns.Length; i++)
            {
                // Tests the slot index, not the lane value: with three lanes and RunnerHeals =
                // {1}, slot 1 gets the healing pickup and slots 0 and 2 get debris.
                bool heal = System.Array.IndexOf(spec.RunnerHeals, i) >= 0;
                // Every slot shares one of the two prefabs and the same spec.RunnerDelay.
                spawner.Spawns[i] = new Spawn { Prefab = heal ? pickup : debris, Delay = spec.RunnerDelay };
            }
            segment.InGameEvents = new InGameEvent[] { run };

            RunnerStageController runner = arch.RunnerStageController;
            GameObject countdown = runner.RunnerCountdownPanel = B.Go("Runner Countdown", hud, false);
            B.Text("Countdown", countdown, "3 2 1 RUN!");
            Button skip = B.Button("Skip Running", countdown, stage.SkipRunning, "SKIP");
            // Skipping both calls stage.SkipRunning and hides the countdown at once.
            skip.onClick.AddPersistentListener(() => countdown.SetActive(false));
            // When the run ends, this ending sets the countdown inactive again, so the panel is
            // also hidden when nobody presses skip.
            GameObjectActivatorEventEnding hide = B.Make<GameObjectActivatorEventEnding>("Hide Countdown", segment.gameObject);
            hide.Active = false;
            hide.GameObjectsToActivate = new[] { countdown };
            run.EventEndings = new EventAction[] { hide };

            // The tag is spelled "Boundery", and the tag string must match that spelling exactly.
            GameObject boundary = B.Go("Boundery");
            boundary.tag = "Boundery";
            // Places a 4 by 80 trigger wall at x = -75.
            boundary.transform.position = new Vector3(-75f, 0f, 0f);
            BoxCollider2D wall = boundary.AddComponent<BoxCollider2D>();
            wall.size = new Vector2(4f, 80f);
            wall.isTrigger = true;
            return segment;
        }

        /// <summary>
        /// The value passed in is 0.1 for debris and 0.2 for the healing pickup.
        /// </summary>
        static GameObject RunnerSpawn<T>(string name, float value) where T : RunnerSpawn
        {
            GameObject go = B.Go(name, prefabs);
            go.tag = "Runner Spawn";
            SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
            BattleSpriteRenderer drawn = go.AddComponent<BattleSpriteRenderer>();
            drawn.SpriteRenderer = sprite;
            go.AddComponent<DebrisMovement>();
            T spawn = go.AddComponent<T>();
            spawn.Value = value;
            spawn.SpriteRenderer = sprite;
            spawn.BattleSpriteRenderer = drawn;
            spawn.RigidBody = go.AddComponent<Rigidbody2D>();
            spawn.DebrisLane = go.AddComponent<RunnerSpawnLane>();
            spawn.EffectAudioClip = B.Clip(name + " Hit");
            // The collider is a 4 by 6 trigger, so spawns register overlaps rather than physically
            // blocking anything.
            BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(4f, 6f);
            collider.isTrigger = true;
            return go;
        }
    }
}
