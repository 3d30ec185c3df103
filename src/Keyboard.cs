/*
 * Keeps, for each of 256 key codes, how many frames in a row the key has been held, so a count of
 * 1 marks the first frame of a press.
 */
namespace Hamaguribomber
{
	class Keyboard
	{
		private bool keyControlFlag;

		public int[] key = new int[256];


		public Keyboard()
		{
			keyControlFlag = true;
		}

		public int UpdateKey()
		{
			byte[] Buf = new byte[256];
			DxLibDLL.DX.GetHitKeyStateAll(out Buf[0]);
			for (int i = 0; i < (sizeof(byte) * 256); i++)
			{
				if (Buf[i] != 0)
				{
					key[i]++;
				}
				else
				{
					key[i] = 0;
				}
			}
			return 0;
		}

		public bool checkKeyControl()
		{
			return keyControlFlag;
		}

	}
}
