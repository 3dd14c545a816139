/*
 * Turns touches on a 2D collider into punches for a tap-speed game. Update raycasts each touch
 * that begins or ends at the touch point. A hit on this object makes the linked m_ninjaAnimation
 * punch or stand. Each punch swaps between the left and right texture, spawns a splinter from the
 * matching pool and registers a tap.
 */
using UnityEngine;
using UnityEngine.UI;
using e = UnityEngine.EventSystems;



public class TapFasterNinjaController : MonoBehaviour,e.IPointerDownHandler, e.IPointerUpHandler, e.IPointerExitHandler
{
	[SerializeField]
	int m_leftOrRight;
	[SerializeField]
	Texture[] m_texture;
	[SerializeField]
	RawImage m_image;
	[SerializeField]
	TapFasterNinjaController m_ninjaAnimation;
	[SerializeField]
	Camera myCamera;
	[SerializeField]
	Pool[] splinter;
	[SerializeField]
	Transform splinterPos;
	TapFasterGame m_controller;
	int index;
	// Use this for initialization
	void Start ()
	{
		// m_controller is the TapFasterGame on the linked object. Punch uses the m_controller of
		// whichever instance runs it.
		m_controller = m_ninjaAnimation.transform.GetComponent<TapFasterGame>();
	}

	// Update is called once per frame
	void Update ()
	{
		if(Input.touchCount>0)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if(touch.phase == TouchPhase.Began)
				{
					// A zero direction makes the raycast test only the collider under the touch
					// point.
					RaycastHit2D hit = Physics2D.Raycast(myCamera.ScreenToWorldPoint(touch.position), Vector2.zero );
					if(hit.transform == transform)
					{
						m_ninjaAnimation.Punch();
						
					}
				}

				if(touch.phase == TouchPhase.Ended)
				{
					RaycastHit2D hit = Physics2D.Raycast(myCamera.ScreenToWorldPoint(touch.position), Vector2.zero );
					if(hit.transform == transform)
					{
						m_ninjaAnimation.Stand();
						
					}
				}
			}
		}
	}

	public void Punch()
	{
		// Values alternate: a value of 0 becomes 1 and uses splinter pool 0, and a value of 1
		// becomes 0 and uses pool 1. Any other value is left unchanged, and the previous pool
		// index is reused.
		if(m_leftOrRight==0)
		{
			m_leftOrRight = 1;
			index = 0;
			
		}else if(m_leftOrRight ==1)
		{
			m_leftOrRight = 0;
			index = 1;
		}

		splinter[index].Reuse(splinter[index],splinterPos.transform.position,splinterPos.transform.rotation).GetComponent<SplinterAnimationController>().Activate();
		m_image.texture = m_texture[m_leftOrRight];
		m_controller.Tap();
	}
	public void Stand()
	{
		// Index 2 is the standing texture, so m_texture needs three entries.
		m_image.texture = m_texture[2];
	}

	void OnMouseDown()
	{

	}

	void OnMouseUp()
	{

	}



	public void OnPointerDown(e.PointerEventData eventData)
	{
		

	}

	public void OnPointerUp(e.PointerEventData eventData)
	{
		

	}

	public void OnPointerExit(e.PointerEventData eventData)
	{
		
	}
}
