/*
 * Throws a shuriken from a Pool when a touch begins inside the screen zones this instance has
 * enabled, allowing one throw per press. m_throwing blocks further throws until a touch ends. Each
 * flag enables one half of the screen (left or right) or one quarter (left or right, top or
 * bottom).
 */
using UnityEngine;

public class ShurikenToss : MonoBehaviour
{
    [SerializeField]
    private Pool m_shurikens;

    [SerializeField]
    private bool m_left;

    [SerializeField]
    private bool m_right;

    [SerializeField]
    private bool m_leftTop;

    [SerializeField]
    private bool m_leftBottom;

    [SerializeField]
    private bool m_rightTop;

    [SerializeField]
    private bool m_rightBottom;

    [SerializeField]
    private bool m_throwing;

    // Use this for initialization
    void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Began)
                {
                    Toss(Input.GetTouch(i).position);
                }

                // Any touch that ends clears the flag, even one from another finger, so with
                // several fingers a new throw can start before the first finger lifts.
                if (touch.phase == TouchPhase.Ended)
                {
                    m_throwing = false;
                }
            }
        }
    }

    private void Toss(Vector3 p_position)
    {
        if (m_throwing == false)
        {


            // Screen.width / 2 uses integer division, so a 1081-pixel-wide screen splits at 540. A
            // touch exactly on that line matches neither left nor right.
            if (m_left == true && p_position.x < Screen.width / 2)
            {
                // The checks are separate ifs, not else-if, so with several flags set a touch in
                // two zones, such as left and left-top, calls Reuse twice in one call.
                m_shurikens.Reuse(m_shurikens, p_position, Quaternion.identity);
                m_throwing = true;
            }

            if (m_right == true && p_position.x > Screen.width / 2)
            {
                m_shurikens.Reuse(m_shurikens, p_position, Quaternion.identity);
                m_throwing = true;
            }

            if (m_leftTop == true && p_position.x < Screen.width / 2 && p_position.y > Screen.height / 2)
            {
                m_shurikens.Reuse(m_shurikens, p_position, Quaternion.identity);
                m_throwing = true;
            }

            if (m_leftBottom == true && p_position.x < Screen.width / 2 && p_position.y < Screen.height / 2)
            {
                m_shurikens.Reuse(m_shurikens, p_position, Quaternion.identity);
                m_throwing = true;
            }

            if (m_rightTop == true && p_position.x > Screen.width / 2 && p_position.y > Screen.height / 2)
            {
                m_shurikens.Reuse(m_shurikens, p_position, Quaternion.identity);
                m_throwing = true;
            }

            if (m_rightBottom == true && p_position.x > Screen.width / 2 && p_position.y < Screen.height / 2)
            {
                m_shurikens.Reuse(m_shurikens, p_position, Quaternion.identity);
                m_throwing = true;
            }
        }
    }
}
