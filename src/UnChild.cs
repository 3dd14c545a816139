using UnityEngine;

/// <summary>
/// Moves this object under the target transform when it starts.
/// </summary>
public class UnChild : MonoBehaviour
{
	[SerializeField]
	Transform targetPosition;
	// Use this for initialization
	void Start ()
	{
		transform.parent = targetPosition.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
