using UnityEngine;

/// <summary>
/// A broken water effect which disables itself after a short while.
/// </summary>
public class Splinter : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
        // Moves left at 80 units per second in local space, independent of frame rate.
        transform.Translate(Time.deltaTime * -80.0f, 0, 0);
    }

    /// <summary>
    /// Splinters disappear after a while
    /// </summary>
    void OnEnable()
    {
        // Runs on every enable, so pooled splinters hide themselves again 0.2 seconds after each
        // reuse.
        Invoke("Begone", 0.2f);
    }
    /// <summary>
    /// disables self.
    /// </summary>
    void Begone()
    {
        gameObject.SetActive(false);
    }
}
