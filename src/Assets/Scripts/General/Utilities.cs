using UnityEngine;

public static class Utilities {

	/// <summary>
	/// Minutes, seconds and hundredths of a second, two digits each: "01:01:50".
	/// </summary>
	public static string GetFormatedTimeString(float seconds)
	{
		int hundredths = (int)(seconds * 100f);

		return string.Format("{0:00}:{1:00}:{2:00}", hundredths / 6000, (hundredths / 100) % 60, hundredths % 100);
	}

	/// <summary>
	/// Turns the transform towards the camera.
	/// </summary>
	public static void BillboardMe(Transform transform)
	{
		transform.LookAt(CameraAnimation.Instance.transform.position);
	}
}
