using UnityEngine;

/// <summary>
/// While active, pulses the sprite colour's alpha around its starting alpha; made inactive, it
/// rests once at that alpha and then leaves the colour alone (a fade may take it).
/// </summary>
public class ColorPulser : MonoBehaviour
{
	public bool IsActive = true;
	public float Amplitude = 0.3f;
	public float Frequency = 1f;

	private tk2dBaseSprite sprite;
	private float initialAlpha;
	private float time;
	private bool pulsing;

	void Awake()
	{
		sprite = GetComponent<tk2dBaseSprite>();
		initialAlpha = sprite.color.a;
	}

	void Update()
	{
		if (!IsActive)
		{
			if (pulsing)
				SetAlpha(initialAlpha);
			pulsing = false;
			time = 0;
			return;
		}

		pulsing = true;
		time += Time.deltaTime;
		SetAlpha(initialAlpha * (1 + Amplitude * Mathf.Sin(time * Frequency * 2 * Mathf.PI)));
	}

	private void SetAlpha(float alpha)
	{
		var color = sprite.color;
		color.a = alpha;
		sprite.color = color;
	}
}
