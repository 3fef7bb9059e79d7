// Stand-in for the mouse over Unity's UI (no Unity here): the host moves, presses and drags the pointer on UI objects and
// the events reach their handlers as Unity's input module sends them.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    public static class Pointer
    {
        public static GameObject Over { get; private set; }
        static GameObject pressed;

        static PointerEventData Data() { return new PointerEventData { position = Input.mousePosition }; }

        static bool Live<T>(T h) { return !(h is Behaviour b) || b.enabled; }

        // The first active object up from go with an enabled handler of type T.
        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go ? go.transform : null; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && Array.Exists(t.GetComponents<T>(), Live)) return t.gameObject;
            return null;
        }

        static void Send<T>(GameObject go, Action<T> run)
        {
            if (!go || !go.activeInHierarchy) return;
            foreach (var h in go.GetComponents<T>())
                if (Live(h))
                    try { run(h); } catch (Exception e) { Debug.LogException(e); }
        }

        static List<GameObject> Chain(GameObject go)
        {
            var list = new List<GameObject>();
            for (var t = go ? go.transform : null; t != null; t = t.parent) list.Add(t.gameObject);
            return list;
        }

        public static void Enter(GameObject go)
        {
            List<GameObject> before = Chain(Over), now = Chain(go);
            Over = go;
            foreach (var o in before) if (!now.Contains(o)) Send<IPointerExitHandler>(o, h => h.OnPointerExit(Data()));
            foreach (var o in now) if (!before.Contains(o)) Send<IPointerEnterHandler>(o, h => h.OnPointerEnter(Data()));
        }

        public static void Exit() { Enter(null); }

        public static void Down(GameObject go)
        {
            Input.Press(KeyCode.Mouse0);
            pressed = Handler<IPointerDownHandler>(go) ?? Handler<IPointerClickHandler>(go);
            Send<IPointerDownHandler>(pressed, h => h.OnPointerDown(Data()));
        }

        // The click goes to the pressed object when it is also the click handler under the pointer.
        public static void Up(GameObject go)
        {
            Input.Release(KeyCode.Mouse0);
            var p = pressed;
            pressed = null;
            Send<IPointerUpHandler>(p, h => h.OnPointerUp(Data()));
            if (p != null && p == Handler<IPointerClickHandler>(go)) Send<IPointerClickHandler>(p, h => h.OnPointerClick(Data()));
        }

        public static void Click(GameObject go) { Enter(go); Down(go); Up(go); }

        // step, when given, runs after each move (the host steps a frame there).
        public static void Drag(GameObject go, Vector2 from, Vector2 to, int steps, Action step = null)
        {
            Input.mousePosition = from;
            Enter(go);
            Down(go);
            var target = Handler<IDragHandler>(go);
            Vector2 last = from;
            steps = Math.Max(1, steps);
            for (int i = 1; i <= steps; i++)
            {
                Vector2 pos = Vector2.Lerp(from, to, (float)i / steps);
                Input.mousePosition = pos;
                var data = new PointerEventData { position = pos, delta = pos - last };
                last = pos;
                if (i == 1)
                {
                    Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
                    if (target != null && pressed != target) { Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(data)); pressed = null; }
                }
                Send<IDragHandler>(target, h => h.OnDrag(data));
                step?.Invoke();
            }
            Up(go);
            Send<IEndDragHandler>(target, h => h.OnEndDrag(Data()));
        }

        // Typing into a field: the text changes (onValueChanged), then editing ends (onEndEdit). On a dropdown, the option
        // with that text is picked, as from its opened list.
        public static void Type(GameObject go, string text)
        {
            var field = go.GetComponentInParent<InputField>();
            if (field && field.IsActive() && field.IsInteractable())
            {
                field.text = text;
                field.onEndEdit.Invoke(field.text);
                return;
            }
            var list = go.GetComponentInParent<Dropdown>();
            int i = list ? list.options.FindIndex(o => o.text == text) : -1;
            if (i >= 0 && list.IsActive() && list.IsInteractable()) list.value = i;
        }
    }
}
