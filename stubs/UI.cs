// Stand-in for Unity's UI and event system types, not the engine itself: only what the game's
// scripts call, plus EventSystem.PointerDown and PointerUp, the host's hooks for pointer input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;
    }

    /// <summary>
    /// Queues a pointer press or release for the next frame, which sends it to every pointer
    /// handler of the scene after Start and before Update; what they throw is logged.
    /// </summary>
    public static class EventSystem
    {
        static readonly List<Action> queued = new List<Action>();

        public static void PointerDown(Vector2 position)
        {
            queued.Add(() => Send<IPointerDownHandler>(handler => handler.OnPointerDown(new PointerEventData { position = position })));
        }

        public static void PointerUp(Vector2 position)
        {
            queued.Add(() => Send<IPointerUpHandler>(handler => handler.OnPointerUp(new PointerEventData { position = position })));
        }

        internal static void Deliver()
        {
            var events = queued.ToList();
            queued.Clear();
            events.ForEach(send => send());
        }

        static void Send<T>(Action<T> send)
        {
            foreach (var handler in Engine.Active().SelectMany(gameObject => gameObject.components.OfType<T>()))
            {
                try
                {
                    send(handler);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }
}
