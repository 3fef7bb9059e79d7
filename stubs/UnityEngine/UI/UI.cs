// Stand-in for Unity's UnityEngine.UI (no Unity here): graphics hold their values, controls raise their events; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        /// <summary>
        /// Does nothing in this stub, while Unity marks the graphic so its mesh is rebuilt.
        /// </summary>
        public void SetVerticesDirty() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; }

        // A CanvasGroup above that is not interactable blocks the control, as in Unity.
        public bool IsInteractable()
        {
            if (!interactable) return false;
            foreach (var g in GetComponentsInParent<CanvasGroup>())
                if (g.enabled && !g.interactable) return false;
            return true;
        }
        public void OnPointerDown(PointerEventData eventData) { }
        public void OnPointerUp(PointerEventData eventData) { }

        // The pointer's place over the control's rect, from 0 at the left (or bottom) edge to 1 at the right (or top).
        protected float Along(PointerEventData eventData, bool vertical)
        {
            var rt = (RectTransform)transform;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out var p);
            return vertical ? Mathf.Clamp01((p.y - rt.rect.y) / rt.rect.height) : Mathf.Clamp01((p.x - rt.rect.x) / rt.rect.width);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Any pointer button clicks here; Unity's Button reacts only to the left button.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal Toggle[] Toggles() { return Array.FindAll(FindObjectsOfType<Toggle>(), t => t.group == this); }
        internal bool AnyTogglesOn() { return Array.Exists(Toggles(), t => t.isOn); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        bool on;

        // Only a change raises onValueChanged; in a group, turning one on turns the others off.
        public bool isOn
        {
            get { return on; }
            set
            {
                bool was = on;
                on = value;
                if (group && group.isActiveAndEnabled && IsActive() && (on || (!group.allowSwitchOff && !group.AnyTogglesOn())))
                {
                    on = true;
                    foreach (var t in group.Toggles()) if (t != this) t.isOn = false;
                }
                if (on != was) onValueChanged.Invoke(on);
            }
        }

        /// <summary>
        /// Like Button, this reacts to any pointer button, while Unity's Toggle needs the left one.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class Slider : Selectable, IDragHandler
    {
        float max = 1f, current;
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        /// <summary>
        /// The range always starts at 0 here, and setting the value raises no onValueChanged,
        /// unlike Unity's Slider.
        /// </summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, 0f, max); } }

        public void OnDrag(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) value = Along(eventData, false) * max;
        }
    }

    public class Scrollbar : Selectable, IDragHandler
    {
        public enum Direction { LeftToRight = 0, BottomToTop = 2 }
        public Direction direction { get; set; }
        float current;
        public float value { get { return current; } set { current = Mathf.Clamp01(value); } }

        public void OnDrag(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) value = Along(eventData, direction == Direction.BottomToTop);
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        string current = "";

        public string text
        {
            get { return current; }
            set
            {
                value = value ?? "";
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable] public class OptionData { public string text; public OptionData(string text) { this.text = text; } }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        int current;

        public int value
        {
            get { return current; }
            set
            {
                if (value == current || options.Count == 0) return;
                current = Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(current);
            }
        }

        void Start() { RefreshShownValue(); }

        public void RefreshShownValue()
        {
            if (captionText) captionText.text = options.Count > 0 ? options[Mathf.Clamp(current, 0, options.Count - 1)].text : "";
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public float scaleFactor { get; set; } = 1f;
    }

    public class HorizontalLayoutGroup : UIBehaviour
    {
        public float spacing { get; set; }
        /// <summary>
        /// Empty in this stub; Unity lays the children out along the row.
        /// </summary>
        public void SetLayoutHorizontal() { }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
    }
}

namespace UnityEngine
{
    public enum FontStyle { Normal = 0 }

    public class Font : Object { }

    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }

        // Without a camera the rect is on an overlay canvas, where world space is screen space.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera argument is ignored and the call always succeeds; Unity casts through the
            // camera for non-overlay canvases and returns false when the ray misses the rect's
            // plane.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}
