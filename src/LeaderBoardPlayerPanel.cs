/*
 * Displays one leaderboard entry as a UI row: Initialize copies its rank, name and score into
 * three Text labels.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One leaderboard row: rank, name and score.
/// </summary>
public class LeaderBoardPlayerPanel : MonoBehaviour
{
    public Text RankValueLabel;
    public Text NameValueLabel;
    public Text ScoreValueLabel;

    /// <summary>
    /// Needs a non-null entry and all three labels assigned; calling again overwrites the row.
    /// </summary>
    public void Initialize(LeaderBoardPlayer leaderBoardPlayer)
    {
        RankValueLabel.text = leaderBoardPlayer.Rank.ToString();
        NameValueLabel.text = leaderBoardPlayer.Name;
        ScoreValueLabel.text = leaderBoardPlayer.Score.ToString();
    }
}
