// Stand-in for TextMesh Pro (TMPro.TMP_Text): keeps the text and colour; nothing is drawn.
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : MonoBehaviour
	{
		// Width of one character in the stand-in's layout.
		private const float m_CharWidth = 10f;

		[SerializeField] protected string m_text = string.Empty;
		[SerializeField] protected Color m_fontColor = Color.white;

		public string text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		public Color color
		{
			get { return m_fontColor; }
			set { m_fontColor = value; }
		}

		public float preferredWidth
		{
			get { return m_text == null ? 0f : m_text.Length * m_CharWidth; }
		}

		public void SetText( string format, float arg0 )
		{
			SetText( format, new float[] { arg0 } );
		}

		public void SetText( string format, float arg0, float arg1 )
		{
			SetText( format, new float[] { arg0, arg1 } );
		}

		// Like TMP: {n} is the n-th number, {n:d} the same with d decimals.
		private void SetText( string format, float[] args )
		{
			m_text = Regex.Replace( format, @"\{(\d)(?::(\d+))?\}", match =>
			{
				float value = args[match.Groups[1].Value[0] - '0'];
				return match.Groups[2].Success
					? value.ToString( "F" + match.Groups[2].Value, CultureInfo.InvariantCulture )
					: value.ToString( CultureInfo.InvariantCulture );
			} );
		}
	}
}
