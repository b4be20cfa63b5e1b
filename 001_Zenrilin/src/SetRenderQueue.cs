/*
 * Gives this object and its children their own copies of their renderers' shared materials, with
 * the render queue set to RenderQueue, so the change does not reach other objects that use the
 * same material. Start and OnEnable create the copies, m_MaterialList holds them, and OnDestroy
 * destroys them.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SetRenderQueue : MonoBehaviour
{
	private List<Material>	m_MaterialList;

	/// <summary>
	/// Queue value written into every copied material. 3000 is Unity's Transparent queue.
	/// </summary>
	public int				RenderQueue = 3000;

	// Use this for initialization
	void Awake( )
	{
		// Created in Awake because Unity calls Awake before OnEnable, and OnEnable already adds to
		// this list.
		m_MaterialList	= new List<Material>();
	}

	void Start()
	{
		LoadMaterial();
		LoadChildrenMaterial();
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	void OnEnable()
	{
		LoadMaterial();
		LoadChildrenMaterial();
	}
	void OnDestroy()
	{
		if( m_MaterialList.Count > 0 ){
			for( int i = m_MaterialList.Count -1; i >= 0; i -- ){
				// Each entry was created by this component with new Material, so it is destroyed
				// here along with the component.
				Destroy( m_MaterialList[i] );
			}
		}
	}

	private void LoadMaterial()
	{
		Renderer renderer = GetComponent<Renderer>();
		if( renderer == null ){
			ParticleSystem particle	= GetComponent<ParticleSystem>();
			if( particle != null ){
				renderer = particle.GetComponent<Renderer>();
			}
		}
		if( renderer != null ){
			Material newMat = new Material( renderer.sharedMaterial );
			newMat.renderQueue	= RenderQueue;

			renderer.material	= newMat;

			m_MaterialList.Add( newMat );
		}
	}
	private void LoadChildrenMaterial()
	{
		Renderer renderer;
		Transform[] childtrans = this.gameObject.GetComponentsInChildren<Transform>();
		foreach (Transform child in childtrans) {
			renderer	= child.GetComponent<Renderer>();
			if( renderer == null ){
				ParticleSystem particle	= child.GetComponent<ParticleSystem>();
				if( particle != null ){
					renderer = particle.GetComponent<Renderer>();
				}
			}
			if( renderer != null ){
				Material newMat = new Material( renderer.sharedMaterial );
				newMat.renderQueue	= RenderQueue;
				
				renderer.material	= newMat;
				
				m_MaterialList.Add( newMat );
			}
		}
	}
}
