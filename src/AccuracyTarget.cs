/*
 * A tappable image for an AccuracyObject: a pointer press scores through the object, shows a clone
 * image, randomizes the sprite of the parent's first child, and after half a second swaps the
 * clone for smoke.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AccuracyTarget : MonoBehaviour, IPointerDownHandler {

    [SerializeField]
    private AccuracyObject m_object;
    [SerializeField]
    private Image m_clone;
    [SerializeField]
    private Image m_smoke;
    [SerializeField]
    private Image m_broken;
    [SerializeField]
    private Sprite[] m_sprites;
    [SerializeField]
    private bool m_display;
    [SerializeField]
    private float m_points = 1f;

    //============ On enabled
    void OnEnable()
    {
        // ------ set native size
        transform.GetComponent<Image>().SetNativeSize();
        RectTransform r = transform.GetComponent<RectTransform>();
        // Two-point targets are drawn at three times their sprite's native size, so 40x40 becomes
        // 120x120.
        if(m_points == 2) {
            r.sizeDelta = new Vector2(r.rect.width * 3, r.rect.height * 3);
        }
        Debug.Log("Enabled");
    }

    ///
    /// On disabled
    ///
    void OnDisable() {
        if(m_display) {
            // Leaves the clone at the target's last position when the target is disabled.
            m_clone.transform.position = transform.position;
        }
    }

    void Update()
    {

    }

    ///
    /// hide clone image after a few seconds
    ///
    void CloneGone()
    {
        // smoke
        m_smoke.transform.position = m_clone.transform.position;
        m_smoke.gameObject.SetActive(true);
        // hide p_clone
        m_clone.gameObject.SetActive(false);
    }

    ///
    /// Tap this target!
    /// 
    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("POINTER DOWN");
        if(m_object)
        {
            m_object.Tap(m_points, m_clone);
            // Drops any CloneGone still pending from an earlier tap, so the new clone gets its
            // full half second.
            CancelInvoke();
           // show clone
            m_clone.gameObject.SetActive(true);
            // The parent's first child supplies the scale the clone copies and receives the random
            // sprite below.
            m_clone.transform.localScale = transform.parent.GetChild(0).transform.localScale;
            // set position
            m_clone.transform.parent.transform.rotation = transform.rotation;
            // clone properties
            m_clone.GetComponent<Collider2D>().enabled = true;
            // change sprite
            if(m_sprites.Length > 0)
            {
                transform.parent.GetChild(0).GetComponent<Image>().sprite = m_sprites[Random.Range(0, m_sprites.Length)];
            }
            transform.GetComponent<Image>().SetNativeSize();
            // Called by method name, so renaming CloneGone stops the clone from ever being hidden.
            Invoke("CloneGone", 0.5f);
        }
    }
}
