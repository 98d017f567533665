/*
 * Animator state behaviour that, on entering its state, takes the fighter out of rifle mode and
 * hides the gun UI. GameType decides whether it uses Fighter (multiplayer) or FighterSP (single
 * player), and it caches that component on first entry. When soundEffect is non-empty, it first
 * plays one random clip from it.
 */
using UnityEngine;

public class ExitRifleMode : StateMachineBehaviour {
    protected Fighter fighter;
    protected FighterSP fighterSP;
    public AudioClip[] soundEffect;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!GameType.s_Instance.isSinglePlayer())
        {
            if (fighter == null)
            {
                fighter = animator.gameObject.GetComponent<Fighter>();
            }

            if (soundEffect.Length > 0)
            {
                //randomly select sound effect to be played
                int selectSound = Random.Range(0, soundEffect.Length);
                // The int overload of Random.Range excludes its upper bound, so three clips give
                // an index of 0, 1 or 2.
                fighter.playSound(soundEffect[selectSound]);

            }

            fighter.exitRifleMode();
        }
        else
        {
            if (fighterSP == null)
            {
                fighterSP = animator.gameObject.GetComponent<FighterSP>();
            }

            if (soundEffect.Length > 0)
            {
                //randomly select sound effect to be played
                int selectSound = Random.Range(0, soundEffect.Length);
                fighterSP.playSound(soundEffect[selectSound]);

            }

            fighterSP.exitRifleMode();


            Debug.Log("ExitRifleMode : Changed animator controller to normal.");
        }
        ElvaroUIController.s_instance.hideGunUI();
    }
}
