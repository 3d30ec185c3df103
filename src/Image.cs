/*
 * Wraps DxLib graphic handles. The parameterless constructor slices sprite sheets into static
 * tables shared by all instances. File-name constructors load a single graphic and store a
 * position. The getters map game values such as digits, ground depth, treasure number, rank and
 * tool to handles.
 */
using DxLibDLL;

namespace HamaguriBomber
{
  class Image {
    /// <summary>
    /// These static tables are set only by the parameterless constructor, and every lookup getter
    /// reads them.
    /// </summary>
    static int[] num_id;
    static int[] g_id;
    static int p_id1;
    static int p_id2;
    static int h_id1;
    static int h_id2;
    static int kaseki51;
    static int kaseki52;
    static int kaseki42;
    static int kaseki44;
    static int kaseki34;
    static int[] rank = new int[5];
    static int[] juwel1 = new int[12];
    static int[] juwel2 = new int[12];
    static int[] juwel3 = new int[12];
    int id;
    public double x, y;

    public Image() {
      num_id = new int[10];
      g_id = new int[6];
      // The arguments are file, total, columns, rows, width and height. Rank is 5 pieces in one
      // column of 200x40. Digits are 10 in a row of 30x35. Ground is 6 tiles of 40x40. Each jewel
      // sheet is 12 cells in a 4x3 grid at 40, 80 and 120 px.
      DX.LoadDivGraph("rank.png",5, 1, 5, 200, 40, out rank[0]);
      DX.LoadDivGraph("Number.png", 10, 10, 1, 30, 35, out num_id[0]);
      DX.LoadDivGraph("Ground.png", 6, 6, 1, 40, 40, out g_id[0]);
      DX.LoadDivGraph("Juwel1.png",12,4,3,40,40, out juwel1[0]);
      DX.LoadDivGraph("Juwel2.png", 12, 4, 3, 80, 80,out juwel2[0]);
      DX.LoadDivGraph("Juwel3.png",12,4,3,120,120,out juwel3[0]);
      kaseki34 = DX.LoadGraph("Kaseki34.png");
      kaseki42 = DX.LoadGraph("kaseki42.png");
      kaseki44 = DX.LoadGraph("kaseki44.png");
      kaseki51 = DX.LoadGraph("kaseki51.png");
      kaseki52 = DX.LoadGraph("Kaseki52.png");
      p_id1=DX.LoadGraph("Pickelicon1.png");
      p_id2=DX.LoadGraph("Pickelicon2.png");
      h_id1 = DX.LoadGraph("Hammericon1.png");
      h_id2 = DX.LoadGraph("Hammericon2.png");
    }
    /// <summary>
    /// Position-only instance: id stays 0.
    /// </summary>
    public Image(double d1, double d2) {
      x = d1;
      y = d2;
    }
    public Image(string s) {
      id = DX.LoadGraph(s);
      x = 0;
      y = 0;
    }

    public Image(string s, double d1, double d2) {
      id = DX.LoadGraph(s);
      x = d1;
      y = d2;
    }
    public int getNumber(int a) {
      // Digits 1 to 9 map directly. Zero and any out-of-range value, such as -3 or 12, use
      // num_id[0].
      if (0 < a && a < 10)
        return num_id[a];
      return num_id[0];
    }
    public int getGround(int a) {
      // Depths 1 to 5 map directly. Every other value uses tile 0.
      if (0 < a && a < 6)
        return g_id[a];
      return g_id[0];
    }
    public int getID() {
      return id;
    }
    public void setX(double a) {
      x = a;
    }
    public void setY(double a) {
      y = a;
    }
    public int getX() {
      // The cast truncates toward zero, so -639.7 becomes -639.
      return (int)x;
    }
    public int getY() {
      return (int)y;
    }
    public int getP_id(int a) {
      // 1 selects the first icon, and any other value selects the second.
      if (a == 1)
        return p_id1;
      return p_id2;
    }
    public int getH_id(int a) {
      if (a == 1)
        return h_id1;
      return h_id2;
    }
    public int getR_id(int a) {
      return rank[a];
    }
    /// <summary>
    /// 0 to 11 come from the 40 px jewel sheet, 12 to 23 from the 80 px sheet, 24 to 35 from the
    /// 120 px sheet, and 36 to 39 are single fossil images. For example, 14 gives juwel2[2], and 40
    /// returns 0.
    /// </summary>
    public int getT_id(int a) {
      switch (a) {
        case 0:
          return juwel1[0];
        case 1:
          return juwel1[1];
        case 2:
          return juwel1[2];
        case 3:
          return juwel1[3];
        case 4:
          return juwel1[4];
        case 5:
          return juwel1[5];
        case 6:
          return juwel1[6];
        case 7:
          return juwel1[7];
        case 8:
          return juwel1[8];
        case 9:
          return juwel1[9];
        case 10:
          return juwel1[10];
        case 11:
          return juwel1[11];
        case 12:
          return juwel2[0];
        case 13:
          return juwel2[1];
        case 14:
          return juwel2[2];
        case 15:
          return juwel2[3];
        case 16:
          return juwel2[4];
        case 17:
          return juwel2[5];
        case 18:
          return juwel2[6];
        case 19:
          return juwel2[7];
        case 20:
          return juwel2[8];
        case 21:
          return juwel2[9];
        case 22:
          return juwel2[10];
        case 23:
          return juwel2[11];
        case 24:
          return juwel3[0];
        case 25:
          return juwel3[1];
        case 26:
          return juwel3[2];
        case 27:
          return juwel3[3];
        case 28:
          return juwel3[4];
        case 29:
          return juwel3[5];
        case 30:
          return juwel3[6];
        case 31:
          return juwel3[7];
        case 32:
          return juwel3[8];
        case 33:
          return juwel3[9];
        case 34:
          return juwel3[10];
        case 35:
          return juwel3[11];
        case 36:
          return kaseki51;
        case 37:
          return kaseki42;
        case 38:
          return kaseki34;
        case 39:
          return kaseki44;
        default:
          return 0;
      }
    }
  }
}
