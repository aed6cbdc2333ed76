// Stand-in for Unity's engine (not Unity): the UI components and events that the scripts and the
// menu's buttons use. Nothing is drawn; the start program taps buttons and types into fields.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
                listener();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToArray())
                listener(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        string value = "";

        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        /// <summary>Setting the text fires onValueChanged.</summary>
        public string text
        {
            get => value;
            set
            {
                this.value = value ?? "";
                onValueChanged.Invoke(this.value);
            }
        }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

// Imported by the scripts; the stand-in has nothing in them.
namespace UnityEngine.UI.Extensions { }

namespace UnityEngine.SocialPlatforms { }
