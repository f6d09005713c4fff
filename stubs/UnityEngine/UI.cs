// Stand-in for Unity's UI: Text, Image, Selectable, Button, Toggle, Scrollbar and ScrollRect,
// the event-system interfaces and UnityEvent. Nothing is drawn: the components keep their values,
// and a click reaches the calls a scene wired to a Button and the IPointerClickHandler components.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>A call stored in the scene: a method of a target that takes no argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> mCalls = new List<PersistentCall>();

        /// <summary>What the inspector does when a scene wires a button: the call is cloned with the object.</summary>
        public void AddPersistentListener(Object target, string method)
        {
            mCalls.Add(new PersistentCall { target = target, method = method });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in mCalls.ToArray())
            {
                if (call.target) call.target.GetType().GetMethod(call.method, Type.EmptyTypes).Invoke(call.target, null);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }

    /// <summary>Keeps the selected object, where keyboard and remote focus starts.</summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() { current = this; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1f;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        protected virtual void Awake() { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
    }
}
