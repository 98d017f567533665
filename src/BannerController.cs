/*
 * Plays banner animations by setting triggers on the sibling Animator and plays clips through its
 * AudioSource. It also passes the end of the start banner on to listeners of startBannerEnded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BannerController : MonoBehaviour {

    AudioSource audioSource;
    Animator animator;

    public UnityEvent startBannerEnded;
    // Use this for initialization
    void Start () {
        audioSource = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
    }
	
    public void showStartBanner()
    {
        // Fetches the Animator here as well, so a call that arrives before Start has run still
        // finds it.
        if(animator == null)
        {
            animator = GetComponent<Animator>();
        }
        animator.SetTrigger("FightStart");
    }

    public void showSmackBanner()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        animator.SetTrigger("showbanner");
    }

    public void playSound(AudioClip audioClip)
    {
        print("Played " + audioClip.name);
        GameUtils.playSound(audioClip, audioSource);
    }

    public void startBannerEnd()
    {
        print("Start Banner Ended");
        startBannerEnded.Invoke();
    }
}
