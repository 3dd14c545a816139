/*
 * Each time it is enabled, shows one randomly chosen button and remembers its sprite. When it is
 * disabled, copies that sprite to m_clone at native size, records which button was showing in
 * m_button, and hides them all.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetDisplayController : MonoBehaviour
{
	[SerializeField]
	GameObject[] m_buttons;
	[SerializeField]
	Sprite m_sprite;
	[SerializeField]
	Image m_clone;
	[SerializeField]
	public GameObject m_button;

	// Use this for initialization
	void Start ()
	{
	


	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnDisable()
	{
		m_clone.sprite = m_sprite;
		m_clone.SetNativeSize();

		for(int i = 0; i<m_buttons.Length;i++)
		{
			if(m_buttons[i].gameObject.activeSelf)
			{
				// If several buttons are active, the last one in the array is recorded.
				m_button = m_buttons[i].gameObject;
			}
			m_buttons[i].gameObject.SetActive(false);

		}
	}

	void OnEnable()
	{
		
		int index = Random.Range(0,m_buttons.Length);
		m_buttons[index].gameObject.SetActive(true);
		m_sprite = m_buttons[index].GetComponent<Image>().sprite;

	}

}
