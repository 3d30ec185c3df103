/*
 * Builds a 13 by 10 grid of counters for a stage and places four objects on it, drawn from a
 * shared pool of forty. The parameterless constructor fills the static pool and a flat grid. The
 * stage constructor resets that pool, loads one of six fixed grids and one of six object sets,
 * swaps out duplicate picks, and places the four objects so that no two clash. explosion lowers
 * cells around a flat cell index and returns how many units it removed. checkField then marks any
 * object whose cells have all reached zero.
 */
using System;
namespace HamaguriBomber
{
	class Field
	{
		/// <summary>
		/// Static tally of units removed by the current explosion. It is reset at the start of each
		/// explosion and raised by decField only when a cell actually drops.
		/// </summary>
		private static int tmp_p;

		/// <summary>
		/// The four objects of the current stage. The array is static, so every Field shares it,
		/// and each stage constructor refills it.
		/// </summary>
		private static Object[] mono = new Object[4];
		/// <summary>
		/// Slots 0-11, 12-23 and 24-35 are three groups of twelve built with the same arguments,
		/// and 36-39 are four single objects. The stage constructor calls resetFlag on every slot,
		/// so the pool must already be filled by a parameterless Field.
		/// </summary>
		private static Object[] monoAll = new Object[40];
		/// <summary>
		/// This is an instance field starting true, so the block it guards runs in every
		/// parameterless construction and rebuilds the static pool each time.
		/// </summary>
		private bool initflag = true;

		/// <summary>
		/// Indexed [x, y] with x 0-12 and y 0-9. decField only lowers a value while it is above
		/// zero, and every fixed layout starts at 1 or more, so cells never go negative.
		/// </summary>
		private int[,] field = new int[13, 10];
		/// <summary>
		/// Set false under each placed object by fillEmpty, and reset to true wherever the grid is
		/// reset to 5.
		/// </summary>
		private bool[,] empty = new bool[13, 10];
		private System.Random r = new System.Random();

		public Field()
		{
			if (initflag)
			{
				r = new System.Random();
				for (int i = 0; i < 40; i++)
				{
					if (i < 12)
						monoAll[i] = new Object(100, 1, 1);
					else if (i < 24)
						monoAll[i] = new Object(500, 2, 2);
					else if (i < 36)
						monoAll[i] = new Object(1200, 3, 3);
				}
				monoAll[36] = new Object(750, 5, 1);
				monoAll[37] = new Object(1000, 4, 2);
				monoAll[38] = new Object(1500, 3, 4);
				monoAll[39] = new Object(2000, 4, 4);
				// These first picks are uniform over all forty slots and may repeat. A stage
				// constructor replaces them.
				for (int i = 0; i < 4; i++)
					mono[i] = monoAll[r.Next(40)];
				initflag = false;
			}
			// Every cell starts at 5, so sumGround of this flat grid is 13*10*5 = 650.
			for (int i = 0; i < 13; i++)
			{
				for (int j = 0; j < 10; j++)
				{
					field[i, j] = 5;
					empty[i, j] = true;
				}
			}
			resetTmpPoint();
		}

		public Field(int stageNum)
		{
			// Reads the static pool, so a parameterless Field must have filled it first, or this
			// throws on a null slot.
			for (int i = 0; i < 40; i++)
			{
				monoAll[i].resetFlag();
			}
			// Stage 14 gives 14/6+1 = 3 here and 14%6+1 = 3 below, so initField3 with initMono3.
			// Stages 0-35 cover all 36 pairs. Any other number matches no case and leaves that
			// part as it was.
			switch (stageNum / 6 + 1)
			{
				case 1:
					initField1();
					break;
				case 2:
					initField2();
					break;
				case 3:
					initField3();
					break;
				case 4:
					initField4();
					break;
				case 5:
					initField5();
					break;
				case 6:
					initField6();
					break;
			}
			switch (stageNum % 6 + 1)
			{
				case 1:
					initMono1();
					break;
				case 2:
					initMono2();
					break;
				case 3:
					initMono3();
					break;
				case 4:
					initMono4();
					break;
				case 5:
					initMono5();
					break;
				case 6:
					initMono6();
					break;
			}
			// A slot drawn twice would hide one stone under another: draw again in its range.
			for (int i = 1; i < 4; i++)
			{
				// Slots 1-3 are only filled from 12-35, so k/12*12 is 12 or 24 and the redraw
				// stays in the slot's own group of twelve; k = 17 redraws from 12-23. IndexOf
				// returns the first match, so a result below i means an earlier slot holds the
				// same object.
				int k = Array.IndexOf(monoAll, mono[i]);
				while (Array.IndexOf(mono, mono[i]) < i)
					mono[i] = monoAll[k / 12 * 12 + r.Next(12)];
			}
			// Each stone is tested only against stones placed before it, so a stone that clears
			// them all keeps its place while the next one is placed.
			for (int i = 0; i < 4; i++)
			{
				setStart(i);
				// setStart gave up, as the earlier stones left no room: place all four again.
				if (notEnableset(i)) i = -1;
			}
		}

		/// <summary>
		/// For each object, counts the cells in its rectangle whose value is still above zero. The
		/// rectangle runs from getStartX/getStartY up to, but not including,
		/// getYokolength/getTatelength. The count restarts per object, and an object with no such
		/// cell is passed to discover.
		/// </summary>
		public void checkField()
		{
			int cnt = 0;
			for (int k = 0; k < 4; k++)
			{
				cnt = 0;
				for (int i = mono[k].getStartY(); i < mono[k].getTatelength(); i++)
				{
					for (int j = mono[k].getStartX(); j < mono[k].getYokolength(); j++)
					{
						System.Console.WriteLine((j + 1) + "," + (i + 1));
						// The grid is [x, y], so the inner column index j comes first.
						if (field[j, i] != 0)
						{
							cnt++;
						}
					}
				}
				if (cnt == 0) mono[k].discover();
			}
		}

		/// <summary>
		/// Same flat reset as the parameterless constructor; the objects are left untouched.
		/// </summary>
		public void resetField()
		{
			for (int i = 0; i < 13; i++)
			{
				for (int j = 0; j < 10; j++)
				{
					field[i, j] = 5;
					empty[i, j] = true;
				}
			}
			resetTmpPoint();
		}

		public Object getObj(int t)
		{
			return mono[t];
		}

		public int getField(int x, int y)
		{
			return this.field[x, y];
		}

		/// <summary>
		/// Game sets its limit to 60 percent of this total.
		/// </summary>
		public int sumGround()
		{
			int st = 0;
			for (int i = 0; i < 13; i++)
			{
				for (int j = 0; j < 10; j++)
				{
					st += field[i, j];
				}
			}
			return st;
		}

		/// <summary>
		/// p is a flat index with 13 cells per row: p = 27 gives x = 1 and y = 2, printed 1-based
		/// as (2,3). t = 1 hits the plus shape and t = -1 the larger pattern. Any other t removes
		/// nothing and returns 0.
		/// </summary>
		public int explosion(int t, int p)
		{
			resetTmpPoint();
			System.Console.WriteLine("place :({0},{1})", (p % 13) + 1, (p / 13) + 1);
			switch (t)
			{
				case -1:
					expField2(p % 13, p / 13);
					break;
				case 1:
					expField1(p % 13, p / 13);
					break;
			}
			return tmp_p;
		}

		/// <summary>
		/// A cell already at zero is skipped and adds nothing to tmp_p.
		/// </summary>
		private void decField(int x, int y)
		{
			if (field[x, y] > 0)
			{
				field[x, y]--;
				tmp_p++;
			}
		}

		/// <summary>
		/// The centre is lowered twice, once before and once after its neighbours, so a full
		/// interior hit removes at most 6 units. The bound checks drop neighbours outside x 0-12 or
		/// y 0-9.
		/// </summary>
		private void expField1(int x, int y)
		{
			decField(x, y);
			if (y != 0) decField(x, y - 1);
			if (y != 9) decField(x, y + 1);
			if (x != 0) decField(x - 1, y);
			if (x != 12) decField(x + 1, y);
			decField(x, y);
		}

		/// <summary>
		/// Runs the plus shape, then lowers every cell of the 3 by 3 square once more. An interior
		/// hit lowers the centre 3 times, the straight neighbours twice and the diagonals once, for
		/// at most 15 units.
		/// </summary>
		private void expField2(int x, int y)
		{
			expField1(x, y);
			if (x != 0 && y != 0) decField(x - 1, y - 1);
			if (y != 0) decField(x, y - 1);
			if (x != 12 && y != 0) decField(x + 1, y - 1);
			if (x != 0) decField(x - 1, y);
			decField(x, y);
			if (x != 12) decField(x + 1, y);
			if (x != 0 && y != 9) decField(x - 1, y + 1);
			if (y != 9) decField(x, y + 1);
			if (x != 12 && y != 9) decField(x + 1, y + 1);
		}

		private void resetTmpPoint()
		{
			tmp_p = 0;
		}

		/// <summary>
		/// Each inner row is one x column holding ten y values, matching field[x, y].
		/// </summary>
		private void initField1()
		{
			this.field = new int[,]
			{
				{5, 5, 5, 5, 3, 4, 4, 5, 4, 3},
				{5, 5, 5, 5, 3, 4, 4, 5, 4, 4},
				{5, 5, 5, 5, 3, 4, 4, 5, 5, 5},
				{5, 5, 5, 5, 3, 4, 4, 5, 5, 5},
				{5, 5, 5, 5, 3, 4, 4, 4, 4, 4},
				{5, 5, 5, 5, 3, 4, 4, 4, 4, 4},
				{2, 2, 2, 2, 3, 4, 3, 3, 4, 3},
				{5, 5, 5, 5, 4, 4, 3, 3, 4, 3},
				{5, 5, 5, 5, 4, 4, 3, 3, 4, 3},
				{5, 5, 5, 5, 4, 4, 3, 3, 4, 3},
				{5, 5, 5, 5, 4, 4, 3, 4, 4, 4},
				{5, 5, 5, 5, 4, 4, 3, 4, 5, 4},
				{5, 5, 5, 5, 4, 4, 3, 4, 4, 3},
			};
		}

		private void initField2()
		{
			this.field = new int[,]
			{
				{5, 5, 5, 5, 3, 4, 4, 5, 4, 3},
				{5, 5, 5, 5, 3, 4, 4, 5, 4, 4},
				{5, 5, 5, 5, 3, 4, 4, 5, 5, 5},
				{5, 5, 5, 5, 3, 4, 4, 5, 5, 5},
				{5, 5, 5, 5, 3, 4, 4, 4, 4, 4},
				{5, 5, 5, 5, 3, 4, 4, 4, 4, 4},
				{2, 2, 2, 2, 3, 4, 3, 3, 4, 3},
				{5, 5, 5, 5, 4, 4, 3, 3, 4, 3},
				{5, 5, 5, 5, 4, 4, 3, 3, 4, 3},
				{5, 5, 5, 5, 4, 4, 3, 3, 4, 3},
				{5, 5, 5, 5, 4, 4, 3, 4, 4, 4},
				{5, 5, 5, 5, 4, 4, 3, 4, 5, 4},
				{5, 5, 5, 5, 4, 4, 3, 4, 4, 3},
			};
		}

		private void initField3()
		{
			this.field = new int[,]
			{
				{5, 5, 5, 5, 5, 5, 5, 5, 4, 3},
				{5, 5, 5, 5, 5, 5, 5, 5, 4, 4},
				{5, 5, 5, 5, 5, 4, 4, 5, 5, 5},
				{5, 5, 5, 5, 5, 4, 4, 5, 5, 5},
				{5, 5, 5, 5, 5, 4, 4, 4, 4, 4},
				{5, 5, 5, 5, 5, 4, 4, 4, 4, 4},
				{5, 5, 5, 5, 5, 4, 5, 5, 4, 5},
				{5, 5, 5, 5, 4, 4, 5, 3, 4, 3},
				{5, 5, 5, 5, 4, 4, 5, 3, 4, 3},
				{5, 5, 5, 5, 4, 4, 5, 3, 4, 3},
				{5, 4, 5, 5, 4, 4, 5, 2, 4, 2},
				{4, 3, 4, 5, 4, 4, 5, 4, 5, 4},
				{5, 4, 5, 5, 4, 4, 5, 2, 4, 2},
			};
		}

		private void initField4()
		{
			this.field = new int[,]
			{
				{2, 2, 3, 4, 4, 4, 4, 5, 4, 3},
				{3, 3, 3, 4, 4, 4, 4, 5, 4, 4},
				{3, 4, 4, 4, 5, 4, 4, 5, 2, 4},
				{4, 3, 5, 4, 5, 4, 4, 5, 2, 4},
				{3, 2, 3, 4, 5, 4, 4, 4, 4, 4},
				{2, 2, 2, 4, 5, 4, 4, 4, 4, 4},
				{3, 3, 3, 4, 5, 4, 3, 5, 4, 5},
				{3, 3, 3, 3, 5, 4, 5, 5, 4, 5},
				{2, 2, 2, 3, 4, 4, 5, 5, 4, 5},
				{2, 2, 2, 3, 4, 4, 5, 5, 4, 5},
				{3, 3, 3, 3, 4, 4, 5, 4, 4, 4},
				{5, 5, 5, 5, 4, 4, 5, 4, 3, 4},
				{4, 4, 4, 4, 4, 4, 5, 4, 4, 5},
			};
		}

		private void initField5()
		{
			this.field = new int[,]
			{
				{4, 4, 4, 4, 4, 4, 4, 5, 4, 4},
				{3, 3, 3, 4, 3, 2, 4, 5, 4, 4},
				{3, 4, 4, 4, 3, 4, 4, 5, 2, 4},
				{4, 3, 5, 4, 4, 4, 4, 5, 2, 4},
				{3, 2, 3, 4, 3, 4, 4, 4, 4, 4},
				{2, 3, 2, 4, 5, 4, 4, 4, 4, 4},
				{3, 3, 3, 4, 2, 4, 1, 5, 4, 4},
				{3, 3, 3, 3, 5, 4, 1, 3, 1, 4},
				{2, 2, 2, 3, 4, 4, 2, 3, 2, 4},
				{2, 2, 2, 3, 4, 4, 1, 3, 1, 4},
				{3, 2, 3, 1, 4, 4, 5, 4, 4, 4},
				{5, 2, 5, 2, 1, 4, 5, 4, 3, 5},
				{4, 4, 4, 1, 4, 4, 5, 4, 4, 4},
			};
		}

		private void initField6()
		{
			this.field = new int[,]
			{
				{2, 2, 3, 4, 4, 4, 4, 5, 4, 3},
				{3, 3, 3, 4, 4, 4, 4, 5, 4, 4},
				{3, 4, 4, 4, 5, 4, 4, 5, 2, 4},
				{4, 3, 5, 4, 5, 4, 4, 5, 2, 4},
				{3, 2, 3, 4, 5, 4, 4, 4, 4, 4},
				{2, 2, 2, 4, 5, 4, 4, 4, 4, 4},
				{3, 3, 3, 4, 5, 4, 3, 5, 4, 5},
				{3, 3, 3, 3, 5, 4, 5, 5, 4, 5},
				{2, 2, 2, 3, 4, 4, 5, 5, 4, 5},
				{2, 2, 2, 3, 4, 4, 5, 5, 4, 5},
				{3, 3, 3, 3, 4, 4, 5, 4, 4, 4},
				{5, 5, 5, 5, 4, 4, 5, 4, 3, 4},
				{4, 4, 4, 4, 4, 4, 5, 4, 4, 5},
			};
		}

		/// <summary>
		/// Slot 0 is a fixed single object and slots 1-3 come from group 12-23. These picks may
		/// repeat until the constructor redraws them.
		/// </summary>
		private void initMono1()
		{
			mono[0] = monoAll[39];
			mono[1] = monoAll[12 + r.Next(12)];
			mono[2] = monoAll[12 + r.Next(12)];
			mono[3] = monoAll[12 + r.Next(12)];
		}

		/// <summary>
		/// Same scheme as initMono1, with a different fixed object and groups for the later slots.
		/// </summary>
		private void initMono2()
		{
			mono[0] = monoAll[36];
			mono[1] = monoAll[24 + r.Next(12)];
			mono[2] = monoAll[24 + r.Next(12)];
			mono[3] = monoAll[12 + r.Next(12)];
		}

		private void initMono3()
		{
			mono[0] = monoAll[37];
			mono[1] = monoAll[24 + r.Next(12)];
			mono[2] = monoAll[24 + r.Next(12)];
			mono[3] = monoAll[12 + r.Next(12)];
		}

		private void initMono4()
		{
			mono[0] = monoAll[38];
			mono[1] = monoAll[24 + r.Next(12)];
			mono[2] = monoAll[24 + r.Next(12)];
			mono[3] = monoAll[12 + r.Next(12)];
		}

		private void initMono5()
		{
			mono[0] = monoAll[36];
			mono[1] = monoAll[24 + r.Next(12)];
			mono[2] = monoAll[12 + r.Next(12)];
			mono[3] = monoAll[12 + r.Next(12)];
		}

		private void initMono6()
		{
			mono[0] = monoAll[38];
			mono[1] = monoAll[24 + r.Next(12)];
			mono[2] = monoAll[12 + r.Next(12)];
			mono[3] = monoAll[12 + r.Next(12)];
		}

		/// <summary>
		/// X comes from r.Next(14 - yoko), which gives 0 to 13 - yoko, so yoko 3 allows 0-10. Y
		/// likewise runs from 0 to 10 - tate. Drawing stops at the first position with no clash or
		/// after 1001 tries, and on that last try the position may still clash, which the
		/// constructor checks.
		/// </summary>
		private void setStart(int n)
		{
			int cnt = 0;
			do
			{
				System.Console.WriteLine("stone{0}\nTate:{1}\nYoko:{2}", n + 1, mono[n].getTate(), mono[n].getYoko());
				mono[n].setStart(r.Next(14 - mono[n].getYoko()), r.Next(11 - mono[n].getTate()));
				cnt++;
				if (cnt > 1000)
				{
					break;
				}
			} while (notEnableset(n));
			System.Console.WriteLine("stone{0}, set at ({1},{2})!",n,mono[n].getStartX(),mono[n].getStartY());
			fillEmpty(mono[n]);
		}

		/// <summary>
		/// Returns true when stone n clashes with an earlier stone, which requires both the X test
		/// and the Y test to hit.
		/// </summary>
		private bool notEnableset(int n)
		{
			System.Console.WriteLine("Tate -> from:{0}, to:{1}", mono[n].getStartY(), mono[n].getTatelength() - 1);
			System.Console.WriteLine("Yoko -> from:{0}, to:{1}", mono[n].getStartX(), mono[n].getYokolength() - 1);

			// Only stones placed before n are checked, each pair both ways round.
			for (int j = 0; j < n; j++)
			{
				System.Console.WriteLine("check stone{0}",j+1);
				System.Console.WriteLine("Tate :{0}, length:{1}", mono[j].getStartY(), mono[j].getTate());
				System.Console.WriteLine("Yoko :{0}, length:{1}", mono[j].getStartX(), mono[j].getYoko());
				if ((doublyCheckX(mono[j],mono[n]) || doublyCheckX(mono[n],mono[j])) &&
				    (doublyCheckY(mono[j],mono[n]) || doublyCheckY(mono[n],mono[j])))
					return true;
			}
			return false;
		}

		/// <summary>
		/// True when b starts no earlier than a and no later than a.getYokolength() + 1. With a
		/// starting at 2 and getYokolength 4, b starting at 2-5 passes.
		/// </summary>
		private bool doublyCheckX(Object a, Object b)
		{
			if (a.getStartX() <= b.getStartX() && b.getStartX() <= a.getYokolength() + 1)
				return true;
			else return false;
		}

		private bool doublyCheckY(Object a, Object b)
		{
			if (a.getStartY() <= b.getStartY() && b.getStartY() <= a.getTatelength() + 1)
				return true;
			else return false;
		}

		/// <summary>
		/// Uses the same rectangle bounds as checkField.
		/// </summary>
		private void fillEmpty(Object obj)
		{
			for (int i = obj.getStartY(); i < obj.getTatelength(); i++)
			{
				for (int j = obj.getStartX(); j < obj.getYokolength(); j++)
					empty[j, i] = false;
			}
		}
	}
}
