/*
 * Runs the daily gauntlet menu. PlayerPrefs keys hold the tries left, the date of the last try,
 * the day of the top score, the pending-reward flag and the intro flag. Initialize fills the
 * labels, shows a pending reward, and signs in to Google Play Games before it loads the player's
 * rank, name, picture and score. HasTry spends one of three daily tries and loads the first
 * gauntlet level, or offers to buy a refill with gems. Update keeps the daily reset and the
 * countdown to midnight current.
 */
using SA.Android.Content;
using SA.Android.App;
using SA.Android.GMS.Auth;
using SA.Android.GMS.Games;
using SA.Android.GMS.Common;
using SA.Android.GMS.Common.Images;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GauntletMenuController : Controller
{
    private const int maxScoresPanels = 100;
    /// <summary>
    /// Daily try allowance, and also the count a player starts with before the tries key exists.
    /// </summary>
    private const int maxGauntletTriesCount = 3;
    private const int maxLeaderboardCount = 100;
    public const string GuantletTriesCounTag = "Guantlet Tries Count";
    public const string CurrentDate = "Current Gauntlet Date";
    public const string gauntletFirstLevelName = "Gauntlet Level 1";
    public const string ShowRewardTag = "Show Reward";
    public const string GauntletCurrentDate = "Gauntlet Current Date";
    public const string IntroTag = "Gauntlet Intro";

    public int GemCost = 50;
    public LeaderBoardPlayerPanel LeaderBoardPlayerPrefab;

    public List<LeaderBoardPlayer> LeaderBoardPlayers;
    public List<LeaderBoardPlayerPanel> LeaderBoardPlayerPanels = new List<LeaderBoardPlayerPanel>();

    [SerializeField] private string noTriesLeftMessage;
    [SerializeField] private string noMoreTriesLeftTitle;

    public GameObject LeaderBoardPlayerParent;
    public GameObject GauntletPanel;
    public GameObject GauntletRewardPanel;
    public GameObject ItemRewardParent;

    public MenuRewardInventorySlot MenuRewardInventorySlotPrefab;
    public CoinController CoinController;
    public GemShopController GemShopController;
    public ItemInventoryList ItemInventoryList;
    public MessagePanel MessagePanel;

    /// <summary>
    /// Rank to use for each reward step; indexes past the end reuse the last entry.
    /// </summary>
    public int[] RankPerCount;
    public Text TopScoreValueLabel;
    public Text CoinRewardValueLabel;
    public Text GemRewardValueLabel;
    public Text PlayerHighScoreValueLabel;
    public Text PlayerNameValueLabel;
    public Text PlayerRankValueLabel;
    public Text TimerValueLabel;
    public Text TryCountValueLabel;
    public Image playerImageIcon;

    public ZombieGauntletRewardTier[] ZombieGauntletRewardsTier;
    /// <summary>
    /// One-based item rank for each reward step; a zero gives no item for that step, and later
    /// steps reuse the last entry.
    /// </summary>
    public int[] itemRank;
    public const string LeaderBoardId = "YOUR_LEADERBOARD_ID";

    public MapController mapController;
    public MenuCharacterPreviews[] CharacterPreviews;
    public Button gauntletButton;

    public DialogueParagraph[] DialogueParagraphs;
    public int GetCurrentGauntletTriesCount()
    {
        return PlayerPrefs.GetInt(GuantletTriesCounTag, maxGauntletTriesCount);
    }

    /// <summary>
    /// On confirm, spends GemCost gems through the gem shop, and the tries are refilled only if
    /// that purchase goes through.
    /// </summary>
    public void CheckBuyGem()
    {    
        MessagePanel.InitializeChoice(() => { CheckGemCount(); }, noTriesLeftMessage, noMoreTriesLeftTitle);
    }

    private void CheckGemCount()
    {
        GemShopController.CheckGems(GemCost, () => { ResetGauntletTriesCount(); }, "CONFIRM", string.Empty);
    }

    /// <summary>
    /// Clamps to the last entry, so the array needs at least one element. For example, with three
    /// entries, index 5 returns RankPerCount[2].
    /// </summary>
    private int GetRankPerCount(int index)
    {
        if (index >= RankPerCount.Length)
        {
            return RankPerCount[RankPerCount.Length - 1];
        }
        return RankPerCount[index];
    }

    private void InitializeTriesCountValueLabel()
    {
        TryCountValueLabel.text = GetCurrentGauntletTriesCount() + "/" + maxGauntletTriesCount;
    }
    /// <summary>
    /// Seconds left until local midnight. At 18:00 this is 86400 - 64800 = 21600, so the label
    /// shows six hours.
    /// </summary>
    private void InitializeTimerValueLabel()
    {
        DateTime now = DateTime.Now;
        float timeLeftInSeconds = (float)TimeSpan.FromDays(1).TotalSeconds - (float)now.TimeOfDay.TotalSeconds;
        TimerValueLabel.text = "RESETS IN " + TimeUtilities.SecondsToHoursMinutesColomn(timeLeftInSeconds);
    }
    /// <summary>
    /// Uses its own date key, separate from the tries date. On the first call of a new day it
    /// stores today and zeroes the stored today top score before the label is refreshed.
    /// </summary>
    private void CheckResetTodayTopScore()
    {
        // The default is DateTime.MinValue, so a first run always counts as a new day. Writer and
        // reader must share this exact invariant format, or ParseExact throws.
        string currentDate = PlayerPrefs.GetString(GauntletCurrentDate, DateTime.MinValue.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
        DateTime gauntletDateInstance = DateTime.ParseExact(currentDate, "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        if (DateTime.Now.Date > gauntletDateInstance.Date)
        {
            PlayerPrefs.SetString(GauntletCurrentDate, DateTime.Today.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
            PlayerPrefs.SetInt("Gauntlet Today Top Score", 0);
        }
        SetTopScoreValueLabel();
    }
    private void SetTopScoreValueLabel()
    {
        TopScoreValueLabel.text=Gauntlet.GetCurrentTodayTopScore().ToString();
    }
    /// <summary>
    /// A pending reward is shown by clicking the gauntlet button from code, and the flag is then
    /// cleared so that it fires only once.
    /// </summary>
    private void Start()
    {
        if (PlayerPrefs.GetInt(ShowRewardTag,0)==1)
        {
            gauntletButton.onClick.Invoke();
            SetToShowRewardStat(0);
        }
        else if(mapController!=null)
        {
            mapController.GetCurrentDistrict();
        }
    }

    /// <summary>
    /// Runs every frame, so the tries refill as soon as midnight passes while the menu stays open.
    /// </summary>
    void Update()
    {
        CheckResetGauntletTriesCount();
        InitializeTimerValueLabel();
    }
    /// <summary>
    /// Labels and the reward are set up before sign-in, so they do not wait on the network.
    /// Leaderboard data loads either at once for an account that is already signed in, or from the
    /// sign-in callback.
    /// </summary>
    public override void Initialize()
    {
        InitializeTriesCountValueLabel();
        CheckShowReward();
        CheckResetTodayTopScore();
        if (!IsSignedIn())
        {
            SignIn();
        }
        else
        {
            ProcessAuthentication();
        }        
    }
    private bool IsSignedIn()
    {
        return AN_GoogleSignIn.GetLastSignedInAccount() != null;
    }
    /// <summary>
    /// Asks for the default games scope plus id, email and profile. A failed or cancelled sign-in
    /// is ignored, which leaves the leaderboard labels as they were.
    /// </summary>
    private void SignIn()
    {
        AN_GoogleSignInOptions.Builder optionsBuilder = new AN_GoogleSignInOptions.Builder(AN_GoogleSignInOptions.DEFAULT_GAMES_SIGN_IN);
        optionsBuilder.RequestId();
        optionsBuilder.RequestEmail();
        optionsBuilder.RequestProfile();
        AN_GoogleSignInOptions options = optionsBuilder.Build();
        AN_GoogleSignInClient signInClient = AN_GoogleSignIn.GetClient(options);
        signInClient.SignIn((signInResult) =>
        {
            if (signInResult.IsSucceeded)
            {
                ProcessAuthentication();
            }
        });
    }
    /// <summary>
    /// Plays the intro dialogue once. The seen flag is set only when the dialogue finishes, so
    /// quitting halfway shows it again.
    /// </summary>
    public void ShowIntro()
    {
        if (PlayerPrefs.GetInt(IntroTag,0)==1)
        {
            return;
        }
        MenuArchitect menuArchitect=Architect.Instance as MenuArchitect;
        if (menuArchitect!=null)
        {
            menuArchitect.DialogueController.StartDialogue(DialogueParagraphs, delegate
            {
                PlayerPrefs.SetInt(IntroTag, 1);
                Debug.Log("Intro Ended.");
            });
        }
    }
    public void CheckShowReward()
    {
        if (PlayerPrefs.GetInt(ShowRewardTag, 0) == 1)
        {
            GauntletPanel.SetActive(true);
            ShowReward();
        }
    }
    public void TestShowReward()
    {
        GauntletRewardPanel.SetActive(true);
        ZombieGauntletRewardTier zombieGauntletRewardTier = ZombieGauntletRewardsTier[ZombieGauntletRewardsTier.Length - 1];
    }
    private void ShowReward()
    {
        GauntletRewardPanel.SetActive(true);
        ZombieGauntletRewardTier zombieGauntletRewardTier = GetCurrentZombieGauntletRewardTier(Gauntlet.GetBossKilledCount());
        InitializeRewards();
    }
    /// <summary>
    /// Grants one random item for each rank step reached. If the random character type has no free
    /// slot, the item's sell value goes into the coin total instead.
    /// </summary>
    private void InitializeRewards()
    {
        int coin = 0;
        Debug.Log("Rank index "+Gauntlet.rankIndex);
        for (int i = 0; i < Gauntlet.rankIndex; i++)
        {
            // Example: with itemRank {3, 0}, step 0 gives a rank-index-2 item, and steps from 1
            // onward get index -1 and are skipped.
            int itemUnlockIndex = -1;
            if (i < itemRank.Length)
            {
                itemUnlockIndex = itemRank[i] - 1;
            }
            else
            {
                itemUnlockIndex = itemRank[itemRank.Length - 1] - 1;
            }
            Debug.Log(string.Format("Kill count:{0} item rank:{1}", (2+i),(itemUnlockIndex+1)));
            if (itemUnlockIndex== -1)
            {
                continue;
            }
            // The upper bound is exclusive for ints, so every character type can be picked.
            int characterType = UnityEngine.Random.Range(0, PlayerCharacter.CharacterNames.Length); 
            Item item = InitializeReward(characterType, itemUnlockIndex);
            // Slots are checked again on every step, so items stop being added once the chosen
            // type's slots are full.
            if (BandInventoryController.GetAvailableSlot(characterType) > 0)
            {
                Item.AddItem(item);
                AddToRewardInventory(item);
            }
            else
            {
                coin += BandInventoryController.GetSellCost(item);
            }
        }
        CoinController.AddCoins(coin);
        CoinRewardValueLabel.text = coin.ToString();
        // This path always grants zero gems and shows zero.
        GemShopController.AddGem(0);
        GemRewardValueLabel.text = 0.ToString();
    }

    /// <summary>
    /// Tier-based variant: items that no character type can hold are turned into coins, and the
    /// tier's gems are added and shown.
    /// </summary>
    private void InitializeRewards(ZombieGauntletRewardTier zombieGauntletRewardTier)
    {
        int itemToGetCount = zombieGauntletRewardTier.ItemCount;
        int excessCount = GetExcessItemCount(itemToGetCount);
        InitializeCoinReward(excessCount, itemToGetCount - excessCount);
        GemRewardValueLabel.text = zombieGauntletRewardTier.GemCount.ToString();
        GemShopController.AddGem(zombieGauntletRewardTier.GemCount);
    }

    /// <summary>
    /// startIndex is the number of items that found a slot, so the items turned into coins continue
    /// the item index from there.
    /// </summary>
    private void InitializeCoinReward(int excessCount, int startIndex)
    {
        int coin = 0;
        for (int i = 0; i < excessCount; i++)
        {
            int rank = GetRankPerCount(i);
            Item item = ItemInventoryList.GetRandomItem(startIndex + i);
            coin += BandInventoryController.GetSellCost(item);
        }
        CoinController.AddCoins(coin);
        CoinRewardValueLabel.text = coin.ToString();

    }

    /// <summary>
    /// Walks through the item budget one item at a time, picking a random character type that still
    /// has a slot, and drops a type once its slots read zero. It returns how many items are left
    /// when no type has room, or 0.
    /// </summary>
    private int GetExcessItemCount(int itemCount)
    {
        int itemNotAdded = itemCount;
        int rankIndex = 0;
        List<int> typesWithSlot = BandInventoryController.GetPlayerTypesWithSlot();
        Debug.Log($"items to give: {itemNotAdded} \nType with Slots: {typesWithSlot.Count}");
        while (typesWithSlot.Count > 0 && itemNotAdded != 0)
        {
            int typeIndex = UnityEngine.Random.Range(0, typesWithSlot.Count);
            int characterType = typesWithSlot[typeIndex];
            itemNotAdded--;
            // Incremented before lookup, so the first item uses RankPerCount[1], not [0].
            rankIndex++;
            int rank = GetRankPerCount(rankIndex);
            Item randomItem = InitializeReward(characterType, rank);
            int availableInventorySlot = BandInventoryController.GetAvailableSlot(characterType);
            if (availableInventorySlot <= 0)
            {
                typesWithSlot.Remove(characterType);
            }

        }
        return itemNotAdded;
    }

    private Item InitializeReward(int characterType, int rank)
    {
        CharacterTypeRank characterTypeRank = new CharacterTypeRank();
        characterTypeRank.CharacterType = characterType;
        characterTypeRank.Rank = rank;
        return ItemInventoryList.GetRandomItem(characterTypeRank);
    }
    private void AddToRewardInventory(Item item)
    {
        MenuRewardInventorySlot menuRewardInventorySlot = Instantiate(MenuRewardInventorySlotPrefab, transform.position, Quaternion.identity);
        menuRewardInventorySlot.Initialize(item, ItemInventoryList.GetIcon(item));
        menuRewardInventorySlot.Button.interactable = false;
        menuRewardInventorySlot.transform.SetParent(ItemRewardParent.transform);
    }
    public static void SetToShowRewardStat(int stat)
    {
        PlayerPrefs.SetInt(ShowRewardTag, stat);
    }
    /// <summary>
    /// Boss kills past the last tier get the last tier, so the array must not be empty.
    /// </summary>
    public ZombieGauntletRewardTier GetCurrentZombieGauntletRewardTier(int bossKillCount)
    {
        if (bossKillCount >= ZombieGauntletRewardsTier.Length)
        {
            return ZombieGauntletRewardsTier[ZombieGauntletRewardsTier.Length - 1];
        }
        return ZombieGauntletRewardsTier[bossKillCount];        
    }
    public void ResetGauntletTriesCount()
    {
        PlayerPrefs.SetInt(GuantletTriesCounTag, maxGauntletTriesCount);
        InitializeTriesCountValueLabel();
    }
    /// <summary>
    /// Applies a pending daily reset first, so a player with zero tries from yesterday gets a
    /// refill instead of the purchase prompt.
    /// </summary>
    public void HasTry()
    {
        CheckResetGauntletTriesCount();
        if (GetCurrentGauntletTriesCount() == 0)
        {
            CheckBuyGem();
        }
        else
        {
            UseTry();
        }
    }
    /// <summary>
    /// Compares against the date of the last used try. The stored date changes only in UseTry, so
    /// the reset keeps applying every frame on a new day until a try is spent.
    /// </summary>
    public void CheckResetGauntletTriesCount()
    {

        string currentDate = PlayerPrefs.GetString(CurrentDate, DateTime.MinValue.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
        DateTime gauntletDateInstance = DateTime.ParseExact(currentDate, "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        if (DateTime.Now.Date > gauntletDateInstance.Date)
        {
            ResetGauntletTriesCount();
        }
    }
    /// <summary>
    /// The count is decremented and the date stamped before the scene load, so the try counts even
    /// if the level is left early.
    /// </summary>
    private void UseTry()
    {
        PlayerPrefs.SetInt(GuantletTriesCounTag, GetCurrentGauntletTriesCount() - 1);
        PlayerPrefs.SetString(CurrentDate, System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
        Gauntlet.ResetGauntletData();
        InitializeTriesCountValueLabel();
        Architect.Instance.SceneTransitionController.LoadSceneAsyncCaller(gauntletFirstLevelName);
    }

    /// <summary>
    /// Fills panels from the inspector list, capped at 100, and sets each player's rank to position
    /// plus one. Existing panels are reused, and new ones are made only for the extra players.
    /// </summary>
    public void TestProcessLeaderBoardPlayers()
    {
        for (int i = 0; i < LeaderBoardPlayers.Count && i < maxScoresPanels; i++)
        {
            LeaderBoardPlayer leaderBoardPlayer = LeaderBoardPlayers[i];
            leaderBoardPlayer.Rank = i + 1;
            if (i < LeaderBoardPlayerPanels.Count)
            {
                LeaderBoardPlayerPanels[i].Initialize(leaderBoardPlayer);
            }
            else
            {
                InstantiateLeaderBoardPanel(leaderBoardPlayer);
            }
        }
    }
    /// <summary>
    /// Three independent async requests; each callback updates only its own labels, and does so
    /// only on success.
    /// </summary>
    private void ProcessAuthentication()
    {
        LoadCurrentPlayerLeaderboardData();
        LoadPlayerData();
        ReportScore();
    }
    private void LoadCurrentPlayerLeaderboardData()
    {
        AN_LeaderboardsClient client = AN_Games.GetLeaderboardsClient();
        client.LoadCurrentPlayerLeaderboardScore(LeaderBoardId, (result) => {

            if (result.IsSucceeded)
            {
                PlayerRankValueLabel.text = result.Data.DisplayRank;
                PlayerHighScoreValueLabel.text = result.Data.DisplayScore;
            }
        });
    }
    private void LoadPlayerData()
    {
        AN_PlayersClient client = AN_Games.GetPlayersClient();
        client.GetCurrentPlayer((result) => {

            if (result.IsSucceeded)
            {
                PlayerNameValueLabel.text = result.Data.DisplayName;
                LoadPlayerImage(result.Data.IconImageUri);

            }
        });
    }
    private void LoadPlayerImage(string uri)
    {
        AN_ImageManager manager = new AN_ImageManager();

        manager.LoadImage(uri, (result) => {

            if (result.IsSucceeded)
            {
                Texture2D texture = result.Image;
                // Uses the whole texture with a centred pivot.
                Sprite picture = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                playerImageIcon.sprite = picture;
            }
        });

    }

    public void ShowCharacters()
    {
        for (int i = 0; i < CharacterPreviews.Length; i++)
        {
            CharacterPreviews[i].gameObject.SetActive(true);
            CharacterPreviews[i].GetCharacterPreviews(i);
        }
    }
    public void DisableCharacterPreviews()
    {
        for (int i = 0; i < CharacterPreviews.Length; i++)
        {
            CharacterPreviews[i].gameObject.SetActive(false);
        }
    }
    private void GetLeaderBoardName()
    {
        PlayerNameValueLabel.text = Social.localUser.userName;
    }
    /// <summary>
    /// Static so it can be called outside the menu. Does nothing until a positive high score has
    /// been saved.
    /// </summary>
    public static void ReportScore()
    {
        int highScore = PlayerPrefs.GetInt("Current Gauntlet High Score", 0);
        if (highScore <= 0)
        {
            return;
        }
        ReportScoreAndroid(highScore);
    }

    private static void ReportScoreAndroid(int score)
    {
        AN_LeaderboardsClient client = AN_Games.GetLeaderboardsClient();
        client.SubmitScore(LeaderBoardId, score, string.Empty);
    }

    private static void ReportScoreIOS(int score)
    {

    }

    public void ProcessLoadScores()
    {
        LoadScoreAndroid();
    }
    /// <summary>
    /// Opens the platform's own leaderboard screen through a proxy activity and closes the proxy
    /// when that screen returns, whatever its result.
    /// </summary>
    private void LoadScoreAndroid()
    {
        AN_LeaderboardsClient client = AN_Games.GetLeaderboardsClient();
        client.GetLeaderboardIntent(LeaderBoardId, (result) => {

            if (result.IsSucceeded)
            {
                AN_Intent intent = result.Intent;
                AN_ProxyActivity proxy = new AN_ProxyActivity();
                proxy.StartActivityForResult(intent, (intentResult) => {

                    proxy.Finish();
                });
            }
        });
    }
    private void LoadScoreIOS()
    {

    }
    /// <summary>
    /// Rank and raw score come in as long and are narrowed to int.
    /// </summary>
    public LeaderBoardPlayer GetLeaderBoardPlayer(AN_LeaderboardScore score)
    {
        return new LeaderBoardPlayer()
        {
            Name = score.ScoreHolderDisplayName,
            Rank = (int)score.Rank,
            Score = (int)score.RawScore,
        };
    }
    /// <summary>
    /// Reuses existing panels by position and creates new ones only for extra players. Panels
    /// beyond the array length keep their old contents.
    /// </summary>
    private void SetPanelPlayers(LeaderBoardPlayer[] players)
    {
        for (int i = 0; i < players.Length; i++)
        {
            if (i < LeaderBoardPlayerPanels.Count)
            {
                LeaderBoardPlayerPanels[i].Initialize(players[i]);
            }
            else
            {
                InstantiateLeaderBoardPanel(players[i]);
            }
        }
    }

    public void InstantiateLeaderBoardPanel(LeaderBoardPlayer leaderBoardPlayer)
    {
        LeaderBoardPlayerPanel newPanel = Instantiate(LeaderBoardPlayerPrefab, Vector2.zero, Quaternion.identity);
        LeaderBoardPlayerPanels.Add(newPanel);
        newPanel.Initialize(leaderBoardPlayer);
        newPanel.transform.SetParent(LeaderBoardPlayerParent.transform);
        // SetParent keeps the world transform, which can change the local scale under a scaled
        // canvas, so the scale is reset to one.
        newPanel.transform.localScale = Vector2.one;
    }
}
/// <summary>
/// Serializable so tiers can be edited in the inspector; each sets how many items and gems one
/// reward grants.
/// </summary>
[System.Serializable]
public class ZombieGauntletRewardTier
{
    public int ItemCount;
    public int GemCount;
}
