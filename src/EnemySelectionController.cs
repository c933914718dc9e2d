/*
 * Test screen for choosing an enemy prefab from the test instantiation controller's spawn list and
 * overriding its speed, hit points, action cooldown and base action value. Initialize shows the
 * preview sprite, name and current values for CurrentEnemyIndex, then clears the inputs. Next and
 * Previous move the index within bounds and refresh. Apply parses each non-empty field and writes
 * it to the prefab's Enemy component, so later spawns from that prefab use the new values.
 * EnemyPreviewSprites must line up index for index with the spawn list.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class EnemySelectionController : Controller
{
    public TestEnemyInstantiationController TestEnemyInstantiationController;
    public Sprite[] EnemyPreviewSprites;

    public Image EnemyPreview;
    public Text EnemyNameValueLabel;

    public InputField SpeedInputField;
    public InputField HitPointsInputField;
    public InputField ActionDelayInputField;
    public InputField ActionValueInputField;

    public Text CurrentSpeedValueLabel;
    public Text CurrentHitPointValueLabel;
    public Text CurrentActionDelayValueLabel;
    public Text CurrentActionValueValueLabel;

    public int CurrentEnemyIndex;

    public override void Initialize()
    {         
        Enemy enemyComponent = TestEnemyInstantiationController.Spawns[CurrentEnemyIndex].Prefab.GetComponent<Enemy>();

        EnemyPreview.sprite = EnemyPreviewSprites[CurrentEnemyIndex];
        EnemyNameValueLabel.text = enemyComponent.EnemyName;

        PopulateCurrentValueLabels(enemyComponent);
        ResetInputFields();
    }

    private void PopulateCurrentValueLabels(Enemy enemyComponent)
    {
        CurrentSpeedValueLabel.text = enemyComponent.DefaultAction.Movement.Speed.ToString();
        CurrentHitPointValueLabel.text = enemyComponent.EnemyHitPoint.CurrentLife.ToString();
        CurrentActionDelayValueLabel.text = enemyComponent.DefaultAction.Cooldown.ToString();
        CurrentActionValueValueLabel.text = enemyComponent.DefaultAction.ActionValue.ToString();
    }

    public void ResetInputFields()
    {
        SpeedInputField.text = string.Empty;
        HitPointsInputField.text = string.Empty;
        ActionDelayInputField.text = string.Empty;
        ActionValueInputField.text = string.Empty;
    }

    public void Next()
    {
        // Stops at the last spawn entry: with 4 spawns, index 3 is the highest reachable.
        if (CurrentEnemyIndex >= TestEnemyInstantiationController.Spawns.Length - 1)
        {
            return;
        }

        CurrentEnemyIndex ++;
        Initialize();
    }

    public void Previous()
    {
        // Index 0 is the lower bound, so the index never goes negative.
        if (CurrentEnemyIndex == 0)
        {
            return;
        }

        CurrentEnemyIndex -- ;
        Initialize();
    }

    public void Apply()
    {
        Enemy enemyComponent = TestEnemyInstantiationController.Spawns[CurrentEnemyIndex].Prefab.GetComponent<Enemy>();
        // With the invariant culture a period is always the decimal separator, so "1.5" parses as
        // 1.5 whatever the device locale.
        NumberFormatInfo numberFormat = CultureInfo.InvariantCulture.NumberFormat;

        ApplySpeed(enemyComponent, numberFormat);
        ApplyHitPoint(enemyComponent, numberFormat);
        ApplyActionValue(enemyComponent, numberFormat);
        ApplyActionDelay(enemyComponent, numberFormat);

        // Re-running Initialize shows the applied values in the labels and empties the inputs, so
        // a second Apply does not repeat them.
        Initialize();
    }

    private void ApplySpeed (Enemy enemyComponent, NumberFormatInfo numberFormat)
    {
        if (SpeedInputField.text != string.Empty)
        {
            // float.Parse throws on text such as "abc". That stops Apply partway, after any
            // earlier fields have already been written.
            enemyComponent.DefaultAction.Movement.Speed = float.Parse(SpeedInputField.text, numberFormat);
        }
    }

    private void ApplyHitPoint (Enemy enemyComponent, NumberFormatInfo numberFormat)
    {
        if (HitPointsInputField.text != string.Empty)
        {
            // Sets CurrentLife, the same value the hit point label displays.
            enemyComponent.EnemyHitPoint.CurrentLife = float.Parse(HitPointsInputField.text, numberFormat);
        }
    }

    private void ApplyActionValue(Enemy enemyComponent, NumberFormatInfo numberFormat)
    {
        if (ActionValueInputField.text != string.Empty)
        {
            enemyComponent.DefaultAction.BaseActionValue = float.Parse(ActionValueInputField.text, numberFormat); 
        }
    }

    private void ApplyActionDelay(Enemy enemyComponent, NumberFormatInfo numberFormat)
    {
        if (ActionDelayInputField.text != string.Empty)
        {
            enemyComponent.DefaultAction.Cooldown = float.Parse(ActionDelayInputField.text, numberFormat);
        }
    }

    public void Continue()
    {  
        // Hands off to the instantiation controller, which pauses time and starts click-to-spawn
        // input.
        TestEnemyInstantiationController.DetectInputCaller();
    }
}
