// A plain stand-in for the Unity engine: its player loop, time, keyboard and console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's part: runs the active scene frame by frame in Unity's order.
    public static class Engine
    {
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double wakeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            List<MonoBehaviour> behaviours = SceneManager.Active<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            behaviours.ForEach(b => Send(b, "FixedUpdate"));
            foreach (Rigidbody body in SceneManager.Active<Rigidbody>())
                body.transform.position += body.velocity * deltaTime;
            behaviours.ForEach(b => Send(b, "Update"));
            foreach (var due in coroutines.Where(c => c.wakeAt <= Time.now).ToList())
            {
                coroutines.Remove(due);
                if (Runs(due.owner))
                    Resume(due.owner, due.routine);
            }
            behaviours.Where(b => b.GetComponent<Animator>() != null).ToList().ForEach(b => Send(b, "OnAnimatorMove"));
            Input.keysDown.Clear();
        }

        // Runs the routine to its next yield and waits for what it yields.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, Time.now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        static bool Runs(MonoBehaviour behaviour) => !behaviour.gone && behaviour.gameObject.activeSelf;

        static void Send(MonoBehaviour behaviour, string message)
        {
            if (Runs(behaviour))
                behaviour.Call(message);
        }
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode
    {
        R
    }

    // The keyboard is a device: the host sets the axes, and the keys pressed for the next frame.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
