// Stand-in for Post Processing v2's profile asset: a list of effect settings, found by type.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        /// <summary>Puts a new effect of type T into the profile, switched on as when it is added in the editor.</summary>
        public T AddSettings<T>() where T : PostProcessEffectSettings
        {
            T effect = CreateInstance<T>();
            effect.enabled.value = true;
            settings.Add(effect);
            return effect;
        }

        /// <summary>Finds the profile's effect of type T; false and null when the profile has none.</summary>
        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            foreach (PostProcessEffectSettings setting in settings)
            {
                T found = setting as T;
                if (found != null)
                {
                    outSetting = found;
                    return true;
                }
            }
            outSetting = null;
            return false;
        }
    }
}
