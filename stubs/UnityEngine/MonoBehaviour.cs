// Stand-in for the Unity engine: MonoBehaviour with Invoke and coroutines by name, and the
// attributes that src/ carries.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;
        internal readonly List<Invocation> invokes = new List<Invocation>();
        internal readonly List<Routine> routines = new List<Routine>();

        internal class Invocation
        {
            public string method;
            public double due;
            public float repeat;
        }

        internal class Routine
        {
            public string method;
            public IEnumerator body;
            public double due;
            public int frame;
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new Invocation { method = methodName, due = Engine.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { method = methodName, due = Engine.time + time, repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }

        /// <summary>
        /// Unity's StartCoroutine returns a Coroutine handle, but this stub returns nothing, so a
        /// routine can only be stopped by its method name.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            Routine r = new Routine { method = methodName, body = (IEnumerator)Engine.Call(this, methodName) };
            routines.Add(r);
            Engine.Resume(this, r);
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.method == methodName);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
