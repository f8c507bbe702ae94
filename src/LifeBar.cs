using UnityEngine;

public class LifeBar : MonoBehaviour {
	
	//Reference to a Slider and a score label, which are generated over NGUI
    public UISlider lifebar;
	public UILabel score;

    // Use this for initialization
    void Start ()
    {
	
	}
	// Update is called once per frame
	void Update ()
    {	
		// Health is treated as a 0 to 100 scale; e.g. 150 shows a full bar, -20 an empty one.
		float x = GameControl.control.currentHealth / 100.0f;
        if (x < 0.0f)
        {
            x = 0.0f;
        }
        lifebar.value = x > 1.0f ? 1.0f : x;

		// The score label is rewritten every frame.
		score.text = GameControl.control.currentscore.ToString();
    }

}
