// Stand-in for Unity's uGUI controls, not Unity's code: components holding the plain values that src/ reads and
// sets. A person's hand changes them through the host's "set" command.
namespace UnityEngine.UI
{
    public class Slider : Component { public float value; }
    public class Button : Component { public bool interactable = true; }
    public class Text : Component { public string text; }
    public class Toggle : Component { public bool isOn; }
}
