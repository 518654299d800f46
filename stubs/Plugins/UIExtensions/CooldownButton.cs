// Stand-in for the UI Extensions plug-in's CooldownButton: a click on the Button beside it starts
// a cooldown, whose elapsed time counts up to the timeout and then rests at 0.
namespace UnityEngine.UI.Extensions
{
	public class CooldownButton : MonoBehaviour
	{
		[SerializeField] float cooldownTimeout = 1f;
		bool coolingDown;

		public float CooldownTimeout { get { return cooldownTimeout; } set { cooldownTimeout = value; } }
		public float CooldownTimeElapsed { get; set; }

		void Start()
		{
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		void OnClick()
		{
			if (coolingDown) return;
			coolingDown = true;
			CooldownTimeElapsed = 0f;
		}

		void Update()
		{
			if (!coolingDown) return;
			CooldownTimeElapsed += Time.deltaTime;
			if (CooldownTimeElapsed >= cooldownTimeout)
			{
				coolingDown = false;
				CooldownTimeElapsed = 0f;
			}
		}
	}
}
