/*
 * Tests for the sample scenes built on a scrolling list and a soft mask. Cells reads the active
 * children of Content in sibling order, Message takes a cell's label from its first child, and
 * Place reads how far the cell's animator state has played. Together they check the listed order,
 * where cells sit and the scroll to a tapped cell.
 */
using System.Linq;
using SA.UIMasks.SoftMask;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class Samples : Play
    {
        static GameObject[] Cells() => Enumerable.Range(0, Find("Content").transform.childCount)
            .Select(i => Find("Content").transform.GetChild(i).gameObject).Where(c => c.activeSelf).ToArray();

        static string Message(GameObject cell) => cell.transform.GetChild(0).GetComponent<Text>().text;
        static float Place(GameObject cell) => cell.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime;

        [Theory]
        [InlineData("Example01")]
        [InlineData("Example03")]
        public void TwentyCellsAreListedInOrder(string scene)
        {
            Start(scene);
            GameObject[] cells = Cells();
            // Cells must read Cell 0 to Cell 19 in order, and the last one's animation must sit at
            // 0.95, to 3 decimals.
            Assert.Equal(Enumerable.Range(0, 20).Select(i => "Cell " + i), cells.Select(Message));
            Assert.Equal(0.95f, Place(cells[19]), 3);
        }

        [Fact]
        public void ATappedCellIsScrolledToAndSelected()
        {
            Start("Example02");
            // Halfway through the 0.5 s scroll the first cell is Cell 3. At the end it is Cell 5
            // at position 0.
            Do("click Cell 5", "wait 0.2");
            Assert.Equal("Cell 3", Message(Cells()[0]));
            Do("wait 0.3");
            GameObject[] cells = Cells();
            Assert.Equal("Cell 5", Message(cells[0]));
            Assert.Equal(0f, Place(cells[0]));
            // Colors are compared as strings. The selected cell must be tinted and its neighbour
            // left white.
            Assert.NotEqual(Color.white.ToString(), cells[0].GetComponent<Image>().color.ToString());
            Assert.Equal(Color.white.ToString(), cells[1].GetComponent<Image>().color.ToString());
        }

        [Fact]
        public void TheMaskFollowsTheCooldown()
        {
            Start("Cooldown");
            Do("click cooldown", "wait 2");
            // Two seconds into the cooldown the mask's CutOff must be 0.4, to 2 decimals.
            Assert.Equal(0.4f, Find<SoftMaskScript>("mask").CutOff, 2);
        }
    }
}
