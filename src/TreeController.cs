/*
 * Animates a tap-game tree. Each IncreaseCrack call grows a visible crack. When GameArbiter sets
 * m_fall for a winning game, Update swaps in the broken texture, shows the falling part and
 * rotates it about 90 degrees. Reset puts the rotation, crack and textures back to their starting
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreeController : MonoBehaviour
{
	[SerializeField]
	public bool m_fall;
	[SerializeField]
	Transform m_tree;
	[SerializeField]
	TapFasterController m_controller;
	float m_fallAngle;
	[SerializeField]
	Transform m_crack;
	[SerializeField]
	Quaternion m_rot;
	[SerializeField]
	Image m_crack1;
	[SerializeField]
	Image m_crack2;
	[SerializeField]
	float m_crackAmount;
	[SerializeField]
	RawImage m_mainTree;
	[SerializeField]
	Texture2D m_wholeTree;
	[SerializeField]
	Texture2D m_brokenTree;
	

	// Use this for initialization
	void Start ()
	{
		m_controller = transform.GetComponent<TapFasterController>();
		// Saved so Reset can undo the fall rotation.
		m_rot = m_tree.transform.rotation;
		m_crack2.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// This runs every frame while m_fall is true. The crack stays cleared even if
		// IncreaseCrack is called during the fall.
		if(m_fall)
		{
			m_crack1.gameObject.SetActive(false);
			m_crack2.fillAmount = 0;
			m_mainTree.texture = m_brokenTree;
			// m_fallAngle tracks the total rotation so far; at 50 degrees per second the tree stops
			// after about 90 degrees, roughly 1.8 seconds.
			m_fallAngle+=Time.deltaTime*50;
			m_tree.gameObject.SetActive(true);
			if(m_fallAngle<90)
			{
				m_tree.transform.Rotate(0,0,Time.deltaTime*50);
			}

			if(m_controller.Game.Score == 0)
			 {

			}
		}

	}

	public void Reset()
	{
		m_tree.transform.rotation = m_rot;
		m_fallAngle=0;
		m_fall = false;
		m_crack2.fillAmount = 0;
		m_crackAmount = 0;
		m_mainTree.texture = m_wholeTree;
		m_tree.gameObject.SetActive(false);
		m_crack1.gameObject.SetActive(false);
		Debug.Log (transform.name);

	}

	public void IncreaseCrack()
	{
		// Each 0.1 step of the second crack needs about eleven calls, because the running amount
		// must exceed 0.1 before it is added and cleared.
		m_crackAmount+=0.01f;
		if(m_crackAmount>0.1f)
		{
			m_crack2.fillAmount += 0.1f;
			m_crackAmount =0;
		}
		m_crack1.gameObject.SetActive(true);
	}
}
