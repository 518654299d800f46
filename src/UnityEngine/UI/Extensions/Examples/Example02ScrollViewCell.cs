/*
 * A cell of the fancy scroll view. On Start it stretches itself over its parent, poses itself at
 * place 0 and sends its button's clicks to the shared context. The view then gives it its data,
 * which sets the text and tints the cell cyan when it holds the selected index. The view also
 * gives it its place, which scrubs a frozen "scroll" animation to that point.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02ScrollViewCell : FancyScrollViewCell<Example02CellDto, Example02ScrollViewContext>
    {
        [SerializeField] Animator animator;
        [SerializeField] Text message;
        [SerializeField] Image image;
        [SerializeField] Button button;

        readonly int scrollTriggerHash = Animator.StringToHash("scroll");

        void Start()
        {
            var rectTransform = transform as RectTransform;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchoredPosition3D = Vector3.zero;

            UpdatePosition(0);

            // The lambda reads context only when clicked, so it uses whatever context the view has
            // set by then.
            button.onClick.AddListener(() => context.OnPressedCell(this));
        }

        /// <summary>
        /// The cell of the selected data index is tinted, the others are plain.
        /// </summary>
        public override void UpdateContent(Example02CellDto itemData)
        {
            message.text = itemData.Message;
            image.color = context.SelectedIndex == DataIndex ? new Color(0f, 1f, 1f) : Color.white;
        }

        public override void UpdatePosition(float position)
        {
            // Jumps the "scroll" state to position as normalized time, and speed 0 then holds that
            // pose, so the clip acts as a map from scroll place to look.
            animator.Play(scrollTriggerHash, -1, position);
            animator.speed = 0;
        }
    }
}
