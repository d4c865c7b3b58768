// Stand-in for the game engine's UI (UnityEngine.UI.Button, Image, Text): what they show is printed.
using System;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        bool isInteractable = true;

        /// <summary>What a click runs, wired by the scene.</summary>
        public Action onClick;

        public bool interactable
        {
            get => isInteractable;
            set
            {
                isInteractable = value;
                EngineHost.Say(this, "interactable " + value);
            }
        }

        /// <summary>Host side: a click does something only on an active, interactable button.</summary>
        public void Click()
        {
            if (gameObject.activeInHierarchy && enabled && interactable)
            {
                onClick?.Invoke();
            }
        }
    }

    public class Image : Behaviour
    {
        Sprite shown;

        public Sprite sprite
        {
            get => shown;
            set
            {
                shown = value;
                EngineHost.Say(this, "sprite " + value?.name);
            }
        }
    }

    public class Text : Behaviour
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                shown = value;
                EngineHost.Say(this, "text " + value);
            }
        }
    }
}
