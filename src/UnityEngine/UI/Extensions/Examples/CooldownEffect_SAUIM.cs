/*
 * Maps a CooldownButton's elapsed time over its timeout to a 0–1 value each frame and writes it to
 * a soft mask's CutOff, so the mask follows the cooldown.
 */
using SA.UIMasks.SoftMask;
using UnityEngine.UI.Extensions;

namespace UnityEngine.UI.Extensions.Examples
{
    [RequireComponent(typeof(SoftMaskScript))]
    public class CooldownEffect_SAUIM : MonoBehaviour
    {
        public CooldownButton cooldown;
        private SoftMaskScript sauim;

        // Use this for initialization
        void Start()
        {
            if (cooldown == null)
            {
                UnityEngine.Debug.LogError("Missing Cooldown Button assignment");
            }
            sauim = GetComponent<SoftMaskScript>();
        }

        // Update is called once per frame
        void Update()
        {
            // Mathf.Lerp clamps its factor, so time past the timeout still gives 1.
            sauim.CutOff = Mathf.Lerp(0, 1, cooldown.CooldownTimeElapsed / cooldown.CooldownTimeout);
        }
    }
}
