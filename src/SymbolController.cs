/*
 * Cycles a shuffled set of symbol objects, showing one at a time across each loop of a looping
 * timer, and keeps a copy of one chosen symbol at an anchor. Reset shuffles, picks the chosen
 * index (announced through OnChangeSymbol), rebuilds the copy, hides everything and resets the
 * timer. StartGame reveals the copy, starts the timer and shows the first symbol. While the timer
 * runs, Update moves ShownSymbol forward as each equal time slot ends and back to 0 when the timer
 * wraps.
 */
using UnityEngine;
using System.Collections.Generic;

public class SymbolController : MonoBehaviour
{
    [SerializeField]
    private Timer m_timer;

    [SerializeField]
    private List<GameObject> m_objects = new List<GameObject>();

    [SerializeField]
    private int m_selectedObject;

    [SerializeField]
    private int m_shownObject;

    [SerializeField]    
    private Transform m_selectedSymbolAnchor;

    [SerializeField]
    private GameObject m_selectedSymbolObject;

    [SerializeField]
    private AudioClip m_change;

    public int SelectedSymbol
    {
        get
        {
            return m_selectedObject;
        }

        private set
        {
            m_selectedObject = value;
            
            if(OnChangeSymbol != null)
            {
                OnChangeSymbol(value);
            }
        }
    }

    public System.Action<int> OnChangeSymbol;

    public int ShownSymbol
    {
        get
        {
            return m_shownObject;
        }

        private set
        {
            Debug.Log("ShownSymbol Changed: " + value);
            // Setting the current value again does nothing, so the sound plays only on a real
            // change. A value of -1 matches no index and hides every object.
            if (m_shownObject != value)
            {
                m_shownObject = value;
                for (int i = 0; i < m_objects.Count; ++i)
                {
                    m_objects[i].SetActive(m_shownObject == i);
                }
                GetComponent<AudioSource>().PlayOneShot(m_change, GameManager.m_sfx);
            }
        }
    }

    void Awake()
    {
        if (m_timer)
        {
            // The timer is set to loop so Update can wrap back to the first symbol.
            m_timer.IsLooping = true;
        }
        Reset();
    }

    public bool SelectedSymbolShown
    {
        get
        {
            return m_selectedSymbolObject.activeSelf;
        }

        set
        {
            m_selectedSymbolObject.gameObject.SetActive(value);
        }
    }
        
    public void Reset()
    {
        Randomise();
        ShownSymbol = -1;
        SelectedSymbolShown = false;
        m_timer.Reset();
    }

    public void StartGame()
    {
        SelectedSymbolShown = true;
        m_timer.StartTimer();
        ShownSymbol = 0;
    }

    public void StopGame()
    {
        m_timer.StopTimer();
    }
    
    public void Randomise()
    {      
        Shuffle();
        // Takes a random fraction from 0.25 to 0.75 of the count and rounds it. With 8 symbols the
        // index is 2 to 6, so the chosen symbol is never near either end of the order.
        SelectedSymbol = Mathf.RoundToInt(Random.Range(0.25f, 0.75f) * m_objects.Count);
        UpdateSelectedSymbolUI(SelectedSymbol);
    }

    /// <summary>
    /// Shuffles the symbol objects in place by swapping each with a random one
    /// </summary>
    private void Shuffle()
    {    
	    // perform randomisation algorithm
	    for(var i = 0; i < m_objects.Count; ++i)
        {
		    // generate random index
		    var randIndex = Random.Range(0, m_objects.Count);
		    // store the randomised value
		    var temp = m_objects[i];
		    // assign the randomised value to the unrandomised index
		    m_objects[i] = m_objects[randIndex];
		    // assign the unrandomised value to the randomised index
		    m_objects[randIndex] = temp;		
	    }

        // Shows the first symbol of the new order. Reset then overrides this with -1.
        ShownSymbol = 0;

        m_timer.Reset();
    }   

    private void UpdateSelectedSymbolUI(int p_symbol)
    {
        if (m_selectedSymbolObject)
        {
            // The old copy is destroyed before a new one is made, so only one copy sits at the
            // anchor.
            Destroy(m_selectedSymbolObject);
        }

        // The copy comes from the shuffled list, so it matches the symbol that appears at slot
        // p_symbol of the cycle.
        m_selectedSymbolObject = Instantiate(m_objects[p_symbol]);
        m_selectedSymbolObject.transform.SetParent(m_selectedSymbolAnchor);
        m_selectedSymbolObject.transform.localPosition = Vector3.zero;
        // Local position and scale are reset after parenting so the copy sits centred on the
        // anchor at its own size.
        m_selectedSymbolObject.transform.localScale = Vector3.one;
    }

	void Update ()
    {
        if (m_timer.IsRunning)
        {
            int shownObject = m_shownObject;
            for(int i = 0; i < m_objects.Count; ++i)
            {
                // Walks forward from the current symbol. Each slot whose end has passed advances
                // ShownSymbol by one, so a long frame can skip several symbols, and the loop stops
                // at the first slot still running.
                int index = (shownObject + i) % m_objects.Count;
                
                Debug.Log("shown: " + shownObject + " + i: " + i + " = index: "+ index + " TimeStart: " + TimeStart(index) + " TimeEnd: " + TimeEnd(index));
                
                if(index < m_objects.Count - 1)
                {
                    if(TimeEnd(index) < m_timer.TimeElapsed)
                    {
                        ShownSymbol = index + 1;                         
                    }
                    else
                    {
                        break;
                    }                  
                }
                else
                {
                    // The last slot has no next symbol. Once the looping timer restarts and
                    // elapsed time is below the last slot's start, the display returns to 0.
                    if(m_timer.TimeElapsed < TimeStart(index))
                    {
                        ShownSymbol = 0;
                    }
                    else
                    {                        
                        break;
                    }
                }
            }
        }
    }

    public float TimeStart(int p_selectedObject)
    {
        // Slots are equal: with 4 symbols over a 2 s duration, symbol 1 starts at 0.5 s.
        return (float)p_selectedObject / m_objects.Count * m_timer.Duration;
    }

    public float TimeEnd(int p_selectedObject)
    {
        // Each slot ends 0.01 s before the next one starts, so symbol 1 of 4 over 2 s ends at 0.99
        // s.
        return TimeStart(p_selectedObject) + (1.0f / m_objects.Count) * m_timer.Duration - 0.01f;        
    }
}
