/*
 * Strike volume under a fighter: when it overlaps a fighter-tagged collider while its owning
 * fighter is attacking, it passes the owner's current move and this collider's damage to the
 * struck fighter.
 */
using UnityEngine;

public class HitCollider : MonoBehaviour {
	
	public string punchName;
	public float damage;
	private Fighter owner;
	private bool singlePlayer;
	private FighterSP ownerSP;
	
	
	void Start () {
		// The mode and owner are read only once, here, so OnTriggerEnter relies on Start having
		// already run.
		singlePlayer = GameType.s_Instance.isSinglePlayer();
		if(!singlePlayer)
			owner = GetComponentInParent<Fighter>();
		else
			ownerSP = GetComponentInParent<FighterSP>();
	}
	
	void OnTriggerEnter(Collider other){
		if(other.CompareTag("enemy") || other.CompareTag("player")){
		
			if(!singlePlayer)
			{	
				if(owner.attacking)
				{
					Fighter enemy = other.gameObject.GetComponent<Fighter>();
					enemy.receiveDamage(owner.currentMove, damage,owner.transform.name);
					Debug.Log("HitCollider Hit " + enemy + " with " + owner.currentMove.ToString());
				}
			}
			else
			{	
				if(ownerSP.attacking)
				{
					FighterSP enemy = other.gameObject.GetComponent<FighterSP>();
					enemy.receiveDamage(ownerSP.currentMove,damage);
					Debug.Log("HitCollider Hit " + enemy + " with " + ownerSP.currentMove.ToString());
				}
			}
		}

	}

}
