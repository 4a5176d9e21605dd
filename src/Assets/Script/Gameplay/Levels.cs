using UnityEngine;
using System;

/// <summary>
/// An inclusive level range. Parse turns open brackets into inclusive bounds.
/// </summary>
public class Levels
{
	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="startLevel">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <param name="endLevel">
	/// A <see cref="System.Int32"/>
	/// </param>
	public Levels (int startLevel, int endLevel)
	{
		this.StartLevel = startLevel;
		this.EndLevel = endLevel;
	}
	
	/// <summary>
	/// The start level.
	/// </summary>
	/// <value>
	/// The start level.
	/// </value>
	public int StartLevel {get;protected set;}
	
	/// <summary>
	/// The end level.
	/// </summary>
	/// <value>
	/// The end level.
	/// </value>
	public int EndLevel {get;protected set;}
	
	/// <summary>
	/// Determines whether the specified level is in the range.
	/// </summary>
	/// <returns>
	/// <c>true</c> if the specified level is in the range; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='currentLevel'>
	/// The level to check.
	/// </param>
	public bool IsInLevel(int currentLevel)
	{
		// Both ends are inclusive. A range with StartLevel above EndLevel matches no level.
		return (currentLevel >= this.StartLevel && (currentLevel <= this.EndLevel) );
	}
	
	/// <summary>
	/// Parse the level str from xml.
	/// The str must confirm the format of [startLevel,endLevel]
	/// like [1,5] which depicts it will hold valid from 1 to 5.
	/// A "(" or ")" bracket excludes the corresponding boundary level,
	/// so "(1,5]" holds valid from 2 to 5.
	/// </summary>
	/// <param name="levels">
	/// A <see cref="System.String"/>
	/// </param>
	public static Levels Parse(string levelsOriginal)
	{
		int startLevel = 0;
		int endLevel = 0;
		
		// Spaces and tabs anywhere are dropped, so "[ 1 , 5 ]" parses; line breaks are not
		// removed.
		string levels = levelsOriginal.Replace(" ",string.Empty);
		levels = levels.Replace("\t",string.Empty);
		
		// An empty string, as from a missing attribute, fails here.
		if(! (levels.StartsWith("(")  || levels.StartsWith("["))  )
		{
			throw new LevelsParseException("\"" + levels + "\" - this string must start with \"(\" or \"[\" character");
		}
		
		if(! (levels.EndsWith(")")  || levels.EndsWith("]"))  )
		{
			throw new LevelsParseException("\"" + levels + "\" - this string must end with \")\" or \"] \" character");
		}
		
		string startChar = levels.Substring(0,1);
		if(startChar.Equals("("))
		{
			// Open brackets move the bound inward after parsing: "(1,5)" becomes levels 2 to 4.
			startLevel = 1;
		}
		
		levels = levels.Substring(1);
		
		string lastChar = levels.Substring(levels.Length - 1 , 1);
		if(lastChar.Equals(")"))
		{
			endLevel = -1;
		}
		
		levels = levels.Substring(0 , levels.Length - 1);
		
		string[] levelArr = levels.Split(new char[]{','});
		
		// Rejects both "[]" and "[1,5,9]".
		if(levelArr.Length != 2)
		{
			throw new LevelsParseException("\"" + levels + "\" - must be seperated one comma(,)");
		}
		
		try
		{
			startLevel += int.Parse(levelArr[0]);
		}
		catch(Exception)
		{
			throw new LevelsParseException("\"" + levelArr[0] + "\" in \"" + levelsOriginal + "\" is not an integer");
		}
		
		try
		{
			endLevel += int.Parse(levelArr[1]);
		}
		catch(Exception)
		{
			throw new LevelsParseException("\"" + levelArr[1] + "\" in \"" + levelsOriginal + "\" is not an integer");
		}
		
		// There is no check that the start is at most the end.
		return new Levels(startLevel , endLevel);
	}
}
