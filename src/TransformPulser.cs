using UnityEngine;

/// <summary>
/// While active, pulses the transform's scale around its starting scale; inactive, it rests at
/// that scale.
/// </summary>
public class TransformPulser : MonoBehaviour
{
	public bool IsActive = true;
	public float Amplitude = 0.1f;
	public float Frequency = 1f;

	private Vector3 initialScale;
	private float time;

	void Awake()
	{
		initialScale = transform.localScale;
	}

	void Update()
	{
		if (!IsActive)
		{
			time = 0;
			transform.localScale = initialScale;
			return;
		}

		time += Time.deltaTime;
		transform.localScale = initialScale * (1 + Amplitude * Mathf.Sin(time * Frequency * 2 * Mathf.PI));
	}
}
