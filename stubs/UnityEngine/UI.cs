// Stand-in for Unity's new UI (UnityEngine.UI, .Events, .EventSystems) and the namespaces the menu script names
// (.SocialPlatforms, .Advertisements). The host marks which pointers are over UI and clicks buttons.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> Listeners = new List<UnityAction>();
        public void AddListener(UnityAction Call) { Listeners.Add(Call); }
        public void RemoveAllListeners() { Listeners.Clear(); }
        public void Invoke() { foreach (var Call in Listeners.ToArray()) Call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public HashSet<int> PointersOverUI = new HashSet<int>();
        public bool IsPointerOverGameObject(int PointerId) { return PointersOverUI.Contains(PointerId); }
    }
}

namespace UnityEngine.Advertisements
{
    // Unity's ads namespace; the menus show ads through Heyzap, so nothing here is called.
    public static class Advertisement { }
}
