/*
 * Keeps a fixed-size pool of moving AccuracyObject targets inside a rectangular area and scores
 * taps on them while the Timer runs. Init tops the pool up from a hidden template, and both Reset
 * and StartGame call it, so the pool is filled whichever of them runs first. StartGame activates
 * every object, launches its Respawn coroutine on this component and queues a timer-end listener
 * that hides it. The objects call back into GetRandomSpawnPosition, IsColliding and Tap, and
 * DisplayWinner shows the rank text and adds points to the rank icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AccuracyGame : Game {

    [SerializeField]
    private RectTransform m_poolBounds;

    // object pool
    [SerializeField]
    private Transform m_objectPool;
    [SerializeField]
    private AccuracyObject m_template;
    [SerializeField]
    private int m_numObjects;
    [SerializeField]
    private List<AccuracyObject> m_objects = new List<AccuracyObject>();

    [SerializeField]
    private Image m_winnerLabel;
    [SerializeField]
    private AudioClip m_victory;

    [SerializeField]
    private RankIconController m_RankIcon;
    [SerializeField]
    private Text m_rankText;

    /// <summary>
    /// Starts counting from the current list size, so repeated calls only add what is missing: with
    /// m_numObjects 6 and 6 objects already listed, nothing is created.
    /// </summary>
    private void Init() {
        // deactivate template
        m_template.gameObject.SetActive(false);

        // spawn new items
        for(int i = m_objects.Count; i < m_numObjects; ++i) {
            // create new object
            AccuracyObject newObject = Instantiate(m_template.gameObject).GetComponent<AccuracyObject>();
            newObject.gameObject.SetActive(false);
            newObject.transform.SetParent(m_objectPool);
            // Reparenting keeps the clone's world scale, so the local scale is set back to one.
            newObject.transform.localScale = Vector3.one;
            newObject.name = "accuracy object " + i;
            // add to the list
            m_objects.Add(newObject);
        }
    }

    public override void Reset() {
        base.Reset();
        Init();
        // reset variables
        for(int i=0; i<m_objects.Count; ++i) {
            // A negative speed keeps AccuracyObject.Update from launching the hidden object in a
            // random direction; the Taps setter always stores 0.
            m_objects[i].Speed = -m_objects[i].SpeedRate;
            m_objects[i].Velocity = Vector2.zero;
            m_objects[i].Taps = 0;
            // hide objects
            m_objects[i].gameObject.SetActive(false);
        }

        m_winnerLabel.gameObject.SetActive(false);
        m_rankText.text = "";
        m_rankText.gameObject.SetActive(false);
    }

    public void DisplayWinner(int p_point, string p_display, bool p_highest) {
        if (p_highest) {
            Debug.Log("Winner" + transform.name);
            GetComponent<AudioSource>().PlayOneShot(m_victory, GameManager.m_sfx);
        }

        m_rankText.gameObject.SetActive(true);
        m_rankText.text = p_display;
        // Points add up on the rank icon across rounds; Reset does not clear them.
        m_RankIcon.m_score += p_point;
    }

    public override void StartGame() {
        base.StartGame();
        Init();
        // spawn initial items
        for(int i=0; i<m_objects.Count; i++) {
            AccuracyObject newObject = m_objects[i];
            newObject.gameObject.SetActive(true);
            // The coroutine runs on this game rather than on the object, because Respawn
            // deactivates the object and must keep running while it is hidden. Respawn runs up to
            // its first yield here, so the speed set below comes first and Respawn overwrites it
            // later.
            StartCoroutine(newObject.Respawn());
            newObject.Speed = -newObject.SpeedRate;
            newObject.Velocity = Vector2.zero;
            Debug.Log(name + ".StartGame");
            // add listener to timer end
            m_timer.AddListener(()=>{
                newObject.gameObject.SetActive(false);
            });
        }

    }

    public void Tap(float p_points) {
        if(m_timer.IsRunning && !m_timer.TimerDone) {
            Score += p_points;
        }
    }

    // RESPAWNS!
    public Vector3 GetRandomSpawnPosition(AccuracyObject accuracyObject) {
        Vector3 newPos = Vector2.one;
        // Insetting by the radius keeps the whole circle inside the bounds: with rect x from -400
        // to 400 and radius 50, x falls in -350..350. z stays 0 from the Vector2 conversion.
        newPos.x = Random.Range(m_poolBounds.rect.min.x + accuracyObject.Radius, m_poolBounds.rect.max.x - accuracyObject.Radius);
        newPos.y = Random.Range(m_poolBounds.rect.min.y + accuracyObject.Radius, m_poolBounds.rect.max.y - accuracyObject.Radius);
        return newPos;
    }

    public bool IsColliding(AccuracyObject p_accuracyObject, Vector2 p_newPos) {
        // The point is taken as local to the object pool and converted to world space. Any
        // overlapping collider counts, and the respawning object is inactive at this moment, so
        // its own collider is not found.
        Collider2D[] hit = Physics2D.OverlapCircleAll(
            m_objectPool.TransformPoint(p_newPos),
            p_accuracyObject.Radius);
        return (hit.Length > 0);
    }
}
