using UnityEngine;

public class LifeBarEnemy : MonoBehaviour {
	
	//Necessary components of the LifeBar and the animation
	private TweenAlpha alphatween;
	public UISlider lifebar;
	
	//Own definitions and variables
	private int maxHealth = 100;
	private int currentHealth = 100;
	
	//Should the healtbar start to display
	private bool start;

	private void Awake()
	{
		alphatween = GetComponent<TweenAlpha>();
	}
	void Start () 
	{
		lifebar.value = 1.0f;
	}
	
	void Update () 
	{
		// Until BeginLifeBar is called the bar stays at the full value set in Start.
		if(start)
		{
			// Float division; e.g. 30 of 120 gives 0.25. A maxHealth of zero yields infinity or
			// NaN.
			float x = (float)currentHealth / (float)maxHealth;
	        if (x < 0.0f)
	        {
	            x = 0.0f;
	        }
	        lifebar.value = x > 1.0f ? 1.0f : x;	
		}
	}
	
	//Sets the maximum health of the enemy this healthbar belongs to
	public void setMaxHealth(int max)
	{
		maxHealth = max;
	}
	
	//Sets the current health of the enemy the enemy this healthbar belongs to
	//So, the health display is updated
	public void setCurrentHealth(int current)
	{
		currentHealth = current;
		// Rewinding before playing restarts the flash on every change, even mid-fade.
		alphatween.ResetToBeginning();
		alphatween.PlayForward();
	}
	
	//Starts health diplay
	public void BeginLifeBar()
	{
		start = true;
	}
}
