using UnityEngine;

namespace ElneRex
{
	// The game's rules for when cRateMeManager may ask for a rating; put the game's subclass beside the cRateMeManager.
	public abstract class cRateMeRules : MonoBehaviour
	{
		// Every session start.
		public abstract void SetupRules();

		// The first session of a new Application.version.
		public abstract void OnVersionUpgraded();

		public abstract bool PassRulesForFirstRequest();

		public abstract bool PassRulesForNewVersionRequest();

		// After the player said "later".
		public abstract bool PassRulesForReRequest();
	}
}
