using UnityEngine;

/// <summary>
/// Hub of a battle scene. The DJ skill controller comes before Gauntlet, which restores its kill
/// points; Gauntlet comes before the characters, which read it; StageController comes last,
/// because it starts the first segment.
/// </summary>
public class BattleArchitect : Architect
{
    public StageController StageController;
    public PlayerCharactersController PlayerCharactersController;
    public DJSkillController DjSkillController;
    public PointerController PointerController;
    public Gauntlet Gauntlet;
    public AutoPlayController AutoPlayController;
    public GameOverController GameOverController;
    public WinController WinController;
    public BattleBackgroundController BattleBackgroundController;
    public RunnerStageController RunnerStageController;
    public CameraController CameraController;
    public Camera MainCamera;

    protected override void Start()
    {
        base.Start();
        DjSkillController.Initialize();
        Gauntlet.Initialize();
        PointerController.Initialize();
        AutoPlayController.Initialize();
        BattleBackgroundController.Initialize();
        RunnerStageController.Initialize();
        GameOverController.Initialize();
        WinController.Initialize();
        PlayerCharactersController.Initialize();
        StageController.Initialize();
    }
}
