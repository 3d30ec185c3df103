/*
 * Runs one round of play. A start phase of frames is followed by per-frame input that moves a
 * pointer, switches tools and fires explosions on the Field, adding the units removed and each
 * newly discovered object to the score. Every tool use raises a limit, and the round finishes once
 * that limit passes 60 percent of the stage grid's total. The Field, Player, counters and flags
 * are static, so all Game instances share one round. The constructor must run before setGame,
 * since its parameterless Field fills the object pool that the stage Field reuses.
 */
using System;

namespace HamaguriBomber
{
	class Game
	{
		private const double rate      = 0.6;
		private static bool[] gameMonoFlag = new bool[4];
		/// <summary>
		/// counter stops at 220, and input is handled only from the frame it reaches that value.
		/// </summary>
		private const int cntMax       = 120 + 100;

		private int limMax;

		private static Field f;
		private static Player p;
		private static int counter;
		private static int limit;

		private static bool quitFlag;
		private static bool finishFlag;

		private static int timer;

		public Game()
		{
			counter = 0;
			limit   = 0;
			timer   = 0;
			quitFlag = false;
			f       = new Field();
			p       = new Player();
			bool[] mf = new bool[4] { false, false, false, false };
			gameMonoFlag = mf;
		}

		public void setGame(int n)
		{
			timer = 0;
			counter = 0;
			limit = 0;
			resetFlag();
			p.resetPlayer();
			f = new HamaguriBomber.Field(n);
			// Truncated toward zero: a grid sum of 520 gives limMax 312.
			limMax = (int)(f.sumGround() * rate);
		}

		/// <summary>
		/// Called once per frame. The first 219 frames after setGame only call gameStart, and frame
		/// 220 onward runs gameMain.
		/// </summary>
		public void terityaki(Hamaguribomber.Keyboard k)
		{
			countUp();
			if (counter < cntMax)
			{
				gameStart();
			}
			else
			{
				gameMain(k);
			}
		}

		private void gameStart()
		{
			Hamaguribomber.Music.playGo();
		}

		private void gameMain(Hamaguribomber.Keyboard k)
		{
			// Key counters count frames held, so % 12 == 1 moves on the first frame and every 12
			// frames after (1, 13, 25...).
			if (k.key[203] % 12 == 1)
			{
				p.moveLeftPointer();
			}
			if (k.key[205] % 12 == 1)
			{
				p.moveRightPointer();
			}
			if (k.key[200] % 12 == 1)
			{
				p.moveUpPointer();
			}
			if (k.key[208] % 12 == 1)
			{
				p.moveDownPointer();
			}
			if (k.key[01] == 1)
			{
				quitFlag = true;
			}
			if(k.key[42] == 1)
			{
				p.changeTool();
			}
			if (k.key[57] == 1)
			{
				Console.WriteLine("limit         : "+limit+"/ "+limMax);
				for (int i = 0; i < 10; i++)
				{
					for (int j = 0; j < 13; j++)
					{
						Console.Write(f.getField(j , i) + ",");
					}
					Console.WriteLine();
				}
			}
			if (k.key[48] == 1)
			{
				Console.WriteLine("now pointer: " + p.usePointer());
			}
			if (k.key[30] == 1)
			{
				var m1 = f.getObj(0);
				var m2 = f.getObj(1);
				var m3 = f.getObj(2);
				var m4 = f.getObj(3);
				Console.Write(m1.getStartX() + "," + m1.getStartY());
				Console.Write("\t");
				Console.WriteLine(m1.getDiscoveryFlag());
				Console.Write(m2.getStartX() + "," + m2.getStartY());
				Console.Write("\t");
				Console.WriteLine(m2.getDiscoveryFlag());
				Console.Write(m3.getStartX() + "," + m3.getStartY());
				Console.Write("\t");
				Console.WriteLine(m3.getDiscoveryFlag());
				Console.Write(m4.getStartX() + "," + m4.getStartY());
				Console.Write("\t");
				Console.WriteLine(m4.getDiscoveryFlag());
			}
			if (k.key[44] == 1)
			{
				// useTool 1 is the plus pattern and -1 the larger one. addLimit charges 6 or 15,
				// the most units each pattern can remove.
				if (getTool())Hamaguribomber.Music.playHam();
				else Hamaguribomber.Music.playPic();
				int point = f.explosion(p.useTool(), p.usePointer());
				f.checkField();
				addLimit(p.useTool());
				p.addScore(point);
				timer = 12;
				// gameMonoFlag keeps a discovered object's score from being added again on later
				// uses.
				for (int i = 0; i < 4; i++)
				{
					var tmp = f.getObj(i);
					if (tmp.getDiscoveryFlag() && !gameMonoFlag[i])
					{
						p.addScore(tmp.getScore());
						Console.WriteLine(tmp.getNumber() + " is discovered !");
						gameMonoFlag[i] = true;
					}
				}
			}
			// With limMax 312 and only the 6-unit tool, the 53rd use ends the round, since 52*6 =
			// 312 is not above the limit.
			if (limit > limMax) 
			{
				finishFlag = true;
			}
		}

		public bool gameQuitFlag()
		{
			return quitFlag;
		}

		public bool gameFinishFlag()
		{
			return finishFlag;
		}

		/// <summary>
		/// True for the 12 frames after a tool use while countUp counts timer down.
		/// </summary>
		public bool timerleave()
		{
			if (timer > 0)return true;
			else return false;
		}

		/// <summary>
		/// A fresh gameMonoFlag array lets discovered objects score again in the next round.
		/// </summary>
		public void resetFlag()
		{
			quitFlag = false;
			finishFlag = false;
			bool[] mf = new bool[4] { false, false, false, false };
			gameMonoFlag = mf;
		}

		/// <summary>
		/// Stays true on every frame after the start phase, because counter stops at cntMax.
		/// </summary>
		public bool gameStartFlag()
		{
			if (counter == cntMax)
			{
				return true;
			}
			else return false;
		}

		private void addLimit(int t)
		{
			switch (t)
			{
				case -1:
					limit += 15;
					break;
				case 1:
					limit += 6;
					break;
			}
		}

		public int getLimit()
		{
			return limit;
		}

		private void countUp()
		{
			if (counter != cntMax)counter++;
			if (timer > 0) timer--;
		}

		public int getField(int x, int y)
		{
			return f.getField(x, y);
		}

		public int getScore()
		{
			return p.getScore();
		}

		public int getPointer()
		{
			return p.usePointer();
		}

		public bool getTool()
		{
			if (p.useTool() == 1) return true;
			else return false;
		}

		public int getLimMax()
		{
			return limMax;
		}

		public Object getObj(int n)
		{
			return f.getObj(n);
		}
	}
}
