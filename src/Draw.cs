/*
 * Draws every screen with DxLib. The constructor loads all sprites into static Image fields, and
 * must run before any Draw method. The file-less `image` instance serves only as a lookup for
 * digit, ground, treasure, rank and icon handles. DrawGame draws the HUD, the crack sprites, the
 * layered ground with buried objects, and the cursor tool. DrawResult draws the score digits, the
 * discovered objects and a rank chosen from the score.
 */
using DxLibDLL;
using System;
using HamaguriBomber;

namespace Hamaguribomber
{

  class Draw {
    static Image image;
    static Image bg;
    static Image title;
    static Image start;
    static Image help;
    static Image exit;
    static Image pickel;
    static Image pickel1;
    static Image pickel2;
    static Image hammer;
    static Image top;
    static Image backright;
    static Image score;
    static Image howto;
    static Image str;
    static Image p_icon;
    static Image h_icon;
    static Image rank_t;
    static Image tresures;
    static Image push;
    static Image results;
    /// <summary>
    /// Ten crack sprites alternate between two files and are spaced 50 px apart starting at x =
    /// -18. DrawGame shows a prefix of them that grows with the game's limit.
    /// </summary>
    static Image[] hibi = new Image[10];

    public Draw() {
      for(int i = 0; i < 10; i++) {
        if (i % 2 == 0) { 
          hibi[i] = new Image("hibi1.png", -18 + 50 * i, 20);
        } else { 
          hibi[i] = new Image("hibi2.png", -18 + 50 * i, 20);
        }
      }
      // The parameterless Image constructor fills the static handle tables that getNumber,
      // getGround, getT_id, getR_id, getP_id and getH_id read.
      image = new Image();
      bg = new Image("Background.png");
      title = new Image("Titlelogo2.png", 20, 20);
      start = new Image("Start.png", 220, 290);
      help = new Image("Help.png", 240, 350);
      exit = new Image("Exit.png", 245, 410);
      pickel =new Image("Pickel.png");
      pickel1 = new Image("Pickel.png", 170, 285);
      pickel2 = new Image("Pickel.png", 410, 285);
      hammer=new Image("Hammer.png");
      top = new Image("Top.png");
      backright = new Image("Right.png", 520, 80);
      score = new Image("Score.png", 455, 4);
      howto = new Image("Howto.png", 30, 4);
      str = new Image("String.png", 40, 430);
      // These two hold only a position. Their handle comes from image.getP_id or getH_id,
      // depending on the selected tool.
      p_icon=new Image(530,310);
      h_icon=new Image(550,370);
      results=new Image("results.png",240,20);
      rank_t = new Image("rank1.png", 400, 270);
      tresures = new Image("tresures.png", 90, 80);
      push = new Image("push.png", 110, 430);
    }
    public void DrawBackGround() {
      // x drops by 1 per call, and C# remainder keeps it in -1279..0, because -1280 % 1280 is 0.
      // Once x reaches -640 or below, a second copy is drawn 1280 px further right.
      bg.setX((bg.getX() - 1) % 1280);
      DX.DrawGraph(bg.getX(), bg.getY(), bg.getID(), 1);
      if (bg.x <= -640) DX.DrawGraph(bg.getX() + 1280, bg.getY(), bg.getID(), 1);
    }
    public void DrawExplain(Explain e) {
      DX.DrawGraph(howto.getX(), howto.getY(), howto.getID(), 1);
      // Explain's timer cycles 0..199, so the string shows for half of each cycle and blinks.
      if (e.getTimer() < 100)
        DX.DrawGraph(str.getX(), str.getY(), str.getID(), 1);
    }

    public void DrawResult(Result r) {
      // Splits the score into six decimal digits. For example, 4321 gives 0,0,4,3,2,1. Digits
      // above the sixth are dropped.
      int s1 = r.getScore() / 100000 % 10;
      int s2 = r.getScore() / 10000 % 10;
      int s3 = r.getScore() / 1000 % 10;
      int s4 = r.getScore() / 100 % 10;
      int s5 = r.getScore() / 10 % 10;
      int s6 = r.getScore() % 10;
      DX.DrawGraph(445, 220, image.getNumber(s1), 1);
      DX.DrawGraph(475, 220, image.getNumber(s2), 1);
      DX.DrawGraph(505, 220, image.getNumber(s3), 1);
      DX.DrawGraph(535, 220, image.getNumber(s4), 1);
      DX.DrawGraph(565, 220, image.getNumber(s5), 1);
      DX.DrawGraph(595, 220, image.getNumber(s6), 1);
      DX.DrawGraph(400, 170, score.getID(), 1);
      // Index 3 - 2i - j visits 0,1,2,3 as i and j count down. Index 0 goes to (220,270), 1 to
      // (40,270), 2 to (220,130) and 3 to (40,130). Only discovered objects are drawn.
      for (int i = 1; i >= 0; i--) {
        for (int j = 1; j >= 0; j--) {
          if (r.getObjFlag(3 - i * 2 - j)) {
            DX.DrawGraph(40 + j * 180, 130 + i * 140, image.getT_id(r.getObj(3 - i * 2 - j).getNumber()), 1);
          }
        }
      }
      if (r.getTimer() < 100)
        DX.DrawGraph(push.getX(), push.getY(), push.getID(), 1);
      DX.DrawGraph(results.getX(),results.getY(),results.getID(),1);
      DX.DrawGraph(tresures.getX(),tresures.getY(),tresures.getID(),1);
      DX.DrawGraph(rank_t.getX(), rank_t.getY(), rank_t.getID(), 1);
      // Strict thresholds pick the rank sprite: above 5000 gives 0, above 4000 gives 1, above 2500
      // gives 2, above 1500 gives 3, otherwise 4. A score of exactly 4000 gets rank 2.
      if(5000<r.getScore())
        DX.DrawGraph(445, 320, image.getR_id(0), 1);
      else if (4000 < r.getScore())
        DX.DrawGraph(445, 320, image.getR_id(1), 1);
      else if (2500 < r.getScore())
        DX.DrawGraph(445, 320, image.getR_id(2), 1);
      else if (1500 < r.getScore())
        DX.DrawGraph(445, 320, image.getR_id(3), 1);
      else
        DX.DrawGraph(445, 320, image.getR_id(4), 1);
    }

    public void DrawTitle(Title t) {
      DX.DrawGraph(title.getX(), title.getY(), title.getID(), 1);
      DX.DrawGraph(start.getX(), start.getY(), start.getID(), 1);
      DX.DrawGraph(help.getX(), help.getY(), help.getID(), 1);
      DX.DrawGraph(exit.getX(), exit.getY(), exit.getID(), 1);
      // Both pickaxes move down 60 px per menu step. The right one is mirrored with DrawTurnGraph.
      DX.DrawGraph(pickel1.getX(), pickel1.getY() + t.getPer() * 60, pickel1.getID(), 1);
      DX.DrawTurnGraph(pickel2.getX(), pickel2.getY() + t.getPer() * 60, pickel2.getID(), 1);
    }
    public void DrawGame(Game g) {
      int s1 = g.getScore() / 100000 % 10;
      int s2 = g.getScore() / 10000 % 10;
      int s3 = g.getScore() / 1000 % 10;
      int s4 = g.getScore() / 100 % 10;
      int s5 = g.getScore() / 10 % 10;
      int s6 = g.getScore() % 10;
      DX.DrawGraph(top.getX(), top.getY(), top.getID(), 1);
      DX.DrawGraph(backright.getX(), backright.getY(), backright.getID(), 1);
      // Integer division decides how many cracks show. With limMax 100 and limit 35, i = 0, 1, 2
      // pass (10, 20, 30 < 35) and i = 3 fails, so three are drawn.
      for(int i = 0; (i + 1) * g.getLimMax() / 10 < g.getLimit(); i++) {
        DX.DrawGraph(hibi[i].getX(), hibi[i].getY(), hibi[i].getID(), 1);
      }
      DX.DrawGraph(455, 40, image.getNumber(s1), 1);
      DX.DrawGraph(485, 40, image.getNumber(s2), 1);
      DX.DrawGraph(515, 40, image.getNumber(s3), 1);
      DX.DrawGraph(545, 40, image.getNumber(s4), 1);
      DX.DrawGraph(575, 40, image.getNumber(s5), 1);
      DX.DrawGraph(605, 40, image.getNumber(s6), 1);
      DX.DrawGraph(score.getX(), score.getY(), score.getID(), 1);
      drawGround(g);
      // When the pickaxe is selected, icon variants are swapped relative to the hammer. The
      // pointer is a cell on the 13-wide grid: pointer 27 is column 1, row 2, drawn at (80,185).
      // When timerleave is true, the tool is tilted -π/4 radians. Only the pickaxe call passes the
      // mirror flag.
      if (g.getTool()) {
        DX.DrawGraph(h_icon.getX(), h_icon.getY(), image.getH_id(2), 1);
        DX.DrawGraph(p_icon.getX(), p_icon.getY(), image.getP_id(1), 1);
        if (g.timerleave())
          DX.DrawRotaGraph(40 + g.getPointer() % 13 * 40, 105 + g.getPointer() / 13 * 40, 1, -Math.PI / 4, pickel.getID(), 1, 1);
        else
          DX.DrawRotaGraph(40 + g.getPointer() % 13 * 40, 105 + g.getPointer() / 13 * 40, 1, 0, pickel.getID(), 1, 1);
      }
      else {
        DX.DrawGraph(p_icon.getX(), p_icon.getY(), image.getP_id(2), 1);
        DX.DrawGraph(h_icon.getX(), h_icon.getY(), image.getH_id(1), 1);
        if (g.timerleave())
          DX.DrawRotaGraph(40 + g.getPointer() % 13 * 40, 105 + g.getPointer() / 13 * 40, 1, -Math.PI / 4, hammer.getID(), 1);
        else
          DX.DrawRotaGraph(40 + g.getPointer() % 13 * 40, 105 + g.getPointer() / 13 * 40, 1, 0, hammer.getID(), 1);
      }
    }

    /// <summary>
    /// Layer 0 (every cell whose field value is at least 0) goes first, then the objects, then
    /// layers 1 to 4. A cell still at 1 or more therefore covers any object beneath it.
    /// </summary>
    void drawGround(Game g) {
      drowGroundPiece(g, 0);
      drowObject(g, g.getObj(0), g.getObj(1), g.getObj(2), g.getObj(3));
      for (int i = 1; i < 5; i++) drowGroundPiece(g, i);

    }
    void drowObject(Game g, HamaguriBomber.Object obj1, HamaguriBomber.Object obj2, HamaguriBomber.Object obj3, HamaguriBomber.Object obj4) {
      // Grid position maps to pixels as (40x, 80 + 40y), the same 80 px offset as the ground. The
      // sprite is chosen by the object's creation number.
      DX.DrawGraph(obj1.getStartX() * 40, 80 + obj1.getStartY() * 40, image.getT_id(obj1.getNumber()), 1);
      DX.DrawGraph(obj2.getStartX() * 40, 80 + obj2.getStartY() * 40, image.getT_id(obj2.getNumber()), 1);
      DX.DrawGraph(obj3.getStartX() * 40, 80 + obj3.getStartY() * 40, image.getT_id(obj3.getNumber()), 1);
      DX.DrawGraph(obj4.getStartX() * 40, 80 + obj4.getStartY() * 40, image.getT_id(obj4.getNumber()), 1);
    }
    void drowGroundPiece(Game g,int num) {
      // The grid is 13 columns by 10 rows. getField takes column first, then row.
      for (int i = 0; i < 10; i++) {
        for (int j = 0; j < 13; j++) {
          if (g.getField(j, i) >= num)
            DX.DrawGraph(j * 40, 80 + i * 40, image.getGround(g.getField(j, i)), 1);
        }
      }
    }
  }
}
