/*
 * Fills the third example scroll view at start with twenty cells labelled "Cell 0" through "Cell
 * 19".
 */
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03Scene : MonoBehaviour
    {
        [SerializeField] Example03ScrollView scrollView;

        void Start()
        {
            var sampleData = Enumerable.Range(0, 20)
                .Select(i => new Example03CellDto { Message = "Cell " + i })
                .ToList();

            scrollView.UpdateData(sampleData);
        }
    }
}
