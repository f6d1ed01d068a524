// Stand-in for Unity's Animator (keeps its parameters; clips are data: name and length), RuntimeAnimatorController,
// AnimationClip, and ParticleSystem (keeps its state and logs). Nothing is animated: the host sends animation events.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        // Nothing consumes a trigger here, so it stays set.
        public void SetTrigger(string name) => parameters[name] = true;

        /// <summary>Not Unity's: how a prefab gives the controller's clips, "death=1.2,atk=0.8".</summary>
        public string clipLengths
        {
            get => runtimeAnimatorController == null ? "" : string.Join(",", runtimeAnimatorController.animationClips.Select(c => c.name + "=" + c.length.ToString(CultureInfo.InvariantCulture)));
            set => runtimeAnimatorController = new RuntimeAnimatorController
            {
                name = "Controller",
                animationClips = value.Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('='))
                    .Select(p => new AnimationClip { name = p[0].Trim(), length = float.Parse(p[1], CultureInfo.InvariantCulture) }).ToArray(),
            };
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("ParticleSystem " + name + ": play");
        }
    }
}
