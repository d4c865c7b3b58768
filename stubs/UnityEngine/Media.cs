// Stand-in for the game engine's sprites, sound and animation (UnityEngine.Sprite, AudioClip,
// Animator, AudioSource, SpriteRenderer, LineRenderer): nothing is drawn or heard; what a player
// would see or hear is printed, one line each.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class AudioClip : Object
    {
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            EngineHost.Say(this, "trigger " + name);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            EngineHost.Say(this, "plays " + clip?.name);
        }

        public void Pause()
        {
            EngineHost.Say(this, "pauses " + clip?.name);
        }
    }

    public class SpriteRenderer : Component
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

    public class LineRenderer : Component
    {
        public List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.zero };

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }
}
