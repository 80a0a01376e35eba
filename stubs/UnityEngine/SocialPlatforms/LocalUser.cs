// Stand-in for Unity's SocialPlatforms.Impl.LocalUser: nobody signs in; Authenticate answers false.
using System;

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public string userName
        {
            get { return "Uninitialized"; }
        }

        public string id
        {
            get { return "0"; }
        }

        public bool authenticated
        {
            get { return false; }
        }

        public bool underage
        {
            get { return false; }
        }

        public IUserProfile[] friends
        {
            get { return new IUserProfile[0]; }
        }

        public void Authenticate(Action<bool> callback)
        {
            // Unity signs in through the active platform; here sign-in always fails.
            Debug.Log("Social: sign-in tried, refused (nobody signs in)");
            if (callback != null)
            {
                callback(false);
            }
        }
    }
}
