using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses inactive objects. When none is free it clones the first entry, so slot 0 works as the
/// template and must exist.
/// </summary>
public class Pool : MonoBehaviour {

    ///////// Declarations of variables
    [SerializeField]
    private bool m_childObjects;
    [SerializeField]
    private List<GameObject> m_objPool = new List<GameObject>();

    /////////// Initiatal function
    void Start() {
    }

    /////////// Update
    void Update() {
    }

    //// Instance function
    ///
    ///
    /// Reuse object of same tag
    /// if there is no same tag
    /// Create and transform.parent and call it a day!
    /// Prefab it.
    public GameObject Reuse(Pool p_parent, Vector3 p_position, Quaternion p_rotation) {
        GameObject obj = null;
        int tester = 0;
        // This is the reuse part, the 2nd gameObject[0] is the actual alternative.
        for(int i=0;i<m_objPool.Count;i++) {
            if (!m_objPool [i].gameObject.activeInHierarchy) {
                obj = m_objPool [i].gameObject;
                obj.SetActive (true);
                obj.transform.position = p_position;
                obj.transform.rotation = p_rotation;
                // Setting i to the end of the list stops the loop after the first inactive object
                // found.
                i = m_objPool.Count;
                tester++;
            }
        }
        // This is the part where new objects are added into pools.
        // The first part is the condition and its checker statement;
        // Not all pools have the same tag. m_objPools condition searches for an index with the same
        // same tag. If there is no index with the same tag, tester is 0;
        // Therefore, m_objPools adds 1 more clone to the pool with the same tag.
        if (tester == 0) {
            // Creates the game object that will be assigned into the pool as a prefab
            obj = Instantiate (m_objPool [0].gameObject, p_position, p_rotation);
            obj.SetActive (true);
            // Change name
            obj.transform.name = m_objPool [0].name;
            // if m_childObjects is true p_parent.transform is the parent of obj
            if (m_childObjects) {
                // The clone is parented only when m_childObjects is set. Otherwise it stays at the
                // scene root.
                obj.transform.parent = p_parent.transform;
            }

            // Result is added to the pool with the same tag.
            m_objPool.Add (obj);
        }
        return obj;
    }
}
