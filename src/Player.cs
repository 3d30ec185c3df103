/*
 * Holds the score, the cursor cell and the current tool. The pointer is a linear index over the
 * 13x10 grid, and the move methods refuse to cross its edges. The tool flips between 1 and -1.
 */
namespace HamaguriBomber
{
  class Player {
    int score;
    int pointer;
    int tool;
    public Player() {
      score = 0;
      pointer = 0;
      tool = 1;
    }
    public void addScore(int a) {
      score += a;
    }
    public int getScore() {
      return score;
    }
    public void changeTool() {
      tool *= -1;
    }
    public int useTool() {
      return tool;
    }
    public int usePointer() {
      return pointer;
    }
    public void resetPlayer() {
      score = 0;
      pointer = 0;
      tool = 1;
    }
    public void moveLeftPointer() {
      // Pointer 26 is column 0, so Left is ignored there. Pointer 25 moves to 24.
      if (pointer % 13 != 0) pointer--;
    }
    public void moveRightPointer() {
      if (pointer % 13 != 12) pointer++;
    }
    public void moveUpPointer() {
      if (pointer / 13 != 0) pointer -= 13;
    }
    public void moveDownPointer() {
      // Row 9 is the last, so the pointer stays within 0..129.
      if (pointer / 13 != 9) pointer += 13;
    }
  }
}
