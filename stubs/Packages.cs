// Stand-ins for the packages that the scripts use beside the engine: Unity UI, TextMeshPro,
// Cinemachine, Post Processing v2 and the navigation agent. Only the members that are called.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class InputField : Behaviour { public string text = ""; }
    /// <summary>
    /// Unity's Slider clamps value to its range, 0 to 1 by default, and raises onValueChanged; this
    /// field keeps any number.
    /// </summary>
    public class Slider : Behaviour { public float value; }
    public class Toggle : Behaviour { public bool isOn; }
    public class Dropdown : Behaviour { }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}

namespace TMPro
{
    public class TextMeshPro : Behaviour { public string text = ""; }
}

namespace Cinemachine
{
    public struct LensSettings { public float FieldOfView; }

    public interface ICinemachineCamera { GameObject VirtualCameraGameObject { get; } }

    public class CinemachineVirtualCamera : Behaviour, ICinemachineCamera
    {
        public LensSettings m_Lens = new LensSettings { FieldOfView = 60 };
        public GameObject VirtualCameraGameObject => gameObject;
    }

    public class CinemachineBrain : Behaviour
    {
        /// <summary>The first live virtual camera in the scene.</summary>
        public ICinemachineCamera ActiveVirtualCamera => Object.FindObjectsOfType<CinemachineVirtualCamera>().FirstOrDefault(c => c.enabled);
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Behaviour { public PostProcessProfile profile; }

    public class PostProcessEffectSettings : ScriptableObject { }
    public class FloatParameter { public float value; }
    public class DepthOfField : PostProcessEffectSettings { public FloatParameter focusDistance = new FloatParameter(); }

    public class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();
        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = settings.OfType<T>().FirstOrDefault();
            return outSetting != null;
        }
        public void RemoveSettings<T>() where T : PostProcessEffectSettings => settings.RemoveAll(s => s is T);
        /// <summary>
        /// The Post Processing profile throws when that effect type is already present; this stub
        /// adds a duplicate.
        /// </summary>
        public PostProcessEffectSettings AddSettings(PostProcessEffectSettings effect)
        {
            settings.Add(effect);
            return effect;
        }
    }
}
