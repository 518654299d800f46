/*
 * Data for one cell in the second scroll view example: the text it shows.
 */
namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02CellDto
    {
        public string Message;
    }
}
