// Stand-in for the Unity player's frame loop, not a Unity API: what the engine does for one behaviour in
// each frame. The example host and the tests step the game through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time moves on by this many milliseconds a frame.</summary>
        public const int step = 20;

        /// <summary>Game time in milliseconds.</summary>
        public static long now;

        /// <summary>What the last OnGUI pass drew, in order.</summary>
        public static readonly List<Drawn> drawn = new List<Drawn>();

        internal static long Milliseconds(float seconds) => (long)Math.Round(seconds * 1000);

        /// <summary>
        /// One frame with this input (null: none): Start before the first Update, Update, the invokes and
        /// coroutines that are due, then one OnGUI pass.
        /// </summary>
        public static void Frame(MonoBehaviour behaviour, Event input = null)
        {
            now += step;
            Event.current = input ?? new Event();
            if (!behaviour.started)
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Send(behaviour, "Update");
            foreach (var invoke in behaviour.invokes.Where(i => i.due <= now).ToList())
            {
                var index = behaviour.invokes.IndexOf(invoke);
                if (index < 0)
                    continue;
                behaviour.invokes[index] = (invoke.method, invoke.due + invoke.rate, invoke.rate);
                Send(behaviour, invoke.method);
            }
            foreach (var routine in behaviour.routines.Where(r => r.due <= now).ToList())
            {
                behaviour.routines.Remove(routine);
                behaviour.Resume(routine.routine);
            }
            drawn.Clear();
            Send(behaviour, "OnGUI");
            Event.current = new Event();
        }

        /// <summary>Frames without input for this many seconds of game time.</summary>
        public static void Wait(MonoBehaviour behaviour, float seconds)
        {
            for (var end = now + Milliseconds(seconds); now < end && !Application.quitRequested;)
                Frame(behaviour);
        }

        /// <summary>Calls the behaviour's method of that name, as the engine calls its messages.</summary>
        public static void Send(MonoBehaviour behaviour, string method, params object[] args)
        {
            try
            {
                behaviour.GetType().GetMethod(method)?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException);
            }
        }
    }
}
