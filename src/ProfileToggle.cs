/// <summary>
/// Shared switch for the resource profile: DebugConsole's "Profile" toggle sets it, DebugProfile
/// reads it to refresh and draw its tabs.
/// </summary>
public class ProfileToggle : Singleton<ProfileToggle>
{
    public bool Toggle = false;
}
