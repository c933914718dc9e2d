namespace Host
{
    /// <summary>
    /// "Gauntlet Level 1": a stage with the Gauntlet enabled, two waves and a boss, no dialogue and
    /// no runner. A win offers "Next Level" (this scene again, one wave further); a loss shows
    /// "Gauntlet Continue", back to the menu.
    /// </summary>
    public static class GauntletScene
    {
        public static StageSpec Spec()
        {
            return new StageSpec
            {
                Name = GameData.GauntletScene, StageTitle = "GAUNTLET", Gauntlet = true, Dialogue = false,
                Waves = new[]
                {
                    new[] { Enemies.Roadie, Enemies.Fan, Enemies.Roadie },
                    new[] { Enemies.Junky, Enemies.Bodyguard, Enemies.Fan },
                },
                RunnerLanes = new int[0],
            };
        }

        public static void Create()
        {
            StageScene.Create(Spec());
        }
    }
}
