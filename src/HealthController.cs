/*
 * Tracks hit points for a player or enemy object. getHitWithDamage lowers health, clamps it at
 * zero and scales an optional health bar, then plays sounds and animations chosen by the object's
 * tag. A player's death flags its controller dead and reports the health to the HUD. An enemy's
 * death raises onDeath for whatever has subscribed.
 */
using UnityEngine;
using System.Collections;

public class HealthController : MonoBehaviour {
	public float health = 100;
	int hits;


	public AudioClip hitSound;
	public AudioClip DeathSound;
	/// <summary>
	/// Starts as an empty handler, so Invoke needs no check for subscribers.
	/// </summary>
	public System.Action<GameObject> onDeath = (GameObject GO)=>{};
	public float TotalHealth{
		get{
			return totalHealth;
		}
	}
	public enum ObjectType{
		ENEMY,FURNITURE,PLAYER
	}
    float totalHealth;
    public bool canGiveBonus = false;
	public GameObject healthBar;

	public ObjectType characterType;
    public Bonus.BonusType dropType;
    public int dropValue;
    // Use this for initialization
	void Start () {
	    // The starting health becomes the maximum used for the bar ratio and the HUD report.
	    totalHealth = health;
    }
	
	// Update is called once per frame
	void Update () {
	}

    private float TimeToReclaim = 5.0f;

	public void getHitWithDamage(float damage)
    {
        // Once health is zero, further hits are ignored, so the death sounds and onDeath fire only
        // once.
        if (health <= 0)
        {
            return;
        }
        health -= damage;
		if (health < 0) {
			health = 0;		
		}
		if (healthBar != null) {
			// The bar's width is the remaining fraction, e.g. 25 of 100 gives an X scale of 0.25.
			healthBar.transform.localScale = new Vector3 (health / totalHealth, 1, 1);
		}
		if (gameObject.CompareTag (Constants.TANK3D_TAG_PLAYER)) {
				
            if (health > 0) {
				playSound (hitSound);
                    gameObject.GetComponentInChildren<Animator> ().SetTrigger ("GotHit");
				
			} else {
				playSound (hitSound);
				playSound (DeathSound);
                    gameObject.GetComponentInChildren<Controller3DExample>().isDead = true;
                    gameObject.GetComponentInChildren<Animator> ().SetBool ("Attacking", false);
                    gameObject.GetComponentInChildren<Animator> ().SetInteger ("State", 2);
				
				
			}
		FindObjectOfType<HudScript> ().onPlayerHit (health, totalHealth);

		}

		if (gameObject.CompareTag (Constants.TANK3D_TAG_ENEMY)) {
			gameObject.GetComponent<AudioSource> ().Play ();
			if (health > 0) {
				playSound (hitSound);
				StartCoroutine (playHitAnimation ());
			} else {
				playSound (hitSound);
				playSound (DeathSound);
			
				DelayedDestroy ();
			}

		}
    }
	void playSound(AudioClip sound){
		gameObject.GetComponent<AudioSource> ().PlayOneShot (sound);
	}

    void DelayedDestroy()
    {
        onDeath.Invoke(gameObject);
    }

	IEnumerator playHitAnimation()
	{
		// Setting hudOverride pauses AIController's chase and attack logic in Update for the 1.12
		// seconds of the hit reaction.
		gameObject.GetComponent<AIController> ().hudOverride = true;
		gameObject.GetComponent<Animator> ().SetBool ("Attacking", false);
		gameObject.GetComponent<Animator> ().SetTrigger ("GotHit");
		
		yield return new WaitForSeconds (1.12f);
		gameObject.GetComponent<AIController> ().hudOverride = false;
	}
}
