// A plain stand-in for the Unity engine's own part, not Unity itself: scenes built by the table that
// the program gives, Awake, Start, Update, coroutines and a fixed time step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 1f / 32;
        /// <summary>By build index: each builds what its scene holds.</summary>
        private static Action[] scenes;
        internal static int pendingScene = -1;

        /// <summary>Starts the game afresh: no objects, time 0, scene 0.</summary>
        public static void Boot(Action[] sceneTable)
        {
            scenes = sceneTable;
            GameObject.all.Clear();
            Time.time = 0;
            pendingScene = -1;
            Load(0);
        }

        /// <summary>Every object goes but those kept by DontDestroyOnLoad; each component of the new
        /// scene gets Awake before any gets Start.</summary>
        private static void Load(int index)
        {
            GameObject.all.RemoveAll(g => !g.transform.root.gameObject.keep);
            int first = GameObject.all.Count;
            scenes[index]();
            foreach (GameObject g in GameObject.all.Skip(first).ToList())
            {
                g.components.ForEach(c => Call(c, "Awake"));
            }
        }

        /// <summary>One frame: Start where it has not run, then the input (a click) where the UI would
        /// take it, Update, coroutines, and last a scene load.</summary>
        public static void Frame(Action input = null)
        {
            Time.time += step;
            List<MonoBehaviour> behaviours = GameObject.all.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            input?.Invoke();
            foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                Call(b, "Update");
            }
            foreach (MonoBehaviour b in behaviours)
            {
                foreach (IEnumerator routine in b.coroutines.ToList().Where(r => !r.MoveNext()))
                {
                    b.coroutines.Remove(routine);
                }
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds; Time.time < end;)
            {
                Frame();
            }
        }

        internal static MethodInfo Method(object target, string name, object value)
        {
            return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (value == null ? 0 : 1)
                    && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
        }

        internal static object Call(object target, string name, object value = null)
        {
            return Method(target, name, value)?.Invoke(target, value == null ? null : new[] { value });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}
