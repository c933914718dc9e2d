// Plain stand-in for Google sign-in in the Android Native plugin (SA.Android.GMS.Auth), written for this project
// from what GauntletMenuController calls. There is no Google account here: signing in signs in one local player at
// once, with no sign-in screen, and that player stays signed in for the rest of the run.
using System;
using SA.Android.GMS.Common;

namespace SA.Android.GMS.Auth
{
    public class AN_GoogleSignInAccount
    {
        internal string Id { get; }
        internal string DisplayName { get; }
        internal string PhotoUri { get; }

        internal AN_GoogleSignInAccount(string id, string displayName, string photoUri)
        {
            Id = id;
            DisplayName = displayName;
            PhotoUri = photoUri;
        }
    }

    public class AN_GoogleSignInOptions
    {
        public const int DEFAULT_GAMES_SIGN_IN = 1;

        /// <summary>
        /// The local account carries its id, name and picture whatever is asked for, so the requests change nothing.
        /// </summary>
        public class Builder
        {
            public Builder(int options)
            {
            }

            public void RequestId()
            {
            }

            public void RequestEmail()
            {
            }

            public void RequestProfile()
            {
            }

            public AN_GoogleSignInOptions Build()
            {
                return new AN_GoogleSignInOptions();
            }
        }
    }

    public class AN_GoogleSignInResult : AN_Result
    {
        internal AN_GoogleSignInResult(AN_GoogleSignInAccount account) : base(account != null)
        {
        }
    }

    public class AN_GoogleSignInClient
    {
        public void SignIn(Action<AN_GoogleSignInResult> callback)
        {
            AN_GoogleSignIn.lastSignedInAccount = new AN_GoogleSignInAccount("local-player", "Local Player", "local-player/icon");
            callback?.Invoke(new AN_GoogleSignInResult(AN_GoogleSignIn.lastSignedInAccount));
        }
    }

    public static class AN_GoogleSignIn
    {
        internal static AN_GoogleSignInAccount lastSignedInAccount;

        /// <summary>The signed-in account, or null before the first sign-in.</summary>
        public static AN_GoogleSignInAccount GetLastSignedInAccount()
        {
            return lastSignedInAccount;
        }

        public static AN_GoogleSignInClient GetClient(AN_GoogleSignInOptions options)
        {
            return new AN_GoogleSignInClient();
        }
    }
}
