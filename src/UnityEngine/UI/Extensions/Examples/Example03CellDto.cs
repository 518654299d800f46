/*
 * Data for one cell in the third scroll view example: the text it shows.
 */
namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03CellDto
    {
        public string Message;
    }
}
