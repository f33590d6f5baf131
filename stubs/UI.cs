// Stand-in for Unity's UnityEngine.UI (the engine can't be had here): the graphics keep their colour and a
// cross-faded alpha apart from it, applied at once; a button's onClick is run by the host.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);

        public float FadeAlpha { get; private set; } = 1;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            FadeAlpha = alpha;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;
    }
}
