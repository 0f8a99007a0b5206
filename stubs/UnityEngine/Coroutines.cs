// Stand-in for Unity's coroutine types: YieldInstruction, WaitForSeconds (scaled time),
// WaitForEndOfFrame, Coroutine and AsyncOperation (a scene load).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        // Nested IEnumerators run inside it.
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        // What it waits for: 0 a frame, 1 scaled time, 2 end of frame, 3 a coroutine, 4 an async operation.
        internal int kind;
        internal int frame; // resume at this frame or later
        internal double until;
        internal Coroutine waitCo;
        internal AsyncOperation waitOp;
        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal int startFrame;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; }

        internal AsyncOperation() { allowSceneActivation = true; }
    }
}
