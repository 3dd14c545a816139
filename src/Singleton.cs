using UnityEngine;

/// <summary>
/// One shared instance of T: the one the loaded scene holds or, when it holds none, one made on a
/// new GameObject. Once the instance has been destroyed with no other left, as when the
/// application shuts down, Instance is null and none is made.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_instance;
	private static bool m_destroyed;

	public static T Instance
	{
		get
		{
			if (!m_instance)
			{
				m_instance = FindObjectOfType<T>();
				if (!m_instance && !m_destroyed)
				{
					m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return m_instance;
		}
	}

	void Awake()
	{
		m_destroyed = false;
	}

	void OnDestroy()
	{
		m_destroyed = true;
	}
}
