/*
 * Drives its cells from a ScrollPositionController, which reports each scroll step to
 * UpdatePosition. Awake must call the hidden base Awake, which builds the cells. UpdateData swaps
 * the list, gives the controller the new count and redraws at the current position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03ScrollView : FancyScrollView<Example03CellDto>
    {
        [SerializeField] ScrollPositionController scrollPositionController;

        void Awake()
        {
            base.Awake();
            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
        }

        public void UpdateData(List<Example03CellDto> data)
        {
            cellData = data;

            scrollPositionController.SetDataCount(cellData.Count);
            UpdateContents();
        }
    }
}
