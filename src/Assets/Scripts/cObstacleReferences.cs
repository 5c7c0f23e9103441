/*
 * Caches the child Animation and every child Renderer in Awake, then disables itself.
 */
using UnityEngine;

public class cObstacleReferences : MonoBehaviour
{
	public Animation										m_Animation;
	public Renderer[]										m_Renderers;

	void Awake()
	{
		m_Animation = GetComponentInChildren<Animation>();
		m_Renderers = GetComponentsInChildren<Renderer>();
		
		enabled = false;
	}
}
