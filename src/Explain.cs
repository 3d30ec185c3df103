/*
 * Tracks help-screen state. teriyaki runs once per frame: it advances a 200-step blink timer,
 * moves the page with Left/Right, and sets a back-to-title flag on Enter that stays set until
 * resetFlag.
 */
using DxLibDLL;

namespace HamaguriBomber
{
  class Explain {
    static int page;
    bool btf;
    int timer;

    public Explain() {
      page = 0;
      timer = 0;
      btf = false;
    }
    public void teriyaki(Hamaguribomber.Keyboard k) {
      punitama();
      // Fires when the key value is 1, 61, 121 and so on.
      if (k.key[(int)DX.KEY_INPUT_LEFT] % 60 == 1) { page--; }
      if (k.key[(int)DX.KEY_INPUT_RIGHT] % 60 == 1) { page++; }
      if (k.key[(int)DX.KEY_INPUT_RETURN] == 1) { btf = true; }
    }
    public bool backTitleFlag() {
      return btf;
    }
    public void resetFlag() {
      btf = false;
    }
    void punitama() {
      timer++;
      timer %= 200;
    }
    public int getTimer() {
      return timer;
    }
  }
}
