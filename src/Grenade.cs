/*
 * When it hits an object tagged player or enemy, the grenade applies its time or dance effect to
 * that fighter. It uses the single-player or multiplayer fighter component depending on the game
 * mode, places a pooled hit effect at the impact point, and returns itself to the pool. Collisions
 * with anything else leave it in play.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{	
	public enum GrenadeType {SLOWMO,FASTMO,DANCER};	
	public GameObject hitEffect;
	public GrenadeType grenadeType;
	
	public  void OnCollisionEnter(Collision other)
	{
		if(other.transform.tag =="player" || other.transform.tag =="enemy")
		{
			if(GameType.s_Instance.isSinglePlayer())
				doAction(other.gameObject.GetComponent<FighterSP>());
			else
				doAction(other.gameObject.GetComponent<Fighter>());
			// The effect is fetched from the pool by name rather than taken from the hitEffect
			// field.
			GameObject explosion = ObjectPool.instance.GetObjectForType("HitEffect", false);
			explosion.transform.position = transform.position;
			ObjectPool.instance.PoolObject(gameObject);
		}
	}
	
	void doAction(FighterSP obj)
	{
		switch(grenadeType)
		{
		case GrenadeType.SLOWMO:
			obj.startSlowMo();
			break;
		case GrenadeType.FASTMO:
			obj.startFastMo();
			break;
		case GrenadeType.DANCER:
			obj.startDance();
			break;
		}
	}
	
	
	void doAction(Fighter obj)
	{
		switch(grenadeType)
		{
		case GrenadeType.SLOWMO:
			obj.startSlowMo();
			break;
		case GrenadeType.FASTMO:
			obj.startFastMo();
			break;
		case GrenadeType.DANCER:
			obj.startDance();
			break;
		}
	}
	
	void Start ()
	{		
	}
	
	void Update ()
	{
	}
}
