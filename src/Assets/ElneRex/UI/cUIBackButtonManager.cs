using System.Collections.Generic;
using UnityEngine;

namespace ElneRex.UI
{
	// Offers the Escape (Android back) key to the most recently registered listener first, then the earlier ones, until one handles it.
	public class cUIBackButtonManager : MonoBehaviour
	{
		private static cUIBackButtonManager m_sInstance = null;

		private List<IUIBackButtonListener> m_Listeners = new List<IUIBackButtonListener>();

		void Awake()
		{
			m_sInstance = this;
			DontDestroyOnLoad( gameObject );
		}

		public static cUIBackButtonManager GetInstance()
		{
			return m_sInstance;
		}

		public void RegisterBackButton( IUIBackButtonListener listener )
		{
			m_Listeners.Remove( listener );
			m_Listeners.Add( listener );
		}

		public void DeRegisterBackButton( IUIBackButtonListener listener )
		{
			m_Listeners.Remove( listener );
		}

		void Update()
		{
			if( Input.GetKeyDown( KeyCode.Escape ) )
			{
				// A copy: handling the key may open or close pages, which registers or deregisters listeners.
				IUIBackButtonListener[] listeners = m_Listeners.ToArray();
				for( int i = listeners.Length - 1; i >= 0; i-- )
				{
					if( listeners[i].BackButtonPressed() )
						break;
				}
			}
		}
	}
}
