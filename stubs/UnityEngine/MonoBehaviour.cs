// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts. The engine sends its
// messages (Awake, OnEnable, Start, Update, ...) by name and runs its coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, enabledCalled;
        [NonSerialized] internal int coCount; // coroutines running
        [NonSerialized] internal Messages msgs;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            return Engine.StartCoroutine(this, routine);
        }
    }
}
