// Stand-in for the Unity engine (its 4.x API), not the engine itself: objects, game objects and
// components, kept as plain state so that the scripts' own logic runs in a console process.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// False for null and for what was destroyed, a component with its GameObject too.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed && !(obj is Component && ((Component)obj).gameObject.destroyed);
        }

        /// <summary>
        /// Copies the GameObject (or the component's GameObject) with its children and components,
        /// fields copied as they are, and places the copy at the root of the scene.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unity points fields that refer to objects inside the original at their copies and
            // calls the clones' Awake at once; here the fields keep the original's references and
            // no Awake is called.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(null, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copies[original];
        }

        /// <summary>
        /// Takes effect at once, while Unity delays destruction to the end of the current frame; no
        /// OnDestroy is called here, and a destroyed component's OnDisable is skipped, unlike
        /// Unity, which calls both.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.SetActive(false);
                gameObject.transform.parent = null;
                foreach (Transform child in gameObject.transform.AllBelow())
                {
                    child.gameObject.destroyed = true;
                    PlayerLoop.objects.Remove(child.gameObject);
                }
            }
            else if (obj is Component)
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            obj.destroyed = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject gameObject in PlayerLoop.objects)
            {
                if (!gameObject.activeInHierarchy)
                    continue;
                foreach (Component component in gameObject.components)
                {
                    if (type.IsInstanceOfType(component))
                        return component;
                }
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        private GameObject()
        {
            PlayerLoop.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        internal bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        /// <summary>
        /// Deactivating stops the coroutines and calls OnDisable of every behaviour below that was
        /// enabled; activating lets the next frame call their Awake and OnEnable.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
                return;
            foreach (Transform below in transform.AllBelow())
            {
                foreach (Behaviour behaviour in below.gameObject.components.OfType<Behaviour>().ToArray())
                {
                    if (behaviour is MonoBehaviour)
                        ((MonoBehaviour)behaviour).StopAllCoroutines();
                    if (behaviour.isEnabled)
                    {
                        behaviour.isEnabled = false;
                        behaviour.Call("OnDisable");
                    }
                }
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return transform.AllBelow().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// No Awake or OnEnable is called here, while Unity calls both for a new script on an
        /// active object before AddComponent returns.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any tag string is accepted here; Unity throws for a tag that is not defined in the
            // project.
            return PlayerLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// Calls the named method, private ones too, on each script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                if (PlayerLoop.Find(script.GetType(), methodName) != null)
                {
                    script.Call(methodName, value == null ? new object[0] : new[] { value });
                    received = true;
                }
            }
            if (!received)
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject();
            copy.name = name;
            copy.tag = tag;
            copy.active = active;
            copies[this] = copy;
            foreach (Component component in components)
            {
                Component componentCopy = component.CopyTo(copy);
                copy.components.Add(componentCopy);
                copies[component] = componentCopy;
            }
            copy.transform.parentTransform = parent;
            if (parent != null)
                parent.children.Add(copy.transform);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Copy(copy.transform, copies);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awake;
        internal bool started;
        internal bool isEnabled;

        internal bool isActiveAndEnabled
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }

        internal override Component CopyTo(GameObject owner)
        {
            Behaviour copy = (Behaviour)base.CopyTo(owner);
            copy.awake = copy.started = copy.isEnabled = false;
            return copy;
        }

        /// <summary>
        /// Calls a message method such as Start or Update when this type has it; returns its result.
        /// </summary>
        internal object Call(string methodName, params object[] args)
        {
            System.Reflection.MethodInfo method = PlayerLoop.Find(GetType(), methodName);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
