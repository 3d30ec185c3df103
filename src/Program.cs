/*
 * Sets up DxLib in a window and runs a frame loop that switches between title, how-to, game and
 * result screens. Each frame clears the back buffer, reads keys, runs the current screen's update,
 * drawing and music, and then flips the buffer. A mode chosen during one frame takes effect on the
 * next, when old_md differs from cur_md and the new screen is prepared.
 */
using DxLibDLL;

namespace Hamaguribomber
{
	class Program
	{
		private enum Mode : byte
		{
			Title,
			Option,
			Game,
			Result,
			Howto
		}

		static void Main(string[] args)
		{
			var seed = DX.GetNowCount();
			DX.SRand(seed);
			
			Mode cur_md   = Mode.Title;
			DX.ChangeWindowMode(DX.TRUE);
			DX.SetMainWindowText("HamaguriBomber");
			// A return of -1 means setup failed, so the program exits before any screen object is
			// made.
			if (DX.DxLib_Init() == -1) { return; }
			
			Mode old_md = cur_md;
			Keyboard key = new Keyboard();
			Draw draw    = new Draw();
			Music music = new Music();
			var title      = new HamaguriBomber.Title();
			var howto      = new HamaguriBomber.Explain();
			var game       = new HamaguriBomber.Game();
			var result     = new HamaguriBomber.Result();
			DX.SetDrawScreen(DX.DX_SCREEN_BACK);
			
			while (true)
			{
				DX.ClearDrawScreen();
				key.UpdateKey();

				if (cur_md != old_md)
				{
					// Music keeps running between Title and Howto, which both loop the same track.
					// Every other switch stops all sounds.
					if ((old_md != Mode.Howto || cur_md != Mode.Title) &&
					    (old_md != Mode.Title || cur_md != Mode.Howto))
					{
						music.stopAllMusic();
					}
					switch (cur_md)
					{
						case Mode.Title:
							title = new HamaguriBomber.Title();
							break;
						case Mode.Game:
							// GetRand(35) gives a stage number from 0 to 35, each a different
							// pairing of grid and object set.
							game.setGame(DX.GetRand(35));
							break;
						case Mode.Result:
							result = new HamaguriBomber.Result();
							break;
						case Mode.Howto:
							howto = new HamaguriBomber.Explain();
							break;
					}
				}
				old_md = cur_md;
				switch (cur_md)
				{
					case Mode.Title:
						title.teriyaki(key);
						draw.DrawBackGround();
						draw.DrawTitle(title);
						music.playSaki();
						if (title.GameStartFlag())
						{
							cur_md = Mode.Game;
						}
						if (title.GameExplainFlag())
						{
							cur_md = Mode.Howto;
							title.resetFlag();
						}
						if (title.GameEndFlag())
						{
							DX.DxLib_End();
							return;
						}
						break;
					case Mode.Option:
						draw.DrawBackGround();
						break;
					case Mode.Game:
						game.terityaki(key);
						music.playGinga(game.gameStartFlag());
						draw.DrawGame(game);
						if (game.gameQuitFlag())
						{
							cur_md = Mode.Title;
							game.resetFlag();
						}
						if (game.gameFinishFlag())
						{
							cur_md = Mode.Result;
							result = new HamaguriBomber.Result(game);
							game.resetFlag();
						}
						break;
					case Mode.Result:
						music.playEvol();
						result.teriyaki(key);
						draw.DrawBackGround();
						draw.DrawResult(result);
						if (result.ResultEndFlag()) cur_md = Mode.Title;
						break;
					case Mode.Howto:
						music.playSaki();
						howto.teriyaki(key);
						draw.DrawBackGround();
						draw.DrawExplain(howto);
						if (howto.backTitleFlag())
						{
							cur_md = Mode.Title;
							howto.resetFlag();
						}
						break;
				}
				// A return of -1 ends the loop, for example when the window is closed.
				if (DX.ProcessMessage() == -1) { break; }
				DX.ScreenFlip();
			}
			DX.DxLib_End();
		}

	}

}
