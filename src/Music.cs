/*
 * Loads the sounds once and starts or stops them through DxLib, keeping their handles in static
 * fields. Looping tracks start only when CheckSoundMem reports them not playing, so calling a play
 * method every frame does not restart them. The static methods use handles the constructor sets,
 * so a Music object must exist before they are called.
 */
using System;
using DxLibDLL;

namespace Hamaguribomber
{
	class Music
	{
		private static int saki;
		private static int ginga;
		private static int evol;
		private static int go;

		private static int picmu;
		private static int hammu;
		public Music()
		{
			saki  = DX.LoadSoundMem("咲の余暇.mp3");
			ginga = DX.LoadSoundMem("銀河鉄道の夜.mp3");
			evol  = DX.LoadSoundMem("Evolsaur.mp3");
			go    = DX.LoadSoundMem("Go.ogg");
			picmu = DX.LoadSoundMem("ham.ogg");
			hammu = DX.LoadSoundMem("pic.ogg");

			DX.ChangeVolumeSoundMem(100, saki);
			DX.ChangeVolumeSoundMem(100, ginga);
			DX.ChangeVolumeSoundMem(100, evol);
		}

		public void playSaki()
		{
			if (DX.CheckSoundMem(saki) != 1)
			{
				DX.PlaySoundMem(saki, DX.DX_PLAYTYPE_LOOP);
				Console.WriteLine("Saki is playing...");
			}
		}

		public void stopSaki()
		{
			if (DX.CheckSoundMem(saki) == 1)
			{
				DX.StopSoundMem(saki);
			}
		}

		public void playGinga()
		{
			
			if (DX.CheckSoundMem(ginga) != 1)
			{
				DX.PlaySoundMem(ginga, DX.DX_PLAYTYPE_LOOP);
			}
		}

		/// <summary>
		/// Plays only when b is true. Program passes the game's start flag here, so the track
		/// begins after the start phase.
		/// </summary>
		public void playGinga(bool b)
		{
			if (b)
			{
				playGinga();
			}
		}

		public void stopGinga()
		{
			if (DX.CheckSoundMem(ginga) == 1)
			{
				DX.StopSoundMem(ginga);
			}
		}
		public void playEvol()
		{
			if (DX.CheckSoundMem(evol) != 1)
			{
				DX.PlaySoundMem(evol, DX.DX_PLAYTYPE_LOOP);
			}
		}

		public void stopEvol()
		{
			if (DX.CheckSoundMem(evol) == 1)
			{
				DX.StopSoundMem(evol);
			}
		}

		public static void playGo()
		{
			if (DX.CheckSoundMem(go) != 1)
			{
				DX.PlaySoundMem(go, DX.DX_PLAYTYPE_BACK);
			}
		}

		/// <summary>
		/// There is no playing check here, so each call plays the effect again.
		/// </summary>
		public static void playPic()
		{
			DX.PlaySoundMem(picmu, DX.DX_PLAYTYPE_BACK);
		}

		public static void playHam()
		{
			DX.PlaySoundMem(hammu, DX.DX_PLAYTYPE_BACK);
		}

		public void stopGo()
		{
			if (DX.CheckSoundMem(go) == 1)
			{
				DX.StopSoundMem(go);
			}
		}

		public void stopAllMusic()
		{
			stopSaki();
			stopGinga();
			stopEvol();
			stopGo();
		}
	}
}
