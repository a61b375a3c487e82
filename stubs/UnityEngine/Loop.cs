// Stand-in for the Unity engine (UnityEngine): the player loop, the clock and coroutines. Loop is
// the host's side: it steps frames of 0.02 s as Unity would and clears the scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Loop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        /// <summary>One frame: Start for the new behaviours, Update for all, then the coroutines that are due.</summary>
        public static void Step()
        {
            frame++;
            Time.time = frame * Time.deltaTime;
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Runs(b)))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Runs(b)))
                behaviour.Send("Update");
            foreach (Routine routine in routines.ToArray())
                if (frame > routine.frame && Time.time >= routine.time - 0.0001f)
                    routine.Resume();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < System.Math.Round(seconds / Time.deltaTime); i++)
                Step();
        }

        public static void Clear()
        {
            foreach (GameObject gameObject in objects)
                foreach (Component component in gameObject.components)
                    component.destroyed = true;
            objects.Clear();
            routines.Clear();
            frame = 0;
            Time.time = 0;
        }

        static bool Runs(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        /// <summary>A coroutine: it runs to its next yield and waits there, and it ends with its behaviour.</summary>
        internal class Routine
        {
            readonly MonoBehaviour owner;
            readonly IEnumerator body;
            internal int frame;
            internal float time;

            internal Routine(MonoBehaviour owner, IEnumerator body)
            {
                this.owner = owner;
                this.body = body;
            }

            internal void Resume()
            {
                routines.Remove(this);
                if (owner.destroyed || !body.MoveNext())
                    return;
                frame = Loop.frame;
                time = Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0);
                routines.Add(this);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }
}
