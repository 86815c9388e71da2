// A plain stand-in for the Unity engine, so that the scripts build and run outside it: the host sets Time, Input and listeners.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public enum SendMessageOptions
    {
        DontRequireReceiver
    }

    public class GameObject : Object
    {
        public int layer;
        public Transform transform;

        private List<Component> _components = new List<Component>();
        private bool _active = true;


        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf
        {
            get { return _active; }
        }

        /// <summary>
        /// Only sets this object's flag, unlike Unity, which also sends OnDisable or OnEnable and
        /// makes the children inactive in the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            _active = value;
        }

        /// <summary>
        /// Only creates and attaches the component. Unlike Unity, which calls Awake at once on an
        /// active object, nothing here runs until a message is sent.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in _components)
            {
                if (component is T found)
                {
                    return found;
                }
            }

            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // Calls the method of that name, public or not, on every component, with the value where it takes one
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (var component in _components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (method != null)
                {
                    method.Invoke(component, method.GetParameters().Length == 1 ? new[] { value } : null);
                }
            }
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;

        private Quaternion _localRotation = new Quaternion(0, 0, 0, 1);


        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? _localRotation : parent.rotation * _localRotation; }
            set { _localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Vector3 TransformVector(float x, float y, float z)
        {
            return TransformVector(new Vector3(x, y, z));
        }

        public Vector3 TransformVector(Vector3 vector)
        {
            return rotation * vector;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();


        public static int Range(int minInclusive, int maxExclusive)
        {
            return _random.Next(minInclusive, maxExclusive);
        }
    }

    // buttonsDown holds the buttons pressed in this frame
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> buttons = new HashSet<string>();
        public static HashSet<string> buttonsDown = new HashSet<string>();


        /// <summary>
        /// An axis that was never set gives 0, and values come back unsmoothed. Unity instead
        /// throws for an axis that is not set up, and smooths GetAxis.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static float GetAxisRaw(string axisName)
        {
            return GetAxis(axisName);
        }

        public static bool GetButton(string buttonName)
        {
            return buttons.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// Only stores persistent listeners, unlike Unity's UnityEvent, which can also invoke them.
    /// </summary>
    public class UnityEvent
    {
        private List<Object> _targets = new List<Object>();
        private List<string> _methodNames = new List<string>();


        public void AddPersistentListener(Object target, string methodName)
        {
            _targets.Add(target);
            _methodNames.Add(methodName);
        }

        public int GetPersistentEventCount()
        {
            return _targets.Count;
        }

        public Object GetPersistentTarget(int index)
        {
            return _targets[index];
        }

        public string GetPersistentMethodName(int index)
        {
            return _methodNames[index];
        }
    }
}
