// Stand-in for the Unity engine's player loop: the host runs the frames, the engine sends the messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> s_invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object target, float time)> s_destroys = new List<(Object, float)>();
        internal static bool s_inFrame;
        private static bool s_building;
        private static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();

        // One frame of the given length.
        public static void Step(float seconds)
        {
            s_inFrame = true;
            Time.deltaTime = seconds * Time.timeScale;
            Time.s_time += Time.deltaTime;
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b._started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in fresh)
                {
                    behaviour._started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                // Only whether the object is active is checked here, for Start as well as Update;
                // Unity also skips these messages for a disabled component.
                if (behaviour._started && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            var invokes = s_invokes.FindAll(i => i.time <= Time.s_time);
            s_invokes.RemoveAll(i => i.time <= Time.s_time);
            foreach (var invoke in invokes)
            {
                if (invoke.target)
                {
                    Send(invoke.target, invoke.method);
                }
            }
            // Trigger messages come after Update and Invoke here; in Unity they come from the
            // physics step, which runs before Update.
            Triggers();
            var destroys = s_destroys.FindAll(d => d.time <= Time.s_time);
            s_destroys.RemoveAll(d => d.time <= Time.s_time);
            foreach (var destroy in destroys)
            {
                DestroyNow(destroy.target);
            }
            Input.Clear();
            s_inFrame = false;
            if (SceneManager.s_sceneToLoad != null)
            {
                LoadScene(SceneManager.s_sceneToLoad);
            }
        }

        internal static void LoadScene(string name)
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                DestroyNow(go);
            }
            s_invokes.Clear();
            s_destroys.Clear();
            s_contacts.Clear();
            SceneManager.s_sceneToLoad = null;
            SceneManager.s_activeScene.name = name;
            // Awake waits until the whole scene is built, so the fields that it sets are in place.
            s_building = true;
            SceneManager.s_builders[name]();
            s_building = false;
            foreach (GameObject go in s_objects.ToArray())
            {
                Awaken(go);
            }
        }

        // Awake for the components of an active object and its active children that have not had it.
        internal static void Awaken(GameObject go)
        {
            if (s_building || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go._components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour._awoken)
                {
                    behaviour._awoken = true;
                    Send(behaviour, "Awake");
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        // Calls the named method, public or private, in the class or a base class, with or without the argument.
        internal static void Send(Component target, string message, object argument = null)
        {
            var key = (target.GetType(), message);
            if (!s_messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = key.Item1; method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                s_messages[key] = method;
            }
            if (method != null)
            {
                object[] arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
                // An exception thrown by game code escapes to the host and ends the run, whereas
                // Unity logs such an exception and goes on with the frame.
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return s_objects.Where(go => go.activeInHierarchy).SelectMany(go => go._components.OfType<MonoBehaviour>()).ToList();
        }

        private static void SendToObject(GameObject go, string message, Collider other)
        {
            foreach (MonoBehaviour behaviour in go._components.OfType<MonoBehaviour>().ToArray())
            {
                Send(behaviour, message, other);
            }
        }

        // Pairs where one side has a Rigidbody and either collider is a trigger.
        private static void Triggers()
        {
            List<Collider> colliders = s_objects.Where(go => go.activeInHierarchy).SelectMany(go => go._components.OfType<Collider>()).ToList();
            var contacts = new HashSet<(Collider, Collider)>();
            foreach (Collider body in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
            {
                foreach (Collider other in colliders)
                {
                    if (other.gameObject != body.gameObject && (body.isTrigger || other.isTrigger) && Collider.Overlap(body, other))
                    {
                        contacts.Add((body, other));
                        if (!s_contacts.Contains((body, other)))
                        {
                            SendToObject(body.gameObject, "OnTriggerEnter", other);
                            SendToObject(other.gameObject, "OnTriggerEnter", body);
                        }
                    }
                }
            }
            foreach ((Collider body, Collider other) in s_contacts)
            {
                if (!contacts.Contains((body, other)) && body && other)
                {
                    SendToObject(body.gameObject, "OnTriggerExit", other);
                    SendToObject(other.gameObject, "OnTriggerExit", body);
                }
            }
            s_contacts = contacts;
        }

        private static void DestroyNow(Object target)
        {
            if (target is GameObject go && !go._destroyed)
            {
                foreach (Transform child in go.transform._children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in go._components)
                {
                    component._destroyed = true;
                }
                go.transform._destroyed = true;
                s_objects.Remove(go);
            }
            target._destroyed = true;
        }
    }
}
