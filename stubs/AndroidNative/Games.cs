// Plain stand-in for the Play Games clients of the Android Native plugin (SA.Android.GMS.Games), written for this
// project from what GauntletMenuController calls. There is no Play Games server: the leaderboards keep, for the
// rest of the run, each player's best submitted score per leaderboard id (higher is better) and answer the signed-in
// player's score and rank from them; the leaderboard screen opens nothing. Every call needs a signed-in player
// (AN_GoogleSignIn); without one, submitting keeps nothing and the other calls answer failed.
using System;
using System.Collections.Generic;
using System.Globalization;
using SA.Android.Content;
using SA.Android.GMS.Auth;
using SA.Android.GMS.Common;

namespace SA.Android.GMS.Games
{
    public static class AN_Games
    {
        public static AN_LeaderboardsClient GetLeaderboardsClient()
        {
            return new AN_LeaderboardsClient();
        }

        public static AN_PlayersClient GetPlayersClient()
        {
            return new AN_PlayersClient();
        }
    }

    public class AN_Player
    {
        public string DisplayName { get; }
        public string IconImageUri { get; }

        internal AN_Player(string displayName, string iconImageUri)
        {
            DisplayName = displayName;
            IconImageUri = iconImageUri;
        }
    }

    public class AN_PlayersClient
    {
        public void GetCurrentPlayer(Action<AN_LinkedObjectResult<AN_Player>> callback)
        {
            AN_GoogleSignInAccount account = AN_GoogleSignIn.GetLastSignedInAccount();
            AN_Player player = account == null ? null : new AN_Player(account.DisplayName, account.PhotoUri);
            callback?.Invoke(new AN_LinkedObjectResult<AN_Player>(player));
        }
    }

    public class AN_LeaderboardScore
    {
        public long Rank { get; }
        public long RawScore { get; }
        public string ScoreHolderDisplayName { get; }
        public string DisplayRank => Rank.ToString(CultureInfo.InvariantCulture);
        public string DisplayScore => RawScore.ToString(CultureInfo.InvariantCulture);

        internal AN_LeaderboardScore(long rank, long rawScore, string scoreHolderDisplayName)
        {
            Rank = rank;
            RawScore = rawScore;
            ScoreHolderDisplayName = scoreHolderDisplayName;
        }
    }

    public class AN_IntentResult : AN_Result
    {
        public AN_Intent Intent { get; }

        internal AN_IntentResult(AN_Intent intent) : base(intent != null)
        {
            Intent = intent;
        }
    }

    public class AN_LeaderboardsClient
    {
        class Entry
        {
            public string DisplayName;
            public long Score;
        }

        // leaderboard id -> player id -> that player's best score
        static readonly Dictionary<string, Dictionary<string, Entry>> leaderboards = new Dictionary<string, Dictionary<string, Entry>>();

        /// <summary>Test-only: forgets every submitted score. The game and the host never call it.</summary>
        public static void TestClearScores()
        {
            leaderboards.Clear();
        }

        /// <summary>Keeps the score if it beats the player's best on that leaderboard. The tag is not kept.</summary>
        public void SubmitScore(string leaderboardId, long score, string scoreTag = "")
        {
            AN_GoogleSignInAccount account = AN_GoogleSignIn.GetLastSignedInAccount();
            if (account == null)
                return;
            if (!leaderboards.TryGetValue(leaderboardId, out Dictionary<string, Entry> scores))
            {
                scores = new Dictionary<string, Entry>();
                leaderboards[leaderboardId] = scores;
            }
            if (!scores.TryGetValue(account.Id, out Entry entry))
            {
                entry = new Entry { DisplayName = account.DisplayName, Score = score };
                scores[account.Id] = entry;
            }
            else if (score > entry.Score)
            {
                entry.Score = score;
            }
        }

        /// <summary>
        /// The signed-in player's best score and rank (1 + the players with a higher score); failed when the player
        /// has no score there.
        /// </summary>
        public void LoadCurrentPlayerLeaderboardScore(string leaderboardId, Action<AN_LinkedObjectResult<AN_LeaderboardScore>> callback)
        {
            AN_LeaderboardScore score = null;
            AN_GoogleSignInAccount account = AN_GoogleSignIn.GetLastSignedInAccount();
            if (account != null && leaderboards.TryGetValue(leaderboardId, out Dictionary<string, Entry> scores)
                && scores.TryGetValue(account.Id, out Entry own))
            {
                long rank = 1;
                foreach (Entry other in scores.Values)
                {
                    if (other.Score > own.Score)
                        rank++;
                }
                score = new AN_LeaderboardScore(rank, own.Score, own.DisplayName);
            }
            callback?.Invoke(new AN_LinkedObjectResult<AN_LeaderboardScore>(score));
        }

        public void GetLeaderboardIntent(string leaderboardId, Action<AN_IntentResult> callback)
        {
            AN_Intent intent = AN_GoogleSignIn.GetLastSignedInAccount() == null ? null : new AN_Intent();
            callback?.Invoke(new AN_IntentResult(intent));
        }
    }
}
