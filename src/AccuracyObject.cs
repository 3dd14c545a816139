/*
 * A target that drifts at constant speed, bounces off walls and respawns elsewhere when tapped,
 * moving faster the more times it has respawned. Its Rigidbody2D and CircleCollider2D are fetched
 * or added lazily through Velocity and Radius. Respawn hides the object and asks the AccuracyGame
 * for spots until IsColliding finds none overlapping, then shows it with a random direction.
 * Update rescales the velocity to Speed every frame, so collisions change only the direction.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class AccuracyObject : MonoBehaviour {

    [SerializeField]
    private AccuracyGame Accuracy;

    [SerializeField]
    private CircleCollider2D m_collider;
    [SerializeField]
    private Rigidbody2D m_rigidBody;
    [SerializeField]
    private int m_taps;
    [SerializeField]
    private float m_speedRate = 10f;
    [SerializeField]
    private int m_maxTaps = 5;

    Vector2 m_direction = Vector2.zero;
    float m_speed;

    GameObject m_self;

    public int Taps {
        get {return m_taps;}
        set { m_taps = 0; }
    }

    public float Radius {
        get {
            // Falls back to a newly added collider of radius 50 when none is found.
            if(!m_collider) {
                m_collider = gameObject.GetComponent<CircleCollider2D>();
            }
            if(!m_collider) {
                m_collider = gameObject.AddComponent<CircleCollider2D>();
                m_collider.radius = 50f;
            }
            return m_collider.radius;
        }
    }

    public float SpeedRate {

        get { return m_speedRate; }
        private set { m_speedRate = value; }
    }

    public float Speed {
        get { return m_speed; }
        set { m_speed = value; }
    }

    public Vector2 Velocity {
        get {
            if(!m_rigidBody) {
                m_rigidBody = gameObject.GetComponent<Rigidbody2D>();
                // Zero gravity keeps the body from falling; it moves only by the velocity set
                // here.
                m_rigidBody.gravityScale = 0f;
            }
            if(!m_rigidBody) {
                m_rigidBody = gameObject.AddComponent<Rigidbody2D>();
                m_rigidBody.gravityScale = 0f;
            }
            return m_rigidBody.velocity;
        }
        set {
            if(!m_rigidBody) {
                m_rigidBody = gameObject.GetComponent<Rigidbody2D>();
                m_rigidBody.gravityScale = 0f;
            }
            if(!m_rigidBody) {
                m_rigidBody = gameObject.AddComponent<Rigidbody2D>();
                m_rigidBody.gravityScale = 0f;
            }
            m_rigidBody.velocity = value;
        }
    }


    private void Update() {
        // Relaunches in a random direction when the body has stopped but a positive speed is set.
        if(Velocity.magnitude == 0.0f && Speed > 0) {
            float angle = Random.Range(0.0f, 360.0f);
            m_direction = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));
            Velocity = m_direction * Speed;
        }
        // --------------- clamp
        Velocity = Velocity.normalized * Speed;
    }

    //================ Tap
    public void Tap(float p_points, Image p_clone) {
        // Scoring goes to the game first; the game ignores it once the timer is done.
        Accuracy.Tap(p_points);
        // freeze and move away
        Velocity = Vector3.zero;
        Debug.Log("Tap");
        // Started on the game because Respawn deactivates this object, which would end a coroutine
        // run on it.
        Accuracy.StartCoroutine(Respawn());
    }

    ///
    /// Spawn target
    /// Increase speed according to shots
    ///
    public IEnumerator Respawn() {
        Debug.Log("Respawn");
        Vector3 newPosition = Vector3.zero;
        gameObject.SetActive(false);

        do {
            newPosition = Accuracy.GetRandomSpawnPosition(this);
            // One try per frame; the loop repeats until a spot with no overlapping collider is
            // found.
            yield return new WaitForEndOfFrame();
        } while(Accuracy.IsColliding(this, newPosition));

        // -------- spawn and add force
        gameObject.SetActive(true);
        transform.localPosition = newPosition;
        float angle = Random.Range(0.0f, 360.0f);
        m_direction = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));
        // Integer division raises the speed every m_maxTaps respawns: with rate 10 and max 5,
        // respawns 0–4 get speed 0 (the target stays still, as Update only relaunches on a
        // positive speed), 5–9 get 10 and 10–14 get 20.
        Speed = m_speedRate * Mathf.FloorToInt(m_taps / m_maxTaps);
        m_taps++;
        Velocity = m_direction * Speed;
    }

    /// ========================= Deflect from walls
    private void OnCollisionEnter2D(Collision2D p_coll)
    {
        ContactPoint2D[] cp = p_coll.contacts;
        // scale angle of departure to universal angle
        m_direction = GetAngleOfDeflection(m_direction, cp[0].normal).normalized;
        Velocity = m_direction * Speed;
    }

    // ==================== Get angle of deflection
    Vector2 GetAngleOfDeflection(Vector2 p_velocity, Vector2 p_normal) {
        // proj is the velocity's part along the normal; dividing by the normal's squared length
        // lets a non-unit normal work. Subtracting it twice reflects: velocity (1,-1) with normal
        // (0,1) gives proj (0,-1), tangent (1,0) and result (1,1).
        Vector2 proj = (Vector2.Dot(p_velocity, p_normal)/(Vector2.Dot(p_normal, p_normal)) * p_normal);
        Vector2 mt = p_velocity - proj;
        return mt - proj;
    }
}
