// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, ScriptableObject,
// Transform, RectTransform) and its attributes; the lifecycle itself runs in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, whose ToString adds the type in brackets ("Pod (UnityEngine.GameObject)"),
        /// this gives the bare name, or the type name when the name is null.
        /// </summary>
        public override string ToString() => name ?? GetType().Name;

        internal Object MemberwiseCopy() => (Object) MemberwiseClone();

        public static void Destroy(Object obj) => Host.Destroy(obj);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Instantiate(original, parent);

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Only components of the game objects Host keeps are searched, so a GameObject or
        /// ScriptableObject type finds nothing here, while Unity's FindObjectsOfType also returns
        /// those.
        /// </summary>
        public static T[] FindObjectsOfType<T>() =>
            Host.Objects.SelectMany(go => go.components).OfType<T>().ToArray();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            Host.Register(this);
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public Transform transform => (Transform) components[0];
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

        public Component AddComponent(Type type) => Attach((Component) Activator.CreateInstance(type));

        private Component Attach(Component component)
        {
            component.gameObject = this;
            Host.InitSerializedArrays(component);
            components.Add(component);
            Host.Awake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Matches the exact name only; Unity's Find also takes a slash-separated path and skips
        /// inactive objects.
        /// </summary>
        public static GameObject Find(string name) => Host.Objects.FirstOrDefault(go => go.name == name);

        public void SendMessage(string methodName, object value = null,
            SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            Host.Send(new[] { this }, methodName, value, options);

        public void BroadcastMessage(string methodName, object parameter = null,
            SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            Host.Send(transform.Descendants().Select(t => t.gameObject), methodName, parameter, options);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public new string name => gameObject.name;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        public void SendMessage(string methodName, SendMessageOptions options) =>
            gameObject.SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options) =>
            gameObject.SendMessage(methodName, value, options);

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) =>
            gameObject.BroadcastMessage(methodName, parameter, options);
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.InvokeRepeating(this, methodName, time, repeatRate);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T { name = typeof(T).Name };
            Host.InitSerializedArrays(instance);
            return instance;
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }

        /// <summary>
        /// World position and rotation leave out scale, which this Transform lacks, unlike Unity,
        /// where a parent's scale also moves its children.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Transform root => parent == null ? this : parent.root;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var (worldPosition, worldRotation) = (position, rotation);
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
                (position, rotation) = (worldPosition, worldRotation);
        }

        internal virtual void CopyFrom(Transform source) =>
            (localPosition, localRotation) = (source.localPosition, source.localRotation);

        public Transform GetChild(int index) => children[index];

        public int GetSiblingIndex() => parent == null
            ? Host.Objects.Where(go => go.transform.parent == null).ToList().IndexOf(gameObject)
            : parent.children.IndexOf(this);

        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

        public Vector3 TransformPoint(Vector3 point) => position + rotation * point;

        // Enumerates a copy, so destroying children while enumerating is safe.
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal IEnumerable<Transform> Descendants() =>
            new[] { this }.Concat(children.ToList().SelectMany(child => child.Descendants()));
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
        internal override void CopyFrom(Transform source)
        {
            base.CopyFrom(source);
            (sizeDelta, anchoredPosition) = (((RectTransform) source).sizeDelta, ((RectTransform) source).anchoredPosition);
        }

        /// <summary>
        /// The rect is always centred on the origin, as with Unity's default pivot of 0.5; Unity
        /// also derives it from the pivot and anchors.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            (this.x, this.y, this.width, this.height) = (x, y, width, height);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        /// <summary>
        /// The header text is dropped in this stub; Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
