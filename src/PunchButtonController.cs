/*
 * Turns touches on this object into punches. Each frame, every touch is mapped from the camera to
 * a world point and tested with a 2D raycast. A hit on this transform calls Punch when the touch
 * begins and Stand when it moves or ends.
 */
using UnityEngine;

public class PunchButtonController : MonoBehaviour
{
    [SerializeField]
    private TapFasterNinjaController m_nijaController;

    [SerializeField]
    private Camera myCamera;

    void Start ()
    {
	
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
                    // With a zero direction the raycast only tests colliders at the point under
                    // the finger.
                    RaycastHit2D hit = Physics2D.Raycast(myCamera.ScreenToWorldPoint(touch.position), Vector2.zero);

                    if (hit.transform == transform)
                    {
                        m_nijaController.Punch();
                    }
                        
                }

                // Moved counts as a release too, so sliding a finger on the button stands the
                // character up even while it is still over the button.
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Moved)
                {
                    RaycastHit2D hit = Physics2D.Raycast(myCamera.ScreenToWorldPoint(touch.position), Vector2.zero);

                    if (hit.transform == transform)
                    {
                        m_nijaController.Stand();
                    }
                }
            }
        }
	}
}
