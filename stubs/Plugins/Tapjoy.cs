// Stand-in for the Tapjoy wrapper: every placement is ready, a shown placement completes on a later frame, the currency balance is 0.
using System;
using UnityEngine;

public class TJManager : MonoBehaviour
{
	public static TJSystem system { get; private set; }

	void Awake()
	{
		system = gameObject.AddComponent<TJSystem>();
	}
}

public class TJSystem : MonoBehaviour
{
	public static event Action<bool, string, int> onCurrencyBalanceReceived;

	public bool isDummy { get { return false; } }
	public bool isRequestingPlacement { get; private set; }

	public void Init()
	{
		Debug.Log("Tapjoy: init");
	}

	public void RequestCurrencyBalance(Action<bool, string, int> onComplete)
	{
		Later.Run(() =>
		{
			if (onCurrencyBalanceReceived != null)
				onCurrencyBalanceReceived(true, "", 0);
			if (onComplete != null)
				onComplete(true, "", 0);
		});
	}

	public void SpendCurrency(int amount)
	{
		Debug.Log("Tapjoy: spend " + amount);
	}

	public bool IsPlacementAvailable(string placement)
	{
		return true;
	}

	public void RequestPlacement(string placement, Action<bool, string> onComplete = null)
	{
		isRequestingPlacement = true;
		Later.Run(() =>
		{
			isRequestingPlacement = false;
			if (onComplete != null)
				onComplete(true, placement);
		});
	}

	// The callback gets the placement's name when it was watched to the end.
	public void ShowPlacement(string placement, Action<string> onComplete)
	{
		Later.Run(() =>
		{
			if (onComplete != null)
				onComplete(placement);
		});
	}
}
