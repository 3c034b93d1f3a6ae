using Assets.Scripts.Model;

/// <summary>
/// One text of a tutorial balloon: shown above the Target character, for Timeout seconds (0
/// waits for a tap).
/// </summary>
[System.Serializable]
public class BalloonEntry
{
	public float Timeout;
	public Weights Target;
	public string LocalizationKey;
}
