/*
 * Pools the back-number renderers found among this object's children, so characters can borrow a
 * number and return it. Awake registers the manager with cMasterManager and sorts children tagged
 * KICKER_NUMBER into a kicker pool and the rest into an ordinary pool, all hidden. It also builds
 * two colour property blocks. A Get call removes a random entry from its pool, colours it and
 * shows it. The matching GiveBack call reparents the renderer here, hides it and adds it back. A
 * borrowed renderer stays out of its pool until it is returned.
 */
using UnityEngine;
using System.Collections.Generic;

public class cObstacleNumbersManager : MonoBehaviour
{
	public Renderer[]									m_Numbers;
	public Renderer[]									m_KickerNumbers;

	MaterialPropertyBlock                               m_WhiteNumbers;
	MaterialPropertyBlock                               m_BlueNumbers;

	List<Renderer>										m_RandomNumbers = new List<Renderer>();
	List<Renderer>										m_RandomKickerNumbers = new List<Renderer>();

	void Awake()
	{
		// Without a master manager the pools stay empty and the property blocks stay null.
		if( cMasterManager.GetInstance() == null )
		{
			return;
		}

		cMasterManager.GetInstance().m_ObstacleNumbersManager = this;

		SetupNumbers();

        m_WhiteNumbers = new MaterialPropertyBlock();
        m_BlueNumbers = new MaterialPropertyBlock();

		m_WhiteNumbers.SetColor( "_Color", Color.white );
		m_BlueNumbers.SetColor( "_Color", new Color( 0.0627451f, 0.20784314f, 0.5490196f ) );
	}

	private void SetupNumbers()
	{
		// The arrays hold at most 29 ordinary and 9 kicker children, and every child must carry a
		// Renderer.
		m_Numbers = new Renderer[ 29 ];
		m_KickerNumbers = new Renderer[ 9 ];

		int		num = 0;
		int		kNum = 0;
		for(int i = 0; i < transform.childCount; ++i )
		{
			Renderer	r = transform.GetChild( i ).GetComponent<Renderer>();
			if( r.CompareTag( "KICKER_NUMBER" ) )
			{
				m_KickerNumbers[ kNum ] = r;
				m_RandomKickerNumbers.Add( m_KickerNumbers[ kNum ] );
				m_KickerNumbers[ kNum ].gameObject.SetActive( false );

				kNum++;
			}
			else
			{
				m_Numbers[ num ] = r;
				m_RandomNumbers.Add( m_Numbers[ num ] );
				m_Numbers[ num ].gameObject.SetActive( false );
				
				num++;
			}
		}
	}

	public Renderer GetRandomKickerNumber()
    {
		// The integer form of Random.Range excludes its upper bound, so the index is always valid.
		// On an empty pool, the indexing throws.
		int		index = Random.Range( 0, m_RandomKickerNumbers.Count );
		Renderer	numberRenderer = m_RandomKickerNumbers[ index ];
		m_RandomKickerNumbers.RemoveAt( index );
        
        // Kicker numbers always get m_BlueNumbers. Ordinary numbers get m_BlueNumbers only when
        // bEnemy is set, and m_WhiteNumbers otherwise.
        numberRenderer.SetPropertyBlock(m_BlueNumbers);

		numberRenderer.gameObject.SetActive( true );

		return numberRenderer;
	}

    public void GiveKickerNumberBack( Renderer numberRenderer )
	{
        numberRenderer.transform.SetParent( transform );
        numberRenderer.gameObject.SetActive( false );

		m_RandomKickerNumbers.Add( numberRenderer );
	}

	public Renderer GetRandomNumber( bool bEnemy = false )
    {
		int		index = Random.Range( 0, m_RandomNumbers.Count );
		Renderer	numberRenderer = m_RandomNumbers[ index ];
		m_RandomNumbers.RemoveAt( index );
        
        if( bEnemy )
        {
            numberRenderer.SetPropertyBlock(m_BlueNumbers);
        }
        else
        {
            numberRenderer.SetPropertyBlock(m_WhiteNumbers);
        }

		numberRenderer.gameObject.SetActive( true );

		return numberRenderer;
	}

	public void GiveNumberBack( Renderer numberRenderer )
	{
        numberRenderer.transform.SetParent( transform );
        numberRenderer.gameObject.SetActive( false );

		m_RandomNumbers.Add( numberRenderer );
	}
}
