// Stand-in for the UI Extensions plug-in's ScrollPositionController: holds the scroll position,
// moves it to an item over frames and reports each step, then the item selected.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	public class ScrollPositionController : MonoBehaviour
	{
		[Serializable] public class UpdatePositionEvent : UnityEvent<float> { }
		[Serializable] public class ItemSelectedEvent : UnityEvent<int> { }

		public UpdatePositionEvent OnUpdatePosition = new UpdatePositionEvent();
		public ItemSelectedEvent OnItemSelected = new ItemSelectedEvent();

		float position, from, duration, elapsed;
		int dataCount, target;
		bool scrolling, changed;

		public void SetDataCount(int count)
		{
			dataCount = count;
			changed = true;
		}

		public void ScrollTo(int index, float duration)
		{
			target = Math.Max(0, Math.Min(index, dataCount - 1));
			from = position;
			this.duration = duration;
			elapsed = 0f;
			scrolling = true;
		}

		void Update()
		{
			if (scrolling)
			{
				elapsed += Time.deltaTime;
				position = Mathf.Lerp(from, target, duration > 0f ? elapsed / duration : 1f);
				OnUpdatePosition.Invoke(position);
				if (elapsed >= duration)
				{
					scrolling = false;
					OnItemSelected.Invoke(target);
				}
			}
			else if (changed)
			{
				changed = false;
				OnUpdatePosition.Invoke(position);
			}
		}
	}
}
