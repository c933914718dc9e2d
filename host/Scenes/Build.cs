using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Small helpers the scene builders share: objects with components, buttons, labels and the
    /// placeholder art (blank sprites, silent clips) a scene file would hold.
    /// </summary>
    public static class Build
    {
        /// <summary>A new object under parent (null for a root), active or not.</summary>
        public static GameObject Go(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            if (!active)
                go.SetActive(false);
            return go;
        }

        /// <summary>A new object under parent carrying one component of type T.</summary>
        public static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component
        {
            return Go(name, parent, active).AddComponent<T>();
        }

        public static Text Text(string name, GameObject parent, string text = "")
        {
            Text label = Make<Text>(name, parent);
            label.text = text;
            return label;
        }

        public static Image Image(string name, GameObject parent, bool active = true)
        {
            Image image = Make<Image>(name, parent, active);
            image.sprite = Sprite(name);
            return image;
        }

        /// <summary>
        /// A button object: an Image, the Button, and a Text label as its first child. onClick, when
        /// given, is added as a persistent (inspector) call.
        /// </summary>
        public static Button Button(string name, GameObject parent, UnityAction onClick = null, string label = null, bool active = true)
        {
            GameObject go = Go(name, parent, active);
            go.AddComponent<Image>().sprite = Sprite(name);
            Button button = go.AddComponent<Button>();
            Text("Label", go, label ?? name);
            if (onClick != null)
                button.onClick.AddPersistentListener(onClick);
            return button;
        }

        /// <summary>A button that shows or hides an object, as a panel's open and close buttons do.</summary>
        public static Button Toggle(string name, GameObject parent, GameObject target, bool show)
        {
            return Button(name, parent, () => target.SetActive(show));
        }

        public static Sprite Sprite(string name = "Blank")
        {
            Sprite sprite = new Sprite();
            sprite.name = name;
            return sprite;
        }

        public static Sprite[] Sprites(int count, string name = "Blank")
        {
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++)
                sprites[i] = Sprite(name + " " + i);
            return sprites;
        }

        public static AudioClip Clip(string name = "Silence", float length = 1f)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = length;
            return clip;
        }

        public static AnimationClip Anim(string name = "Animation", float length = 0.5f)
        {
            AnimationClip clip = new AnimationClip();
            clip.name = name;
            clip.length = length;
            return clip;
        }

        /// <summary>
        /// An inactive holder for prefabs: objects under it are not in play, and Instantiate makes
        /// active copies of them, as prefab assets behave.
        /// </summary>
        public static GameObject Prefabs(string name = "Prefabs")
        {
            return Go(name, null, false);
        }

        /// <summary>
        /// Gives every unset public (or [SerializeField]) field of the component that holds plain UI
        /// or art a placeholder: Text, Image, Button, Slider, Animator, ScrollRect and GameObject
        /// fields get a child object named after the field (GameObjects inactive, as closed panels
        /// and hidden badges are), Sprite and clip fields get blank assets, an AudioSource field the
        /// object's own source. Fields that point at other controllers are left to the builder.
        /// </summary>
        public static T Fill<T>(T component, params string[] skip) where T : Component
        {
            GameObject owner = component.gameObject;
            for (Type type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null || Array.IndexOf(skip, field.Name) >= 0)
                        continue;
                    if (field.GetValue(component) is UnityEngine.Object current && current != null)
                        continue;
                    object value = Placeholder(field.FieldType, field.Name, owner);
                    if (value != null)
                        field.SetValue(component, value);
                }
            }
            return component;
        }

        /// <summary>
        /// The scene transition every scene has (on owner): an animator with Enter/Exit, the entrance
        /// clip the load waits for, a tip label under canvas.
        /// </summary>
        public static SceneTransitionController Transition(GameObject owner, GameObject canvas)
        {
            SceneTransitionController transition = owner.AddComponent<SceneTransitionController>();
            GameObject curtain = Go("Transition", canvas);
            transition.TransitionAnimator = curtain.AddComponent<Animator>();
            transition.EntranceAnimationClip = Anim("Transition Enter", 0.5f);
            transition.ExitAnimationClip = Anim("Transition Exit", 0.5f);
            transition.TipsValueLabel = Text("Transition Tip", curtain);
            transition.StringCollections = GameData.Tips();
            return transition;
        }

        /// <summary>
        /// The dialogue controller (on owner) and its panel under canvas: portrait in a frame, text,
        /// the panel button that advances ("Dialogue") and "Skip Dialogue".
        /// </summary>
        public static DialogueController Dialogue(GameObject owner, GameObject canvas, Architect architect)
        {
            DialogueController dialogue = owner.AddComponent<DialogueController>();
            dialogue.Architect = architect;
            dialogue.DialoguePanel = Go("Dialogue Panel", canvas, false);
            dialogue.DialogueIcon = Make<DialogueIcon>("Dialogue Icon", dialogue.DialoguePanel);
            dialogue.DialogueIcon.Icon = Image("Portrait", Go("Portrait Frame", dialogue.DialogueIcon.gameObject));
            dialogue.DialogueValueLabel = Text("Dialogue Text", dialogue.DialoguePanel);
            dialogue.DialogueImage = Image("Dialogue Image", dialogue.DialoguePanel, false);
            dialogue.TextSoundEffect = Clip("Text Blip", 0.05f);
            Button("Dialogue", dialogue.DialoguePanel, dialogue.OnClickDialogue, "...");
            Button("Skip Dialogue", dialogue.DialoguePanel, dialogue.SkipDialogue, "SKIP");
            return dialogue;
        }

        /// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        static object Placeholder(Type type, string name, GameObject owner)
        {
            if (type == typeof(Text)) return Text(name, owner);
            if (type == typeof(Image)) return Image(name, owner);
            if (type == typeof(Button)) return Button(owner.name + " " + name, owner);
            if (type == typeof(Slider)) return Make<Slider>(name, owner);
            if (type == typeof(Animator)) return Make<Animator>(name, owner);
            if (type == typeof(ScrollRect)) return Make<ScrollRect>(name, owner);
            if (type == typeof(GameObject)) return Go(name, owner, false);
            if (type == typeof(Sprite)) return Sprite(name);
            if (type == typeof(AudioClip)) return Clip(name);
            if (type == typeof(AnimationClip)) return Anim(name);
            if (type == typeof(AudioSource)) return owner.GetComponent<AudioSource>() ?? owner.AddComponent<AudioSource>();
            return null;
        }
    }
}
