/*
 * Scrolls the main texture of this object's shared material horizontally over time, while the
 * vertical offset is set directly on each call. Callers set the speed factor, may swap in another
 * material, and call UpdateBackgroundScrolling on each update.
 */
using UnityEngine;

public class ScrollingTexture : MonoBehaviour 
{
    /// <summary>
    /// Starts at zero, so there is no horizontal scrolling until SetSpeed is called.
    /// </summary>
    private float m_scrollingSpeedModifier;
	[SerializeField] private MeshRenderer m_meshRenderer;
	private Material m_textureToAnimate;
	private Vector2 m_uvOffset = Vector2.zero;
	private Vector2 m_uvAnimationRate = Vector2.zero;
	
	//***********************************************************************************
	// 									PRIVATE METHODS
    //***********************************************************************************
    private void Awake()
    {
		// The inspector reference is replaced here by the MeshRenderer found on this object.
		m_meshRenderer = GetComponent<MeshRenderer>();
		// This is the shared material, so the offset change reaches every renderer that uses it.
		m_textureToAnimate = m_meshRenderer.sharedMaterial;
    }
	
	//***********************************************************************************
	// 									PUBLIC METHODS
    //***********************************************************************************
    public void UpdateBackgroundScrolling(Vector2 a_scrollingAmount, float a_offsetY)
	{
		if(m_textureToAnimate != null)
		{
            m_uvAnimationRate.x = a_scrollingAmount.x * m_scrollingSpeedModifier;
			// The horizontal offset accumulates. For example, an amount of 2, speed 0.5 and delta
			// time 0.02 add 0.02 per call.
			m_uvOffset.x += m_uvAnimationRate.x * Time.deltaTime;
            m_uvOffset.y = a_offsetY;
            m_textureToAnimate.SetTextureOffset ("_MainTex", m_uvOffset);
		}
    }
	
	public void SetMaterial(Material a_material)
	{
		m_meshRenderer.sharedMaterial = a_material;
		m_textureToAnimate = m_meshRenderer.sharedMaterial;
	}

    public void SetSpeed(float a_speedModifier)
    {
        m_scrollingSpeedModifier = a_speedModifier;
    }

    public void SetLocalPosition(Vector3 a_localPosition)
    {
        transform.localPosition = a_localPosition;
    }


}
