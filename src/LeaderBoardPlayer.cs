/// <summary>
/// Serializable plain data holding one leaderboard entry's name, rank and score.
/// </summary>
[System.Serializable]
public class LeaderBoardPlayer
{
    public string Name;
    public int Rank;
    public int Score;
}
