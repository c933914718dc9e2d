/*
 * Stores and reads a log category as an integer in PlayerPrefs.
 */
using UnityEngine;

public static class LogUtilities
{
  #region Attributes

  const string logStateTag = "Log State";

  #endregion

  #region Properties

  public enum LogState
  {
    Movement,
    Developer,
    Script,
    Network
  }

  #endregion

  #region Methods

  public static LogState GetCurrentLogState() 
  { 
    // A missing key reads as 0, which is Movement; reordering the enum changes what the saved
    // numbers mean.
    return (LogState)PlayerPrefs.GetInt(logStateTag, 0); 
  }

	public static void SetLogState(LogState logState) 
  { 
    PlayerPrefs.SetInt(logStateTag, (int)logState); 
  }

  #endregion

}
