using System;
using UnityEngine;

/// <summary>
/// Watches the touches for a pinch: two fingers down that close in on each other by
/// pinchDistance (a share of the screen height) raise Pinched, once until a finger lifts.
/// </summary>
public class Touch_gestures : MonoBehaviour
{
	private static Touch_gestures m_component;

	public float pinchDistance = 0.1f;

	public event Action<object> Pinched;

	private float startGap;
	private bool tracking;
	private bool pinched;

	public static Touch_gestures comp
	{
		get { return m_component; }
	}

	void Awake()
	{
		m_component = this;
	}

	void OnDestroy()
	{
		m_component = null;
	}

	void Update()
	{
		if (Input.touchCount < 2)
		{
			tracking = false;
			return;
		}

		Touch a = Input.GetTouch(0);
		Touch b = Input.GetTouch(1);
		float gap = Vector2.Distance(a.position, b.position);

		// A finger going down (again) starts a new gesture, measured from this gap.
		if (!tracking || a.phase == TouchPhase.Began || b.phase == TouchPhase.Began)
		{
			tracking = true;
			pinched = false;
			startGap = gap;
			return;
		}

		if (!pinched && startGap - gap > pinchDistance * Screen.height)
		{
			pinched = true;
			if (Pinched != null)
			{
				Pinched(this);
			}
		}
	}
}
