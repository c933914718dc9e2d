using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DJSkillController : Controller
{
    public float MaxEnemyKillPoint;
    public Animator Animator;

    private float currentEnemyKillPoint;
    private float powerPercentage;

    public float GetPowerDuration;
    public float PowerPercentageIncrement;
    public float PowerPercentageDecrement;

    public Image EnemyKillPointGuage;
	public Image DjSkillGuageIcon;
	public Image ButtonImage;
	public Image SocketImage;
    public DjSkillPowerGuage[] DjSkillPowerGuages;

    public DjSkill[] DjSkills;

    public Button DjSkillActivateButton;
    public Button SettingsButton;

    public GameObject DjPowerGuagePanel;

    public SoundEffectsController SoundEffectsController;

    public AnimationClip DjSkillAnimationClip;

    public Animator GetPowerButtonAnimator;

    public GameObject DjBannerParent;

    public Slider GetPowerDurationImage; 

    public AudioClip[] DjPowerAudioClips;
    public AudioClip TapAudioClip;

    public Text DjSkillNameValueLabel;

    public int CurrentDjSkillIndex;
	
    bool IsFull;

    public const string CurrentDjSkillIndexTag = "Current Dj Skill Index";

    const string PressAnimatorTag = "Press";
    const string FullAnimatorTag = "Full";

    public override void Initialize()
    {
        Input.multiTouchEnabled = true;

        CurrentDjSkillIndex = GetCurrentDjSkillIndex();
        DjSkillNameValueLabel.text = DjSkills[CurrentDjSkillIndex].Name;
        DjSkillGuageIcon.sprite = DjSkills[CurrentDjSkillIndex].DjSkillIcon;

        SetEnemyKillPointGuage();
    }

	public float GetEnemyKillPoint()
	{
		return currentEnemyKillPoint;
	}

	private IEnumerator GetPowerCoroutine()
    {
        SoundEffectsController.PlaySoundEffect(DjPowerAudioClips[CurrentDjSkillIndex]);

        float startTime = Time.realtimeSinceStartup;

        powerPercentage = 0.01f;

        SettingsButton.interactable = false;

        DjPowerGuagePanel.gameObject.SetActive(true);
        Time.timeScale = 0;
        ActivatePowerGuage();

        while (Time.realtimeSinceStartup < startTime + GetPowerDuration)
        {
            DetectMouseDown();

			GetPowerDurationImage.value = 1 - (Time.realtimeSinceStartup - startTime) / GetPowerDuration;
            powerPercentage = SubtractPowerPercentage(powerPercentage);

            SetPowerGuageFillAmount(powerPercentage);
            yield return null;
        }

        DeactivatePowerGuage();
        DjPowerGuagePanel.gameObject.SetActive(false);

        StartCoroutine(DjSkillCoroutine());
    }

#if UNITY_EDITOR || UNITY_STANDALONE
    private void DetectMouseDown()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SetTap();
        }
    }
#else
	private void DetectMouseDown()
	{
        foreach(Touch touch in Input.touches)
        {

            switch (touch.phase)
            {
                case TouchPhase.Ended:
                    SetTap();
                    break;
            }
        }

	}
#endif

    public void SetTap()
    {
        SoundEffectsController.PlaySoundEffect(TapAudioClip);

        GetPowerButtonAnimator.SetTrigger(PressAnimatorTag);
        powerPercentage = AddPowerPercentage();
    }

    public static int GetCurrentDjSkillIndex()
    {
        return PlayerPrefs.GetInt(CurrentDjSkillIndexTag, 0);
    }

    public static void SetCurrentDjSkillIndex(int index)
    {
        PlayerPrefs.SetInt(CurrentDjSkillIndexTag, index);
    }

    public void ActivateBanner(int index)
    {
		GameObject banner = Instantiate(DjSkills[index].BannerAnimator.gameObject, Vector2.zero, Quaternion.identity);
        banner.transform.SetParent(DjBannerParent.transform);
		banner.transform.localScale = Vector3.one;
    }
	
	private IEnumerator DjSkillCoroutine()
	{
		ActivateBanner(CurrentDjSkillIndex);
        yield return StartCoroutine(TimeScaleUtil.WaitForRealSeconds(DjSkillAnimationClip.length));

        GameObject skillAnimation = DjSkills[CurrentDjSkillIndex].SkillAnimation;
            Instantiate(skillAnimation, skillAnimation.transform.position, Quaternion.identity);

        yield return StartCoroutine(TimeScaleUtil.WaitForRealSeconds(DjSkills[CurrentDjSkillIndex].AttackAnimationClip.length));

        Time.timeScale = 1;
		DjSkills[CurrentDjSkillIndex].Effect(powerPercentage);

        yield return new WaitForSeconds(1);

        SettingsButton.interactable = true;
	}

    public void SetPowerGuageActive(bool active)
    {
        DjSkillActivateButton.transform.parent.gameObject.SetActive(active);
        
        Animator.SetBool(FullAnimatorTag, IsFull);
    }
    
    private void ActivatePowerGuage()
    {
        for (int i = 0; i < DjSkillPowerGuages.Length; i++)
        {
            DjSkillPowerGuages[i].PowerGuageFillAmoutCaller();
        }
    }

    private void DeactivatePowerGuage()
    {
        for (int i = 0; i < DjSkillPowerGuages.Length; i++)
        {
            DjSkillPowerGuages[i].StopCoroutine();
        }
    }

    private void SetPowerGuageFillAmount(float fillAmount)
    {
        for (int i = 0; i < DjSkillPowerGuages.Length; i++)
        {
            DjSkillPowerGuages[i].Max = fillAmount;
            DjSkillPowerGuages[i].Min = fillAmount - 0.2f;

            if (DjSkillPowerGuages[i].Min < 0)
                DjSkillPowerGuages[i].Min = 0;
        }
    }

    public float AddPowerPercentage()
    {
        powerPercentage += PowerPercentageIncrement;

        if (powerPercentage > 1)
            powerPercentage = 1;
		
        return powerPercentage;
    }

    public float SubtractPowerPercentage(float percentage)
    {
        percentage -= PowerPercentageDecrement * Time.unscaledDeltaTime;

        if (percentage < 0)
            percentage = 0;
		
        return percentage;
    }

    public void SetEnemyKillPoint(float value)
    {
        currentEnemyKillPoint = value;

        SetEnemyKillPointGuage();
    }

    public void AddEnemyKillPoint(float value)
    {
        currentEnemyKillPoint += value;

        SetEnemyKillPointGuage();
    }

    public void SetEnemyKillPointGuage()
    {
        float fillAmount = currentEnemyKillPoint / MaxEnemyKillPoint;

        if (fillAmount >= 1)
        {
            fillAmount = 1;
            SetFull();
        }

        EnemyKillPointGuage.fillAmount = fillAmount;
    }

    public void Activate()
    {
        InitializeSocket();
        SetEmpty();
        StartCoroutine(GetPowerCoroutine());
    }

    private void SetEmpty()
    {
        EnemyKillPointGuage.fillAmount = 0;
        currentEnemyKillPoint = 0;

        IsFull = false;
        Animator.SetBool(FullAnimatorTag, false);
        DjSkillActivateButton.interactable = false;
    }

    public void SetFull()
    {
        Animator.SetBool(FullAnimatorTag, true);
        IsFull = true;
        DjSkillActivateButton.interactable = true;
    }

	private void InitializeSocket()
	{
		ButtonImage.sprite = DjSkills[CurrentDjSkillIndex].ButtonSprite;
		SocketImage.sprite = DjSkills[CurrentDjSkillIndex].SocketSprite;
	}
}
