// Plain stand-in for the Android intent of the Android Native plugin (SA.Android.Content), written for this
// project from what GauntletMenuController calls. An intent is only handed from the leaderboards client to the
// proxy activity; nothing reads it.
namespace SA.Android.Content
{
    public class AN_Intent
    {
    }
}
