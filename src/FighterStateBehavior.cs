/*
 * Animator state behaviour that records which fighter state and move the current animation state
 * stands for. On entry it writes fighterState and fighterMove into Fighter in multiplayer or
 * FighterSP in single player. Before that, it plays a random clip from soundEffect when the array
 * has one. On exit from a TAKEGRAPPLE state it calls grappleEnd on the same component.
 */
using UnityEngine;

public class FighterStateBehavior : StateMachineBehaviour {
    protected Fighter fighter;
    protected FighterSP fighterSP;
    public FighterStates fighterState;
    public FighterMoves fighterMove;
    public AudioClip[] soundEffect;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // The game mode is checked again on every entry, but each component reference is fetched
        // only once and then kept for later entries.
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
                // The upper bound of the int Random.Range is exclusive, so the index always lies
                // inside the array.
                fighter.playSound(soundEffect[selectSound]);

            }

            fighter.currentState = fighterState;
            fighter.currentMove = fighterMove;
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

            fighterSP.currentState = fighterState;
            fighterSP.currentMove = fighterMove;
        }
        
       
    }


    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
      
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Uses the references cached in OnStateEnter, so it depends on entry having run first for
        // this state under the same game mode.
        if (!GameType.s_Instance.isSinglePlayer())
        {
            if (fighterState == FighterStates.TAKEGRAPPLE)
            {
                fighter.grappleEnd();
            }
        }
        else
        {
            if (fighterState == FighterStates.TAKEGRAPPLE)
            {
                fighterSP.grappleEnd();
            }
        }
    }
}
