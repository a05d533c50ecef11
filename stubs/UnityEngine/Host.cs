// Stand-in for Unity's player loop: the host (example, tests) builds a scene with Load and drives
// frames with Step or Run. Everything public here is host-only and not part of Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
    }

    public static class Host
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Component> toAwake = new List<Component>();
        private static readonly List<GameObject> toDestroy = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, float next, float rate)> invokes =
            new List<(MonoBehaviour, string, float, float)>();
        private static bool loading;

        internal static IEnumerable<GameObject> Objects => objects.Where(go => !go.destroyed);

        /// <summary>Builds a scene: Awake and OnEnable run once it is built, as after a scene file loads.</summary>
        public static void Load(Action build)
        {
            loading = true;
            build();
            loading = false;
            var pending = toAwake.ToList();
            toAwake.Clear();
            pending.ForEach(c => Call(c, "Awake"));
            pending.ForEach(c => Call(c, "OnEnable"));
        }

        /// <summary>Takes an object and its children out of the scene, to be used with Instantiate.</summary>
        public static T Prefab<T>(T prefab) where T : Object
        {
            var root = prefab as GameObject ?? ((Component) (object) prefab).gameObject;
            foreach (var t in root.transform.Descendants())
            {
                objects.Remove(t.gameObject);
                toAwake.RemoveAll(c => c.gameObject == t.gameObject);
            }
            return prefab;
        }

        /// <summary>Sets a serialized field, public or private, as a scene file would.</summary>
        public static void Set(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, Members | BindingFlags.DeclaredOnly);
                if (info == null)
                    continue;
                info.SetValue(target, value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>Destroys every object and starts the clock again.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(go => go.transform.parent == null).ToList())
                Object.Destroy(go);
            DestroyPending();
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            DOTween.tweens.Clear();
            Physics.ClearContacts();
            Time.time = 0;
        }

        public static void Run(float seconds)
        {
            for (var end = Time.time + seconds - Time.deltaTime / 2; Time.time < end;)
                Step();
        }

        /// <summary>One frame: Start, FixedUpdate, physics, Update, invokes, coroutines, tweens, destroys.</summary>
        public static void Step()
        {
            // Each frame here lasts exactly fixedDeltaTime, so one FixedUpdate and one physics
            // step run per frame; Unity runs as many fixed steps as the elapsed time needs, which
            // can be zero or several.
            Time.time += Time.deltaTime;
            foreach (var behaviour in Live().OfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Each("FixedUpdate");
            Physics.Simulate(Time.fixedDeltaTime);
            Each("Update");
            for (var i = 0; i < invokes.Count; i++)
            {
                var (owner, method, next, rate) = invokes[i];
                if (owner.gameObject.destroyed || Time.time < next)
                    continue;
                invokes[i] = (owner, method, next + rate, rate);
                Call(owner, method);
            }
            foreach (var coroutine in coroutines.ToList())
                Advance(coroutine);
            DOTween.Update(Time.deltaTime);
            DestroyPending();
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Awake(Component component)
        {
            if (loading)
            {
                toAwake.Add(component);
                return;
            }
            Call(component, "Awake");
            Call(component, "OnEnable");
        }

        internal static void InitSerializedArrays(object target)
        {
            foreach (var field in target.GetType().GetFields(Members))
                if (field.FieldType.IsArray && field.GetValue(target) == null &&
                    (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    field.SetValue(target, Array.CreateInstance(field.FieldType.GetElementType(), 0));
        }

        internal static void Destroy(Object obj)
        {
            // Assets such as textures keep no scene state here, so there is nothing to destroy.
            if (obj is not GameObject && obj is not Component)
                return;
            var go = obj as GameObject ?? ((Component) obj).gameObject;
            if (!toDestroy.Contains(go))
                toDestroy.Add(go);
        }

        private static void DestroyPending()
        {
            foreach (var go in toDestroy.ToList().SelectMany(go => go.transform.Descendants()).Select(t => t.gameObject))
            {
                if (go.destroyed)
                    continue;
                // Only OnDisable runs on a destroyed object's components; Unity also calls
                // OnDestroy, which this stub never calls.
                go.components.ForEach(c => Call(c, "OnDisable"));
                go.destroyed = true;
                objects.Remove(go);
            }
            toDestroy.ForEach(go => go.transform.SetParent(null));
            toDestroy.Clear();
        }

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component) (object) original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = Clone(source.transform, parent, map);
            foreach (var component in map.Values.OfType<Component>().ToList())
                foreach (var field in component.GetType().GetFields(Members))
                    if (field.GetValue(component) is object value && map.TryGetValue(value, out var mapped))
                        field.SetValue(component, mapped);
            foreach (var component in map.Values.OfType<Component>().Where(c => c is not Transform))
                Awake(component);
            return (T) (original is GameObject ? copy.gameObject : map[original]);
        }

        private static Transform Clone(Transform source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.gameObject.name + (map.Count == 0 ? "(Clone)" : ""),
                source is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            {
                tag = source.gameObject.tag, layer = source.gameObject.layer
            };
            map[source.gameObject] = go;
            foreach (var component in source.gameObject.components)
            {
                Component copy = component is Transform ? go.transform : (Component) component.MemberwiseCopy();
                if (component is Transform transform)
                    go.transform.CopyFrom(transform);
                else
                {
                    copy.gameObject = go;
                    go.components.Add(copy);
                    if (copy is MonoBehaviour behaviour)
                        behaviour.started = false;
                }
                map[component] = copy;
            }
            go.transform.SetParent(parent, false);
            foreach (Transform child in source)
                Clone(child, go.transform, map);
            return go.transform;
        }

        internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            var received = false;
            foreach (var component in targets.SelectMany(go => go.components).ToList())
                received |= Call(component, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {method} has no receiver!");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add((owner, method, Time.time + time, rate));

        /// <summary>Runs a coroutine to its next yield; a finished web request or null waits a frame.</summary>
        private static void Advance(Coroutine coroutine)
        {
            while (coroutine.stack.Count > 0 && !coroutine.owner.gameObject.destroyed)
            {
                var top = coroutine.stack.Peek();
                if (!top.MoveNext())
                {
                    coroutine.stack.Pop();
                    continue;
                }
                // A yielded value that is not an IEnumerator, such as a Coroutine, resumes the
                // routine on the next frame; Unity instead waits for a yielded Coroutine to
                // finish.
                if (top.Current is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                    continue;
                }
                return;
            }
            coroutines.Remove(coroutine);
        }

        private static IEnumerable<Component> Live() =>
            objects.Where(go => !go.destroyed).SelectMany(go => go.components).ToList();

        private static void Each(string method)
        {
            foreach (var component in Live())
                if (!component.gameObject.destroyed)
                    Call(component, method);
        }

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a method by name, private ones too; a receiver with no parameter ignores the value.</summary>
        private static bool Call(Component component, string name, object value = null)
        {
            var type = component.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, Members | BindingFlags.DeclaredOnly);
                methods[(type, name)] = method;
            }
            if (method == null)
                return false;
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // An exception from a called method reaches the host and ends the frame; Unity
                // logs such an exception and goes on with the remaining calls.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }
}
