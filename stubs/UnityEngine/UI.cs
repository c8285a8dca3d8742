// Stand-in for the Unity engine (not Unity): the UI components, sprites and textures (missing art
// is one blank placeholder), the canvas, the camera and the screen.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Texture2D : Object
    {
        internal static readonly Texture2D blank = new Texture2D(512, 695) { name = "blank" };

        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect, pivot = pivot, name = texture.name };
        }
    }

    public class Canvas : Behaviour
    {
        /// <summary>
        /// Does nothing in this stub, whereas Unity recomputes the layout of every canvas.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    // Screen coordinates equal world coordinates: the screen spans (0, 0) to (width, height).
    public class Camera : Behaviour
    {
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 in this stub; in Unity these report the real size of the player's
        /// window or display.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent { }
    }
}
