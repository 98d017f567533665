/*
 * Cycles a UI Text through the titles, pairing each with the font at the same index, and sets fade
 * triggers on this object's Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleChanger : MonoBehaviour {

    public string[] titles;
    /// <summary>
    /// Indexed with titles, so it needs at least as many entries.
    /// </summary>
    public Font[] respectiveFonts;
    public Text textElement;
    private int current;
    private Animator animator;


    public void showNextTitle()
    {

        textElement.text = titles[current];
        textElement.font = respectiveFonts[current];
        // Wraps after the last title; with three titles the order is 0, 1, 2, 0.
        if (current == titles.Length - 1)
        {
            current = 0;
        }
        else
        {
            current++;
        }
    }

    public void fadeOut()
    {
        // Looks up the Animator if it is still unset.
        if (animator == null)
            animator = GetComponent<Animator>();
        animator.SetTrigger("fadeout");
    }

    // Use this for initialization
    void Start () {
        showNextTitle();

        animator = GetComponent<Animator>();

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnEnable()
    {

        animator = GetComponent<Animator>();

    }

    public void fadeIn()
    {
        if (animator == null)
            animator = GetComponent<Animator>();
        animator.SetTrigger("fadein");
    }

}
