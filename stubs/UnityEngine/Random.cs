// Stand-in for Unity's Random, not the real engine.
using System;

namespace UnityEngine
{
	public sealed class Random
	{
		static int currentSeed = Environment.TickCount;
		static System.Random generator = new System.Random(currentSeed);

		// Setting the seed restarts the sequence.
		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		// In [0, 1], both ends included.
		public static float value
		{
			get { return (float)(generator.Next() / (double)(int.MaxValue - 1)); }
		}
	}
}
