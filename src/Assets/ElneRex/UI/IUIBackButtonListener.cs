namespace ElneRex.UI
{
	// Something that handles the Escape (Android back) key while it is registered with cUIBackButtonManager.
	public interface IUIBackButtonListener
	{
		void RegisterBackButton();
		void DeregisterBackButton();

		// True when the key was handled.
		bool BackButtonPressed();
	}
}
