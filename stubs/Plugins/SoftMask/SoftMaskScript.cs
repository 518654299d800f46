// Stand-in for the SA UI Masks plug-in's SoftMaskScript. No renderer is rebuilt: it only holds
// CutOff, the share of the masked graphic shown, for the host to print.
using UnityEngine;

namespace SA.UIMasks.SoftMask
{
	public class SoftMaskScript : MonoBehaviour
	{
		public float CutOff;
	}
}
