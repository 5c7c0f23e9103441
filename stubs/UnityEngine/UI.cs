// Stand-in for the Unity engine: UnityEvent and UnityEngine.UI (Graphic, Image, Button); values only, no drawing.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>( T0 arg0, T1 arg1 );

	public class UnityEvent
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener( UnityAction call ) { m_Calls.Add( call ); }
		public void Invoke() { foreach ( UnityAction a in m_Calls.ToArray() ) a(); }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent( typeof( RectTransform ) )]
	public class Graphic : Behaviour
	{
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Material m_Material;

		public Color color { get { return m_Color; } set { m_Color = value; } }
		public Material material { get { return m_Material; } set { m_Material = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		[SerializeField] float m_FillAmount = 1f;

		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01( value ); } }

		// No sprites in the stand-in, so no preferred size (Unity answers 0 without a sprite).
		public float preferredWidth { get { return 0f; } }
	}

	public class Selectable : Behaviour
	{
		[SerializeField] bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}
