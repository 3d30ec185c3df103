/*
 * Holds result-screen data. The Game constructor copies the final score and the game's first four
 * objects into static fields, so a later parameterless Result still shows them. teriyaki advances
 * a 200-step blink timer and sets the end flag on Enter or Z.
 */
using DxLibDLL;
using HamaguriBomber;
using System;

namespace HamaguriBomber
{

  class Result {
    static int score;
    static bool rf;
    /// <summary>
    /// These are references to the game's objects, so getObjFlag reports each object's current
    /// discovered flag.
    /// </summary>
    static Object[] mn = new Object[4];
    int timer;

    public Result() {
      rf = false;
      timer = 0;
    }
    public Result(Game g) {
      rf = false;
      timer = 0;
      score = g.getScore();
      for (int i = 0; i < 4; i++)
        mn[i] = g.getObj(i);
    }
    public void teriyaki(Hamaguribomber.Keyboard k) {
      punitama();
      if (k.key[(int)DX.KEY_INPUT_RETURN] == 1)
        rf = true;
      if (k.key[(int)DX.KEY_INPUT_Z] == 1)
        rf = true;
    }
    public bool ResultEndFlag() {
      return rf;
    }
    public void resetResultFlag() {
      rf = false;
    }
    public bool getObjFlag(int a) {
      return mn[a].getDiscoveryFlag();
    }
    public Object getObj(int a) {
      return mn[a];
    }
    public int getScore() {
      return score;
    }
    public int getTimer() {
      return timer;
    }
    void punitama() {
      timer++;
      timer %= 200;
    }

  }
}
