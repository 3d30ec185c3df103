/*
 * Title menu with three choices. Holding up or down moves the selection, and a confirm key sets
 * the flag for the chosen entry, which stays set until resetFlag.
 */
namespace HamaguriBomber
{
	internal class Title
	{
		private enum Pointer : byte
		{
			Start,
			Help,
			Exit
		}


		private int ptr;
		private bool gameStartFlag;
		private bool gameEndFlag;
		private bool gameExplainFlag;

		public Title()
		{
			ptr = 0;
			gameStartFlag = false;
			gameEndFlag = false;
			gameExplainFlag = false;
		}

		public void teriyaki(Hamaguribomber.Keyboard k)
		{
			// Fires on frames 1, 31, 61 and so on of a hold.
			if ((k.key[208]) % 30 == 1)
			{
				ptr = (ptr + 1) % 3;
			}
			if ((k.key[200]) % 30 == 1)
			{
				// Adding 2 mod 3 steps back one place, so moving up from 0 reaches 2.
				ptr = (ptr + 2) % 3;
			}
			// Both confirm keys map ptr the same way: 0 start, 1 help, 2 exit.
			if (k.key[28] == 1)
			{
				switch (ptr)
				{
					case 0:
						gameStartFlag = true;
						break;
					case 1:
						gameExplainFlag = true;
						break;
					case 2:
						gameEndFlag = true;
						break;
				}
			}
			else if (k.key[44] == 1)
			{
				switch (ptr)
				{
					case 0:
						gameStartFlag = true;
						break;
					case 1:
						gameExplainFlag = true;
						break;
					case 2:
						gameEndFlag = true;
						break;
				}
			}
		}

		public bool GameStartFlag()
		{
			return gameStartFlag;
		}

		public bool GameExplainFlag()
		{
			return gameExplainFlag;
		}

		public bool GameEndFlag()
		{
			return gameEndFlag;
		}

		public void resetFlag()
		{
			gameStartFlag = false;
			gameExplainFlag = false;
			gameEndFlag = false;
		}

		public int getPer()
		{
			return ptr;
		}
	}
}
