// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): a plain replacement, written from the scripts' calls, that lets them run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Copy(original);
        }

        // Takes effect at the end of the frame, as in the engine.
        public static void Destroy(Object obj)
        {
            // Only GameObjects are destroyed; a component passed here is ignored, whereas Unity
            // removes that component.
            if (obj is GameObject gameObject)
            {
                Engine.doomed.Add(gameObject);
            }
        }
    }

    public enum PrimitiveType
    {
        Cube
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool destroyed;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        // host
        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(new Transform());
            Engine.objects.Add(this);
        }

        // host
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // host
        public Component AddComponent(Type componentType)
        {
            Component component = Add((Component)Activator.CreateInstance(componentType));
            Engine.Wake(component);
            return component;
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            // As the engine's serializer does, public List and array fields start empty, never null.
            foreach (var field in component.GetType().GetFields())
            {
                Type type = field.FieldType;
                if (field.GetValue(component) == null && (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    field.SetValue(component, type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type));
                }
            }
            return component;
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches; Unity also accepts a path such as Parent/Child.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject primitive = new GameObject(type.ToString());
            // Only a MeshRenderer is added, while Unity also gives a primitive a mesh filter and a
            // collider.
            primitive.AddComponent<MeshRenderer>();
            return primitive;
        }

        // host: how the engine delivers collisions, triggers and clicks to the object's scripts.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                // An object with no matching method gets nothing and no error, whereas Unity's
                // SendMessage logs an error by default when no receiver is found.
                Engine.Call(script, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine, null);
        }

        public void StartCoroutine(string methodName, object value)
        {
            Engine.Run(this, Engine.Call(this, methodName, value) as IEnumerator, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.Stop(this, methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
