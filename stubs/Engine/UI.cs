// Stand-in for the game engine's UI components (UnityEngine.UI Text, Image, Button, Selectable):
// plain holders of what the screen shows; a Button calls the component method the host gave it.
using System;
using StandIn;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public sealed class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        /// <summary>The button's own picture.</summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    public sealed class Button : Selectable
    {
        /// <summary>The click target: a component and the name of its method without parameters.</summary>
        public Component Target;
        public string Method;

        public void OnClick(Component target, string method)
        {
            if (Messages.Find(target.GetType(), method, 0) == null)
            {
                throw new ArgumentException(target.GetType().Name + " has no method " + method);
            }
            Target = target;
            Method = method;
        }

        /// <summary>A tap: calls the target's method.</summary>
        public void Press()
        {
            if (Target is MonoBehaviour mb && !mb.destroyed) Messages.Call(mb, Method);
        }
    }
}
