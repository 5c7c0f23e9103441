using UnityEngine;

namespace ElneRex
{
	// The game's rules for when cUserNotificationManager may ask to allow notifications; put the game's subclass beside the manager.
	public abstract class cLocalNotificationManagerRules : MonoBehaviour
	{
		// Every session start.
		public abstract void SetupRules();

		public abstract bool PassRulesForFirstRequest();

		// After the player said "later".
		public abstract bool PassRulesForReRequest();
	}
}
