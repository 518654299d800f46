/*
 * Scroll view with selection. A shared context gives the cells a press callback and the selected
 * index. Pressing a cell scrolls to it over 0.4 seconds and selects it, while the controller's
 * item-selected event selects the index it reports. Both paths then refresh every cell so the
 * selection shows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02ScrollView : FancyScrollView<Example02CellDto, Example02ScrollViewContext>
    {
        [SerializeField] ScrollPositionController scrollPositionController;

        void Awake()
        {
            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
            scrollPositionController.OnItemSelected.AddListener(CellSelected);

            SetContext(new Example02ScrollViewContext { OnPressedCell = OnPressedCell });

            base.Awake();
        }

        public void UpdateData(List<Example02CellDto> data)
        {
            cellData = data;

            scrollPositionController.SetDataCount(cellData.Count);
            UpdateContents();
        }

        void OnPressedCell(Example02ScrollViewCell cell)
        {
            scrollPositionController.ScrollTo(cell.DataIndex, 0.4f);
            context.SelectedIndex = cell.DataIndex;
            UpdateContents();
        }

        void CellSelected(int cellIndex)
        {
            context.SelectedIndex = cellIndex;
            UpdateContents();
        }
    }
}
