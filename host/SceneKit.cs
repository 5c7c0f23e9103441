using System;
using UnityEngine;
using UnityEngine.UI;

namespace BlockyHockey.Host
{
    // Small helpers the scene builders share: objects, prefab templates, clips, sounds and buttons.
    static class Kit
    {
        public static GameObject Go(string name, Transform parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            go.SetActive(active);
            return go;
        }

        public static GameObject Go(string name, Transform parent, Vector3 localPosition)
        {
            GameObject go = Go(name, parent);
            go.transform.localPosition = localPosition;
            return go;
        }

        // A prefab asset: built in the prefab scope, never awake, copied live by Instantiate.
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            using (Engine.PrefabScope())
            {
                GameObject go = new GameObject(name);
                build(go);
                return go;
            }
        }

        // A legacy Animation holding the named clips (the first is the default clip; clips end unless "loop").
        public static Animation Clips(GameObject go, bool playAutomatically, params string[] clips)
        {
            Animation anim = go.AddComponent<Animation>();
            anim.playAutomatically = playAutomatically;
            foreach (string spec in clips)
            {
                // "name", "name:length" or "name:length:loop"
                string[] parts = spec.Split(':');
                float length = parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 1f;
                WrapMode mode = parts.Length > 2 && parts[2] == "loop" ? WrapMode.Loop : WrapMode.Once;
                AnimationClip clip = new AnimationClip(parts[0], length, mode);
                anim.AddClip(clip, parts[0]);
                if (anim.clip == null)
                {
                    anim.clip = clip;
                }
            }
            return anim;
        }

        public static AudioClip Sound(string name, float seconds)
        {
            return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        }

        public static AnimationCurve Rise()
        {
            return AnimationCurve.Linear(0f, 0f, 1f, 1f);
        }

        // A clickable UI button: the host's "click NAME" finds it by its object's name and runs its onClick.
        public static Button UiButton(string name, Transform parent, Vector2 screenCentre, Vector2 size)
        {
            GameObject go = Go(name, parent);
            go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            RectTransform rect = (RectTransform)go.transform;
            rect.position = new Vector3(screenCentre.x, screenCentre.y, 0f);
            rect.sizeDelta = size;
            return button;
        }
    }
}
