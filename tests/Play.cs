using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit.Sdk;

/// <summary>
/// A fresh scene for each test, played through the start's driver, with player prefs in a folder of its own.
/// </summary>
static class Play
{
	/// <summary>
	/// Internal so the attribute can delete them once a test ends.
	/// </summary>
	internal static readonly List<string> prefsFolders = new List<string>();

	public static GameDriver NewScene(bool freeMode = false)
	{
		// A new folder per scene, so no test reads another's prefs.
		string prefsFolder = Directory.CreateTempSubdirectory("freekick-prefs").FullName;
		prefsFolders.Add(prefsFolder);
		return NewScene(prefsFolder, freeMode);
	}

	// The game started again on the player prefs kept in that folder.
	public static GameDriver NewScene(string prefsFolder, bool freeMode = false)
	{
		// Number text then never follows the machine's locale. WithCommaDecimals overrides it for
		// one action.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.Folder = prefsFolder;
		return GameDriver.Start(freeMode);
	}

	// Runs the action on a device whose locale writes decimals with a comma.
	public static void WithCommaDecimals(Action action)
	{
		CultureInfo commaDecimals = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		commaDecimals.NumberFormat.NumberDecimalSeparator = ",";
		// The group separator is set apart from the comma so the two are never confused.
		commaDecimals.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = commaDecimals;
		try
		{
			action();
		}
		finally
		{
			// Restored even when the action throws.
			CultureInfo.CurrentCulture = before;
		}
	}
}

/// <summary>
/// Deletes the player prefs folders of a test when it ends.
/// </summary>
class DeletePrefsFoldersAttribute : BeforeAfterTestAttribute
{
	public override void After(MethodInfo methodUnderTest)
	{
		foreach (string prefsFolder in Play.prefsFolders)
		{
			Directory.Delete(prefsFolder, true);
		}
		Play.prefsFolders.Clear();
	}
}
