/*
 * Spawns shurikens where the player touches. At start, each listed shuriken saves its parent. Then
 * each new touch moves a child of m_shurikens to the touch point and activates it, and that
 * shuriken's own OnEnable starts its flight.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShurikenController : MonoBehaviour
{
    [SerializeField]
    private RectTransform m_canvas;

    [SerializeField]
    private RectTransform[] m_shuriken;

    [SerializeField]
    private Transform m_shurikens;
    
    void Start ()
    {
        for (int i = 0; i < m_shuriken.Length; ++i)
        {
            m_shuriken[i].transform.GetComponent<ShurikenAnimation>().StoreShuriken();
        }
    }
	
	void Update ()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Began)
                {
                    int index = 0;

                    // Finds the first inactive child: setting a to childCount ends the loop once
                    // index holds it. If all children are active, index ends on the last child,
                    // which is moved and re-enabled. With children active, inactive, active, index
                    // is 1.
                    for (int a = 0; a < m_shurikens.transform.childCount; ++a)
                    {
                        index = a;

                        if (!(m_shurikens.transform.GetChild(a).gameObject.activeInHierarchy))
                        {                           
                            a = m_shurikens.transform.childCount;                            
                        }                        
                    }                   

                    // The touch's pixel position is assigned directly as the child's position.
                    m_shurikens.transform.GetChild(index).GetComponent<RectTransform>().position = Input.GetTouch(i).position;
                    m_shurikens.transform.GetChild(index).transform.gameObject.SetActive(true);
                }
            }
        }
    }
}
