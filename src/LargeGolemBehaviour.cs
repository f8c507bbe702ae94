/*
 * Drives a large golem that alternates between standing and patrolling around its start point
 * until a forward raycast spots the player; after that it stays engaged with that player. While
 * engaged it turns to face the player, walks toward it until within attack distance or stopped at
 * a golemborder trigger, and swings every attackrate seconds. Damage drains health and the life
 * bar. At zero it plays the die animation and adds score and a kill statistic, and Update hides
 * the object 0.8 seconds later.
 */
using UnityEngine;

public class LargeGolemBehaviour : MonoBehaviour
    {
	
	
	public float walkradius = 10.0f;
	public float actiontime = 7.0f;
	public float detectEnemyDistance = 7.0f;
	private Animator anim;
	
	public bool isfacingright = true;
	
	private bool isIdleActionIdle = true;
	
	public float attackrate = 4.0f;
	public float maxAttackDistance = 1.0f;
	
	private GameObject identifiedplayer;
	private Vector3 startposition;
	private CharacterControl player;
	
	private float movement = 0.025f;
	public int Damage = 20;
	
	public int Health = 240;
	private bool isDead;
	private LifeBarEnemy lifebar;
	private bool isEngagedWithPlayer;
	
	private float elapsedTime;
	private float elapsedDieTime;
	private bool atborder;
	
	// Use this for initialization
	void Start () {
	
		lifebar = GetComponentInChildren<LifeBarEnemy>();
		lifebar.setMaxHealth(Health);
		lifebar.setCurrentHealth(Health);
		lifebar.BeginLifeBar();
		
		anim = GetComponent<Animator>();
		
		startposition = transform.position;
		
		if(isfacingright==false)
		{
			Flip();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isDead)
		{
			// The death timer runs before the pause check, so it keeps counting while the game is
			// paused.
			elapsedDieTime+=Time.deltaTime;
			if(elapsedDieTime>0.8f)
			{
				gameObject.SetActive(false);	
			}	
		}
		else
		{
		
			if(GameControl.control.isPaused)
			{
				return;	
			}
			
			if(isEngagedWithPlayer==false)
			{
				// elapsedTime times idle-action switches here and attack intervals once engaged,
				// so time counted here carries over into the attack timer.
				elapsedTime+=Time.deltaTime;
				if(elapsedTime>actiontime)
				{
					ChangeIdleAction();
					elapsedTime = 0.0f;
				}
				else
				{
					MaintainIdleAction();
				}
				
				float s  = isfacingright==true ? 3f : -3f;
				// The ray starts 3 units ahead in the facing direction and 3 below the pivot, then
				// runs detectEnemyDistance along the facing direction, so only a player in front
				// is seen.
				RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x+s,transform.position.y - 3f),new Vector2(isfacingright==true? 1 : -1, 0),detectEnemyDistance);  
				if(hit==true && hit.collider.gameObject.tag == "Player")
				{
					Debug.Log("hit player");
					identifiedplayer = hit.collider.gameObject;	
					isEngagedWithPlayer = true;
					player = identifiedplayer.GetComponent<CharacterControl>();
					
				}
				
				
			}
			else
			{
				//at this point we know the player
				//first determine if we need to switch direction		
				float d = transform.position.x - identifiedplayer.transform.position.x;
				if(d>0 && isfacingright==true || d<0 && isfacingright==false)
				{
					isfacingright = !isfacingright;
					Flip();
				}
				
				//now we can safely walk to it
				
				if((isfacingright==true ? -1 : 1)*d > maxAttackDistance && atborder==false)
				{
					
					// d is golem x minus player x, and the signed product is the gap ahead of the
					// golem. For example, a golem at 10 facing right with the player at 13 gives
					// 3, above the default 1.0, so it keeps walking 0.025 units per frame.
					anim.SetTrigger("walk");
					transform.position = new Vector3(transform.position.x+ ((isfacingright==true ?1f : -1f)*movement), transform.position.y, transform.position.z);
				}
				else
				{
					elapsedTime +=Time.deltaTime;
					if(elapsedTime>attackrate)
					{
						//attack;
						anim.ResetTrigger("walk");
						anim.ResetTrigger("idle");
						anim.SetTrigger("attack");
						// Damage lands only when the gap is strictly below maxAttackDistance; at
						// exactly that distance the animation plays without hurting the player.
						if((isfacingright==true ? -1 : 1)*d < maxAttackDistance)
						{
							player.TakeDamage(Damage);	
						}
						elapsedTime = 0.0f;
					}
					else
					{
						anim.ResetTrigger("attack");
					}
					
					
				}
				
				
			}
		}
		
	}
	
	void MaintainIdleAction()
	{	
		
		if(isIdleActionIdle==true)
		{
			return;	
		}
		
		// At or beyond walkradius from the start the golem turns back, so the patrol stays around
		// the start point.
		if(transform.position.x >= startposition.x + walkradius || transform.position.x <= startposition.x - walkradius)
		{
			//needs to flip;
			isfacingright = !isfacingright;
			Flip();
		}
		
		transform.position = new Vector3(transform.position.x+ ((isfacingright==true ?1f : -1f)*movement), transform.position.y, transform.position.z);
		
	}
	
	void ChangeIdleAction()
	{	
		//if var isIdleActionIdle is true, original state was idle;
		isIdleActionIdle = !isIdleActionIdle;
		
		if(isIdleActionIdle==true)
		{
			anim.SetTrigger("idle");
		}
		else
		{
			anim.SetTrigger("walk");
		}	
		
	}
	
	
	void OnTriggerEnter2D(Collider2D other)
	{
		
		if(isDead==false)
		{
		
			if(isEngagedWithPlayer==true && other.gameObject.tag=="golemborder")
			{			
				// Only counts while engaged; the flag halts walking toward the player until Flip
				// clears it on the next turn.
				atborder = true;
			}
			else
			{
				
			}
		}	
	}
			
	void Flip(){
		
		if(atborder==true)
		{
			atborder = false;	
		}
		
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;	
	}
	
	
	void OnCollisionEnter2D(Collision2D collision)
		{
		
		Collider2D other = collision.collider;
		
		float distance = (transform.position - other.gameObject.transform.position).y;
			if(distance < -2f)
			{
			}
	}
	
	
	public void TakeDamage(int damage)
	{
		if(isDead==false)
		{
			
			Health-=damage;
			lifebar.setCurrentHealth(Health);
			if(Health <= 0)
			{
				anim.SetTrigger("die");	
				Health = 0;
				isDead = true;
				
				GameControl.control.currentscore += 1352;
				GameControl.control.stats.LargeGolemsKilled++;
				GameControl.control.SaveStats();
			}
		}
	}
	
}
