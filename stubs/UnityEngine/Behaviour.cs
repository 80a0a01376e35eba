// Stand-in for Unity's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue != value)
                {
                    enabledValue = value;
                    if (this is MonoBehaviour mb && gameObject != null)
                    {
                        Player.Refresh(mb);
                    }
                }
            }
        }
    }
}
