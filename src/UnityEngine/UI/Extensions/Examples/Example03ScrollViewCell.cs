/*
 * A cell of the plain scroll view. Start stretches it over its parent and poses it at place 0.
 * Content sets only the text, and each place scrubs the frozen "scroll" animation to that point.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03ScrollViewCell : FancyScrollViewCell<Example03CellDto>
    {
        [SerializeField] Animator animator;
        [SerializeField] Text message;

        readonly int scrollTriggerHash = Animator.StringToHash("scroll");

        void Start()
        {
            var rectTransform = transform as RectTransform;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchoredPosition3D = Vector3.zero;

            UpdatePosition(0);
        }

        public override void UpdateContent(Example03CellDto itemData)
        {
            message.text = itemData.Message;
        }

        public override void UpdatePosition(float position)
        {
            animator.Play(scrollTriggerHash, -1, position);
            // Speed 0 freezes the pose Play just set, so the clip never runs on its own.
            animator.speed = 0;
        }
    }
}
