/*
 * Keeps one persistent object that makes a game-time ticker TweenNano's default and advances it
 * every physics step. Later copies deactivate themselves.
 */
using UnityEngine;
using Greensock.Core;
using Assets.Scripts.Managers;

public class TweenerControler : MonoBehaviour {

	static UnityTicker ticker;

	public static TweenerControler Instance {get; private set;}

	void Awake()
	{
		if(Instance != null)
		{
			gameObject.SetActive(false);
			return;
		}

		Instance = this;
		ticker = new UnityTicker();
		Greensock.TweenNano.defaultTicker = ticker;
		DontDestroyOnLoad(this);
	}

	void FixedUpdate()
	{
		ticker.Update();
	}
}
