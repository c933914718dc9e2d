/*
 * Writes Value under Tag in PlayerPrefs whenever SetTag is called.
 */
using UnityEngine;

public class PlayerPrefsBoolSetter : MonoBehaviour
{
    #region Attributes

    public int Value;
    public string Tag;

    #endregion

    #region Methods

    public void SetTag()
    {
        PlayerPrefs.SetInt(Tag, Value);
    }

    #endregion

}
