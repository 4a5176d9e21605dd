using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// A fresh scene for each test, played through the start's driver, with player prefs in a folder of its own.
/// </summary>
static class Play
{
	public static GameDriver NewScene()
	{
		return NewScene(Directory.CreateTempSubdirectory("freekick-prefs").FullName);
	}

	public static GameDriver NewScene(string prefsFolder)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.Folder = prefsFolder;
		return GameDriver.Start(false);
	}
}
