// Stand-in for Unity's ILocalUser: the player on this device, who signs in with Authenticate.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        bool underage { get; }
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
    }
}
