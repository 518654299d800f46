// Stand-in for the UI Extensions plug-in's FancyScrollView: a list that keeps a few cells and
// hands each visible one its data and its place (0 to 1) around the scroll position.
using System.Collections.Generic;

namespace UnityEngine.UI.Extensions
{
	public class FancyScrollViewNullContext { }

	public class FancyScrollView<TData, TContext> : MonoBehaviour
	{
		[SerializeField] protected GameObject cellBase;
		[SerializeField] protected Transform cellContainer;
		[SerializeField] protected float cellInterval = 0.1f;
		[SerializeField] protected float cellOffset;

		protected List<TData> cellData = new List<TData>();
		protected TContext context;
		readonly List<FancyScrollViewCell<TData, TContext>> cells = new List<FancyScrollViewCell<TData, TContext>>();
		float currentPosition;

		/// <summary>Makes enough cells from cellBase to fill the view, each with the context.</summary>
		protected void Awake()
		{
			int count = Mathf.CeilToInt(1f / cellInterval) + 1;
			for (int i = 0; i < count; i++)
			{
				var cell = Instantiate(cellBase).GetComponent<FancyScrollViewCell<TData, TContext>>();
				cell.transform.SetParent(cellContainer, false);
				cell.SetContext(context);
				cell.gameObject.SetActive(false);
				cells.Add(cell);
			}
		}

		protected void SetContext(TContext context)
		{
			this.context = context;
			foreach (var cell in cells) cell.SetContext(context);
		}

		protected void UpdateContents() { UpdatePosition(currentPosition); }

		/// <summary>Places the cells from the scroll position on, cellInterval apart, and hides
		/// those past the end of the view or of the data.</summary>
		protected void UpdatePosition(float position)
		{
			currentPosition = position;
			int first = Mathf.CeilToInt(position - cellOffset / cellInterval);
			for (int i = 0; i < cells.Count; i++)
			{
				int index = first + i;
				float place = (index - position) * cellInterval + cellOffset;
				var cell = cells[i];
				if (index < 0 || index >= cellData.Count || place > 1f)
				{
					cell.gameObject.SetActive(false);
					continue;
				}
				cell.DataIndex = index;
				cell.gameObject.SetActive(true);
				cell.UpdateContent(cellData[index]);
				cell.UpdatePosition(place);
			}
		}
	}

	public class FancyScrollView<TData> : FancyScrollView<TData, FancyScrollViewNullContext> { }

	public abstract class FancyScrollViewCell<TData, TContext> : MonoBehaviour
	{
		protected TContext context;
		public int DataIndex { get; set; }

		public virtual void SetContext(TContext context) { this.context = context; }
		public abstract void UpdateContent(TData itemData);
		public virtual void UpdatePosition(float position) { }
	}

	public abstract class FancyScrollViewCell<TData> : FancyScrollViewCell<TData, FancyScrollViewNullContext> { }
}
