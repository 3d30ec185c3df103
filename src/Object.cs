/*
 * A buried item with a score, a height (tate) and width (yoko) in cells, a start cell, and a
 * discovered flag. The start cell is kept both as grid x, y and as the linear index x + 13y. Each
 * construction takes the next value of a static counter as its number, which Image.getT_id maps to
 * a sprite.
 */
using System;

namespace HamaguriBomber
{

  class Object {
    public const int YOKO = 0;
    public const int TATE = 1;
    int score;
    int tate;
    int yoko;
    int start;
    int[] s = new int[2];
    int number;
    bool dcf;
    /// <summary>
    /// Only the constructor touches this counter, and it only increments it.
    /// </summary>
    static int cnt = 0;

    public Object(int s, int t, int y) {
      score = s;
      tate = t;
      yoko = y;
      number = cnt;
      start = 0;
      this.s[1] = 0;
      this.s[0] = 0;
      dcf = false;

      cnt++;
    }
    public void discover() {
      dcf = true;
    }
    public void resetFlag() {
      dcf = false;
    }
    public void setStart(int start) {
      this.start = start;
    }
    public void setStart(int x, int y) {
      this.s[0] = x;
      this.s[1] = y;
      // (3,2) becomes 29, the same linear indexing Player uses for its pointer.
      setStart(x + 13 * y);
    }
    public int getScore() {
      return score;
    }
    public int getTate() {
      return tate;
    }
    public int getYoko() {
      return yoko;
    }
    public int getStart() {
      return start;
    }
    public int getStartX() {
      return this.s[0];
    }
    public int getStartY() {
      return this.s[1];
    }
    public bool getDiscoveryFlag() {
      return dcf;
    }
    public int getNumber() {
      return number;
    }
    public int getTatelength() {
      // Gives the row just past the item's bottom edge: start y 2 with tate 3 gives 5.
      return getStartY() + getTate();
    }
    public int getYokolength() {
      return getStartX() + getYoko();
    }
  }
}
