// Stand-in for TextMesh Pro (TMPro.TMP_SubMeshUI, the part of a UI text drawn with another material, e.g. inline sprites): keeps its material.
using UnityEngine;

namespace TMPro
{
	public class TMP_SubMeshUI : MonoBehaviour
	{
		[SerializeField] private Material m_material;

		public Material material
		{
			get { return m_material; }
			set { m_material = value; }
		}
	}
}
