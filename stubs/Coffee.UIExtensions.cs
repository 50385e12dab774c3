// Stand-in for the UI effects package: each effect prints a line when it is set to play.
using UnityEngine;

namespace Coffee.UIExtensions
{
    public class UIEffect : Behaviour
    {
        public bool play
        {
            get;
            set
            {
                field = value;
                Debug.Log(name + " " + GetType().Name + " plays");
            }
        }
    }

    public class UIDissolve : UIEffect
    {
    }

    public class UIShiny : UIEffect
    {
    }
}
