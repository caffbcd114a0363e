using UnityEngine;

public class BloodYellow : MonoBehaviour {
    UIBasicSprite sprite;
    public UIBasicSprite other_sprite;
    public UISlider m_UISlider;
    public float maxValue;//数值

	// Use this for initialization
	void Start () {
        sprite = GetComponent<UIBasicSprite>();
        maxValue = other_sprite.width;
	}
	
	// Update is called once per frame
	void Update () {
        // Closes 1% of the gap each frame, so the bar trails the real health value. Its speed
        // depends on frame rate. Rounded toward the target, so a step of less than a pixel
        // still moves the bar.
        float target = m_UISlider.value * maxValue;
        float width = Mathf.Lerp(sprite.width, target, 0.01f);
        sprite.width = sprite.width < (int)target ? Mathf.CeilToInt(width) : (int)width;

        // Hidden at 10 px or less so a thin sliver never shows.
        if (sprite.width <=10)
            sprite.enabled = false;
        else
            sprite.enabled = true;
	}

}
