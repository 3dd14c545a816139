/*
 * Every half second, starting half a second after Start, the assigned image's fill amount grows by
 * 0.01.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrackTest : MonoBehaviour
{
	[SerializeField]
	Image a;
	// Use this for initialization
	void Start ()
	{
		InvokeRepeating("IncreaseCrack", 0.5f, 0.5f);
	}

	void IncreaseCrack()
	{
		a.fillAmount+= 0.01f;
	}

}
