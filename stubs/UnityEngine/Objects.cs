// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): the object tree, components, the life cycle by reflection, coroutines and
// SendMessage. The host (example, tests) drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string OwnName;
        public virtual string name { get { return OwnName; } set { OwnName = value; } }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        public static List<GameObject> All = new List<GameObject>();
        internal List<Component> Components = new List<Component>();
        public Transform transform;
        public int layer;
        public string tag = "Untagged";
        public bool activeSelf = true;

        public GameObject(string Name = "New Game Object")
        {
            name = Name;
            transform = new Transform();
            transform.gameObject = this;
            Components.Add(transform);
            All.Add(this);
        }

        public bool active { get { return activeSelf; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool Value) { activeSelf = Value; }

        public Component GetComponent(Type T) { return Components.FirstOrDefault(c => T.IsInstanceOfType(c)); }
        public Component GetComponent(string TypeName) { return Components.FirstOrDefault(c => c.GetType().Name == TypeName); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component[] GetComponentsInChildren(Type T, bool IncludeInactive)
        {
            var Found = new List<Component>();
            if (IncludeInactive || activeInHierarchy) Found.AddRange(Components.Where(c => T.IsInstanceOfType(c)));
            foreach (Transform Child in transform) Found.AddRange(Child.gameObject.GetComponentsInChildren(T, IncludeInactive));
            return Found.ToArray();
        }

        public Component AddComponent(Type T)
        {
            if (T.IsAbstract) { Debug.LogError("Can't add component '" + T.Name + "' to " + name + " because it is abstract"); return null; }
            var Added = (Component)Activator.CreateInstance(T);
            Added.gameObject = this;
            if (Added is Transform NewTransform)
            {
                // A RectTransform takes the place of the plain Transform, as in Unity.
                var Old = transform;
                NewTransform.Take(Old);
                Components[Components.IndexOf(Old)] = NewTransform;
                transform = NewTransform;
                return NewTransform;
            }
            Components.Add(Added);
            if (Added is MonoBehaviour Script)
            {
                Engine.Behaviours.Add(Script);
                Engine.Call(Script, "Awake");
            }
            return Added;
        }

        public void SendMessage(string Method, object Value = null, SendMessageOptions Options = SendMessageOptions.RequireReceiver)
        {
            var Found = false;
            Engine.Report("Message " + Method + (Value == null ? string.Empty : "(" + Value + ")"));
            foreach (var Script in Components.OfType<MonoBehaviour>().ToList())
                Found |= Engine.Send(Script, Method, Value);
            if (!Found && Options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + Method + " has no receiver!");
            else if (!Found)
                Engine.Report("Message " + Method + " has no receiver");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Component GetComponent(Type T) { return gameObject.GetComponent(T); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public void SendMessage(string Method) { gameObject.SendMessage(Method); }
        public void SendMessage(string Method, object Value) { gameObject.SendMessage(Method, Value); }
        public void SendMessage(string Method, SendMessageOptions Options) { gameObject.SendMessage(Method, null, Options); }
        public void SendMessage(string Method, object Value, SendMessageOptions Options) { gameObject.SendMessage(Method, Value, Options); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform Parent;
        internal List<Transform> Children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        internal void Take(Transform Old)
        {
            localPosition = Old.localPosition; localScale = Old.localScale; localRotation = Old.localRotation;
            Parent = Old.Parent;
            if (Parent != null) Parent.Children[Parent.Children.IndexOf(Old)] = this;
            Children = Old.Children;
            foreach (var Child in Children) Child.Parent = this;
        }

        public Transform parent { get { return Parent; } set { SetParent(value); } }
        public int childCount { get { return Children.Count; } }
        public IEnumerator GetEnumerator() { return Children.ToList().GetEnumerator(); }

        public void SetParent(Transform NewParent)
        {
            if (Parent != null) Parent.Children.Remove(this);
            Parent = NewParent;
            if (Parent != null) Parent.Children.Add(this);
        }

        public void SetSiblingIndex(int Index)
        {
            Parent.Children.Remove(this);
            Parent.Children.Insert(Math.Min(Index, Parent.Children.Count), this);
        }

        public Transform Find(string Path)
        {
            var Found = this;
            foreach (var Part in Path.Split('/'))
            {
                Found = Found.Children.FirstOrDefault(c => c.name == Part);
                if (Found == null) return null;
            }
            return Found;
        }

        public Vector3 lossyScale { get { return Parent == null ? localScale : Vector3.Scale(Parent.lossyScale, localScale); } }
        public Quaternion rotation
        {
            get { return Parent == null ? localRotation : Parent.rotation * localRotation; }
            set { localRotation = Parent == null ? value : Quaternion.Inverse(Parent.rotation) * value; }
        }
        public Vector3 position
        {
            get { return Parent == null ? localPosition : Parent.position + Parent.rotation * Vector3.Scale(Parent.lossyScale, localPosition); }
            set
            {
                if (Parent == null) { localPosition = value; return; }
                var Local = Quaternion.Inverse(Parent.rotation) * (value - Parent.position);
                var Scale = Parent.lossyScale;
                localPosition = new Vector3(Scale.x == 0 ? 0 : Local.x / Scale.x, Scale.y == 0 ? 0 : Local.y / Scale.y, Scale.z == 0 ? 0 : Local.z / Scale.z);
            }
        }
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
        public void Translate(Vector3 By) { position = position + rotation * By; }
        public void Translate(float X, float Y, float Z) { Translate(new Vector3(X, Y, Z)); }
        public void LookAt(Vector3 Target, Vector3 Up) { rotation = Quaternion.LookRotation(Target - position, Up); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator Routine;
        internal MonoBehaviour Owner;
        internal string Name;
        internal bool Done;
        internal int StartFrame;
        internal object Waiting;
        internal float ResumeTime;

        internal void Step()
        {
            Waiting = null;
            try
            {
                Done = !Routine.MoveNext();
            }
            catch (Exception E)
            {
                Done = true;
                Debug.LogError(E.ToString());
            }
            if (Done) return;
            Waiting = Routine.Current;
            if (Waiting is WaitForSeconds Wait) ResumeTime = Time.time + Wait.Seconds;
        }

        internal bool Ready
        {
            get
            {
                if (Waiting is WaitForSeconds) return Time.time >= ResumeTime;
                if (Waiting is WWW Request) return Request.isDone;
                if (Waiting is Coroutine Other) return Other.Done;
                return true;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator Routine) { return Engine.Begin(this, Routine, null); }
        public Coroutine StartCoroutine_Auto(IEnumerator Routine) { return StartCoroutine(Routine); }
        public Coroutine StartCoroutine(string Method) { return StartCoroutine(Method, null); }

        public Coroutine StartCoroutine(string Method, object Value)
        {
            var Found = Engine.Find(GetType(), Method, Value);
            if (Found == null) { Debug.LogError("Coroutine '" + Method + "' couldn't be started!"); return null; }
            var Routine = (IEnumerator)Found.Invoke(this, Found.GetParameters().Length == 0 ? null : new[] { Value });
            return Engine.Begin(this, Routine, Method);
        }

        public void StopCoroutine(string Method)
        {
            foreach (var Running in Engine.Coroutines)
                if (Running.Owner == this && Running.Name == Method) Running.Done = true;
        }
    }

    // The host's side of the engine: the frame loop, pausing, and what the stand-ins report.
    public static class Engine
    {
        public static List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> Coroutines = new List<Coroutine>();
        public static List<string> Reports = new List<string>();
        public static bool Running = true;
        public static int FrameCount;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Report(string Text)
        {
            Reports.Add(Text);
            Console.WriteLine(Text);
        }

        // Starts a new scene: no objects, scripts, coroutines, input or reports, time at zero.
        public static void Reset()
        {
            GameObject.All.Clear(); Behaviours.Clear(); Coroutines.Clear(); Reports.Clear();
            Running = true; FrameCount = 0; Time.time = 0; Time.deltaTime = 0;
            Input.Reset();
        }

        internal static MethodInfo Find(Type T, string Method, object Value)
        {
            MethodInfo Best = null;
            for (; T != null && Best == null; T = T.BaseType)
                foreach (var M in T.GetMethods(Members | BindingFlags.DeclaredOnly).Where(m => m.Name == Method))
                {
                    var Params = M.GetParameters();
                    if (Params.Length == 1 && (Value == null ? !Params[0].ParameterType.IsValueType : Params[0].ParameterType.IsInstanceOfType(Value)))
                        return M;
                    if (Params.Length == 0) Best = M;
                }
            return Best;
        }

        internal static object Call(MonoBehaviour Script, string Method, params object[] Args)
        {
            var Found = Find(Script.GetType(), Method, Args.Length > 0 ? Args[0] : null);
            if (Found == null) return null;
            try
            {
                var Result = Found.Invoke(Script, Found.GetParameters().Length == 0 ? null : Args);
                if (Result is IEnumerator Routine) Begin(Script, Routine, Method);
                return Result;
            }
            catch (TargetInvocationException E)
            {
                Debug.LogError(E.InnerException.ToString());
                return null;
            }
        }

        internal static bool Send(MonoBehaviour Script, string Method, object Value)
        {
            if (Find(Script.GetType(), Method, Value) == null) return false;
            Call(Script, Method, Value);
            return true;
        }

        internal static Coroutine Begin(MonoBehaviour Owner, IEnumerator Routine, string Name)
        {
            var Started = new Coroutine { Routine = Routine, Owner = Owner, Name = Name, StartFrame = FrameCount };
            Coroutines.Add(Started);
            Started.Step();
            return Started;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return Behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        // One frame as Unity runs it: Start once, Update, the coroutines that may go on, LateUpdate.
        public static void Frame(float DeltaTime)
        {
            FrameCount++;
            Time.deltaTime = DeltaTime;
            Time.time += DeltaTime;
            foreach (var Script in Live().Where(b => !b.Started))
            {
                Script.Started = true;
                Call(Script, "Start");
            }
            foreach (var Script in Live()) Call(Script, "Update");
            foreach (var Running in Coroutines.ToList())
                if (!Running.Done && Running.StartFrame < FrameCount && Running.Ready) Running.Step();
            Coroutines.RemoveAll(c => c.Done);
            foreach (var Script in Live()) Call(Script, "LateUpdate");
            Input.EndFrame();
        }

        public static void Pause(bool Paused)
        {
            foreach (var Script in Live()) Call(Script, "OnApplicationPause", Paused);
        }
    }
}
