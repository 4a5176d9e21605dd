using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the game as a player would: runs the frames and turns commands into mouse and key input.
/// Screen points are in pixels with the origin at the top left, like the GUI's.
/// </summary>
public class GameDriver
{
	#region Configuration

	public const int SCREEN_WIDTH = 1024;
	public const int SCREEN_HEIGHT = 600;
	public const float FIXED_TIME_STEP = 0.01f;
	public const float DEFAULT_FRAME_RATE = 30f;

	// Long enough for the menu change animation.
	public const float CLICK_SETTLE_TIME = 1.2f;
	public const float SWIPE_TIME = 0.3f;
	// A kick starts when the kicker's foot meets the ball; the shot is judged 3 s into the flight.
	public const float KICK_START_TIME_LIMIT = 1.2f;
	public const float SHOT_TIME_LIMIT = 5f;
	public const float AFTER_SHOT_TIME = 0.2f;
	public const float START_TIME = 0.5f;

	static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	#endregion

	#region Public API

	/// <summary>
	/// Builds the scene (the free edition's when freeMode is set) on a 1024 x 600 screen and runs its first frames.
	/// </summary>
	public static GameDriver Start(bool freeMode)
	{
		Screen.width = SCREEN_WIDTH;
		Screen.height = SCREEN_HEIGHT;
		Time.fixedDeltaTime = FIXED_TIME_STEP;
		SceneBuilder.Build(freeMode);

		GameDriver driver = new GameDriver();
		driver.Wait(START_TIME);
		return driver;
	}

	/// <summary>
	/// One frame, as long as the game's target frame rate makes it.
	/// </summary>
	public float FrameTime
	{
		get
		{
			return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : DEFAULT_FRAME_RATE);
		}
	}

	/// <summary>
	/// Runs one command line and gives back what it prints:
	/// show, click &lt;text or style&gt;, swipe x1 y1 x2 y2 [bend], key &lt;KeyCode&gt;, wait &lt;seconds&gt;, opponent &lt;match data&gt;.
	/// </summary>
	public string Run(string commandLine)
	{
		string line = commandLine.Trim();
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();

		float[] numbers;
		switch (command)
		{
			case "show":
				return Show();
			case "click":
				return Click(argument);
			case "swipe":
				numbers = ParseNumbers(argument);
				if (numbers == null || numbers.Length < 4 || numbers.Length > 5)
				{
					return "usage: swipe x1 y1 x2 y2 [bend]";
				}
				return Swipe(numbers[0], numbers[1], numbers[2], numbers[3], numbers.Length > 4 ? numbers[4] : 0f);
			case "key":
				KeyCode key;
				if (!Enum.TryParse(argument, true, out key))
				{
					return "usage: key <KeyCode>, e.g. key Escape";
				}
				return Key(key);
			case "wait":
				numbers = ParseNumbers(argument);
				if (numbers == null || numbers.Length != 1)
				{
					return "usage: wait <seconds>";
				}
				Wait(numbers[0]);
				return string.Empty;
			case "opponent":
				return Opponent(argument);
			default:
				return "unknown command: " + command;
		}
	}

	/// <summary>
	/// The labels, buttons, toggles and sliders of the last frame, one a line, then the game's state.
	/// </summary>
	public string Show()
	{
		StringBuilder text = new StringBuilder();
		foreach (GUIElementRecord element in GUI.DrawnElements)
		{
			if (element.Kind == "Texture")
			{
				continue;
			}
			Rect r = element.ScreenRect;
			text.AppendLine(string.Format(Invariant, "{0} '{1}' {2} ({3:0.#},{4:0.#},{5:0.#},{6:0.#})",
				element.Kind, element.Text, string.IsNullOrEmpty(element.StyleName) ? "-" : element.StyleName, r.x, r.y, r.width, r.height));
		}
		text.Append(State());
		return text.ToString();
	}

	/// <summary>
	/// Menu, game type, stage, distance, goals, kicks, points, lives, time left and game over.
	/// </summary>
	public string State()
	{
		GameManager gameManager = GameManager.Instance;
		string menu = gameManager.IsInMenuMode ? GameMenuPanels.Instance.CurrentMenu.ToString() : "Playing";
		return string.Format(Invariant,
			"State: menu={0} game={1} stage={2} distance={3:0}m goals={4} kicks={5} points={6} lives={7} time={8:0.0} gameOver={9}",
			menu, gameManager.CurrentGameType, gameManager.GameDifficultyLevel, gameManager.CameraDistance,
			gameManager.NumberOfGoals, gameManager.NumberOfKicks, gameManager.TotalPoints, gameManager.NumberOfLives,
			gameManager.TimeLeft, gameManager.IsGameOver);
	}

	/// <summary>
	/// Presses and releases at the centre of the element drawn last frame with that text or style name,
	/// then lets the menu change run.
	/// </summary>
	public string Click(string textOrStyleName)
	{
		foreach (GUIElementRecord element in GUI.DrawnElements)
		{
			if (element.Text == textOrStyleName || element.StyleName == textOrStyleName)
			{
				Rect r = element.ScreenRect;
				ClickAt(r.x + r.width * 0.5f, r.y + r.height * 0.5f);
				return string.Empty;
			}
		}
		return "nothing drawn with '" + textOrStyleName + "'";
	}

	/// <summary>
	/// Presses and releases at a screen point, then lets the menu change run.
	/// </summary>
	public void ClickAt(float x, float y)
	{
		MoveTo(x, y);
		Input.SetMouseButton(true);
		RunFrame();
		Input.SetMouseButton(false);
		Wait(CLICK_SETTLE_TIME);
	}

	/// <summary>
	/// A finger from (x1, y1) to (x2, y2) over about 0.3 s, bowed sideways by bend pixels at its middle
	/// (to the right of the swipe's direction when positive), then lifted; runs until the shot, if any, is judged.
	/// </summary>
	public string Swipe(float x1, float y1, float x2, float y2, float bend)
	{
		Vector2 start = new Vector2(x1, y1);
		Vector2 end = new Vector2(x2, y2);
		Vector2 along = end - start;
		Vector2 side = new Vector2(-along.y, along.x).normalized * bend;
		// A quadratic curve through the bowed middle point.
		Vector2 control = (start + end) * 0.5f + side * 2f;

		int steps = Math.Max(1, (int)Math.Round(SWIPE_TIME / FrameTime));
		MoveTo(x1, y1);
		Input.SetMouseButton(true);
		RunFrame();
		for (int i = 1; i <= steps; i++)
		{
			float t = (float)i / steps;
			Vector2 point = (1f - t) * (1f - t) * start + 2f * (1f - t) * t * control + t * t * end;
			MoveTo(point.x, point.y);
			RunFrame();
		}
		Input.SetMouseButton(false);
		RunFrame();

		return WaitForShot() ? string.Empty : "no kick";
	}

	/// <summary>
	/// Presses a key (reported in the next frame), then lets the menu change run.
	/// </summary>
	public string Key(KeyCode key)
	{
		Input.PressKey(key);
		Wait(CLICK_SETTLE_TIME);
		return string.Empty;
	}

	/// <summary>
	/// The remote Game Center player plays its turn with that match data; runs until the turn's shot, if any, is judged.
	/// </summary>
	public string Opponent(string matchData)
	{
		// Game Center's callbacks reach the game as messages: an exception is logged and the game goes on.
		try
		{
			GameCenterTurnBasedBinding.PlayRemoteTurn(matchData);
		}
		catch (Exception e)
		{
			Console.Error.WriteLine(e);
		}
		WaitForShot();
		return string.Empty;
	}

	/// <summary>
	/// Runs the frames of that many seconds.
	/// </summary>
	public void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		for (int i = 0; i < frames; i++)
		{
			RunFrame();
		}
	}

	public void RunFrame()
	{
		Engine.RunFrame(FrameTime);
	}

	#endregion

	#region Helpers

	// Numbers separated by spaces; null when one is not a number.
	static float[] ParseNumbers(string text)
	{
		string[] values = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = new float[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			if (!float.TryParse(values[i], NumberStyles.Float, Invariant, out numbers[i]))
			{
				return null;
			}
		}
		return numbers;
	}

	// GUI coordinates (y down from the top) to Unity's mouse coordinates (y up from the bottom).
	static void MoveTo(float x, float y)
	{
		Input.SetMousePosition(new Vector3(x, Screen.height - y, 0f));
	}

	// Waits for a kick to start, then for the shot to be judged; at least as long as a menu change. False when no kick started.
	bool WaitForShot()
	{
		float waited = 0f;
		while (!BallPhysics.Instance.IsInFlight && waited < KICK_START_TIME_LIMIT)
		{
			RunFrame();
			waited += FrameTime;
		}
		if (!BallPhysics.Instance.IsInFlight)
		{
			return false;
		}

		waited = 0f;
		while (BallPhysics.Instance.IsInFlight && waited < SHOT_TIME_LIMIT)
		{
			RunFrame();
			waited += FrameTime;
		}
		Wait(AFTER_SHOT_TIME);
		return true;
	}

	#endregion
}
