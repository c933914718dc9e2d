/// <summary>
/// A menu segment that, when InitializeAtStart is set, first initializes its architect getter if
/// one is assigned, then triggers the current in-game event. Ending an event goes straight to
/// EventEnding.
/// </summary>
public class MenuStageSegment : StageSegment
{
    public bool InitializeAtStart;
    public MenuArchitectGetter MenuArchitectGetter;

    void Start()
    {
        if (InitializeAtStart)
        {
            if (MenuArchitectGetter != null)
            {
                MenuArchitectGetter.Initialize();
            }
            Initialize();
        }
    }

    public override void Initialize()
    {
        InGameEvents[CurrentEventIndex].TriggerEvent();
    }

    public override void SetStageSegmentEnded()
    {
        // Right now, there is no usage.
    }

    public override void SetEventEnded()
    {
        EventEnding();
    }
}
