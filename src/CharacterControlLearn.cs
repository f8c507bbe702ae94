using UnityEngine;

/// <summary>
/// The tutorial's player. Each input does nothing until ArrowController accepts it; its use is
/// reported through the LearnTrigger on the same object.
/// </summary>
public class CharacterControlLearn : MonoBehaviour {

	public static bool Canacceptleft, Canacceptright, Canacceptjump, Canacceptdoublejump, Canacceptfire;
	private static bool isDoubleJumpAllowed;

	public GameObject kunai;
	private float speed = 3.0f;
	private float jumpSpeed = 8.0f;
	private float kunaiSpeed = 12.0f;

	private Rigidbody2D body;
	private LearnTrigger trigger;
	private GameObject ground;
	private float facing = 1.0f;
	private bool hasDoubleJumped;
	private int lastJumpFrame;

	// Use this for initialization
	void Start () {
		body = GetComponent<Rigidbody2D>();
		trigger = GetComponent<LearnTrigger>();
	}

	public static void AllowDoubleJump()
	{
		isDoubleJumpAllowed = true;
	}

	public void Left()
	{
		if(Canacceptleft)
		{
			Move(-1.0f);
			trigger.TriggerEvent(Trig.LEFTBUTTONUSED);
		}
	}

	public void Right()
	{
		if(Canacceptright)
		{
			Move(1.0f);
			trigger.TriggerEvent(Trig.RIGHTBUTTONUSED);
		}
	}

	void Move(float direction)
	{
		facing = direction;
		transform.position = new Vector3(transform.position.x + direction*speed*Time.deltaTime, transform.position.y, transform.position.z);
	}

	/// <summary>
	/// Called every frame while the button is held; a jump in the air needs a fresh press.
	/// </summary>
	public void Jump()
	{
		bool isNewPress = Time.frameCount > lastJumpFrame + 1;
		lastJumpFrame = Time.frameCount;
		if(Canacceptjump && ground != null)
		{
			body.velocity = new Vector2(body.velocity.x, jumpSpeed);
			trigger.TriggerEvent(Trig.JUMPBUTTONUSED);
		}
		else if(Canacceptdoublejump && isDoubleJumpAllowed && ground == null && !hasDoubleJumped && isNewPress)
		{
			hasDoubleJumped = true;
			body.velocity = new Vector2(body.velocity.x, jumpSpeed);
			trigger.TriggerEvent(Trig.DOUBLEJUMPUSED);
		}
	}

	/// <summary>
	/// KunaiBehaviour hides the kunai on a hit, so the one kunai is thrown again once hidden.
	/// </summary>
	public void Fire()
	{
		if(Canacceptfire && !kunai.activeSelf)
		{
			kunai.transform.position = new Vector3(transform.position.x + facing, transform.position.y, transform.position.z);
			kunai.GetComponent<Rigidbody2D>().velocity = new Vector2(facing*kunaiSpeed, 0);
			kunai.SetActive(true);
		}
	}

	// Only what is below her is ground; a wall beside her is not.
	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.transform.position.y < transform.position.y)
		{
			ground = other.gameObject;
			hasDoubleJumped = false;
		}
	}

	void OnCollisionExit2D(Collision2D other)
	{
		if(other.gameObject == ground)
		{
			ground = null;
		}
	}
}
