/*
 * Tests the game by driving it one frame at a time through the Play helpers. Each test builds a
 * Keyboard with chosen key codes set and hands it to a screen's per-frame update (teriyaki or
 * terityaki), then reads state back through getters. StageTests and ResultTests share the single
 * Play.game, so each starts with setGame or Play.Stage to begin a fresh stage. The grid is 13
 * columns by 10 rows, and a pointer value p names cell (p % 13, p / 13), so 129 is the
 * bottom-right cell.
 */
using System;
using System.IO;
using System.Linq;
using Hamaguribomber;
using Xunit;

// Game, Field and Result keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HamaguriBomber.Tests
{
  /// <summary>Drives the game's classes one frame at a time, as Program joins them.</summary>
  static class Play
  {
    /// <summary>
    /// Press stores 1 at these indexes to mean pressed on this frame; TitleTests also sets larger
    /// values to stand for a key held longer.
    /// </summary>
    public const int Esc = 1, Enter = 28, A = 30, Shift = 42, Z = 44, B = 48, Space = 57;
    public const int Up = 200, Left = 203, Right = 205, Down = 208;

    /// <summary>Object numbers come from a static counter and Field() must run once, so all tests share one Game.</summary>
    public static readonly Game game = new Game();

    /// <summary>One frame with the given DirectInput keys pressed on it.</summary>
    public static void Press(Action<Keyboard> update, params int[] codes) {
      var k = new Keyboard();
      foreach (int code in codes) k.key[code] = 1;
      update(k);
    }

    /// <summary>Sets up stage n, as Program does on Start, and runs its count-in.</summary>
    public static void Stage(int n) {
      game.setGame(n);
      // 219 empty frames (1 through 219) cover the count-in; the first StageTests case shows that
      // a Z pressed during it digs nothing.
      for (int frame = 1; frame < 220; frame++) Press(game.terityaki);
    }

    /// <summary>
    /// Walks the pointer one cell per frame, first along x and then along y, and then strikes with
    /// whichever tool is selected. x must lie in 0..12 and y in 0..9, the range a pointer can
    /// reach.
    /// </summary>
    public static void Strike(int x, int y) {
      while (game.getPointer() % 13 < x) Press(game.terityaki, Right);
      while (game.getPointer() % 13 > x) Press(game.terityaki, Left);
      while (game.getPointer() / 13 < y) Press(game.terityaki, Down);
      while (game.getPointer() / 13 > y) Press(game.terityaki, Up);
      Press(game.terityaki, Z);
    }

    /// <summary>
    /// Total layers left on the 13 by 10 grid; tests compare it before and after strikes to learn
    /// how many layers were dug.
    /// </summary>
    public static int Ground() {
      int sum = 0;
      for (int x = 0; x < 13; x++)
        for (int y = 0; y < 10; y++) sum += game.getField(x, y);
      return sum;
    }
  }

  public class TitleTests
  {
    [Fact]
    public void UpAndDownMoveTheChoiceWithWraparoundAndRepeatEvery30Frames() {
      var title = new Title();
      // From choice 0, Up wraps to choice 2 and Down wraps back to 0, so there are three choices.
      Play.Press(title.teriyaki, Play.Up);
      Assert.Equal(2, title.getPer());
      Play.Press(title.teriyaki, Play.Down);
      Assert.Equal(0, title.getPer());
      // A held value of 30 leaves the choice alone, and 31 moves it once.
      var held = new Keyboard();
      held.key[Play.Down] = 30;
      title.teriyaki(held);
      Assert.Equal(0, title.getPer());
      held.key[Play.Down] = 31;
      title.teriyaki(held);
      Assert.Equal(1, title.getPer());
    }

    [Fact]
    public void EnterOrZTakesTheChoice() {
      var title = new Title();
      // A new Title starts on choice 0: 0 starts the game, 1 opens the help and 2 ends.
      Play.Press(title.teriyaki, Play.Z);
      Assert.True(title.GameStartFlag());
      title = new Title();
      Play.Press(title.teriyaki, Play.Down);
      Play.Press(title.teriyaki, Play.Enter);
      Assert.True(title.GameExplainFlag());
      Assert.False(title.GameStartFlag());
      title = new Title();
      Play.Press(title.teriyaki, Play.Up);
      Play.Press(title.teriyaki, Play.Enter);
      Assert.True(title.GameEndFlag());
    }
  }

  public class HelpTests
  {
    [Fact]
    public void EnterGoesBackToTheTitle() {
      var help = new Explain();
      // Right must leave the back flag clear; only Enter sets it.
      Play.Press(help.teriyaki, Play.Right);
      Assert.False(help.backTitleFlag());
      Play.Press(help.teriyaki, Play.Enter);
      Assert.True(help.backTitleFlag());
      help.resetFlag();
      Assert.False(help.backTitleFlag());
    }
  }

  public class StageTests
  {
    static readonly Game game = Play.game;

    /// <summary>
    /// Returns the centre, left, right, up and down cells around (x, y), in that order.
    /// </summary>
    static int[] Plus(int x, int y) {
      return new[] { game.getField(x, y), game.getField(x - 1, y), game.getField(x + 1, y),
                     game.getField(x, y - 1), game.getField(x, y + 1) };
    }

    [Fact]
    public void PickaxeAndHammerDigAfterTheCountInAndEscQuits() {
      game.setGame(0);
      int ground = Play.Ground();
      // A Z on frame 1 of the count-in is ignored, so the ground total is unchanged after all 219
      // frames.
      Play.Press(game.terityaki, Play.Z);
      for (int frame = 2; frame < 220; frame++) Play.Press(game.terityaki);
      Assert.Equal(ground, Play.Ground());

      // Layout 1 has 5 layers all round cell (1, 1).
      Play.Strike(1, 1);
      // The pickaxe takes 2 from the centre and 1 from each neighbour, so 2 + 4 = 6 points, and
      // the limit rises by the same 6.
      Assert.Equal(new[] { 3, 4, 4, 4, 4 }, Plus(1, 1));
      Assert.Equal(6, game.getScore());
      Assert.Equal(6, game.getLimit());

      // Shift selects the hammer, which also reaches diagonals such as (0, 0) and (2, 2). The
      // centre goes 3 to 0, the neighbours 4 to 2 and the diagonals 5 to 4, so 3 + 8 + 4 = 15
      // more.
      Play.Press(game.terityaki, Play.Shift);
      Play.Strike(1, 1);
      Assert.Equal(new[] { 0, 2, 2, 2, 2 }, Plus(1, 1));
      Assert.Equal(4, game.getField(0, 0));
      Assert.Equal(4, game.getField(2, 2));
      Assert.Equal(6 + 15, game.getScore());
      Assert.Equal(6 + 15, game.getLimit());

      Play.Press(game.terityaki, Play.Esc);
      Assert.True(game.gameQuitFlag());
    }

    [Fact]
    public void SpaceBAndAPrintTheStageAndAStrikeItsPlace() {
      Play.Stage(0);
      // Console output is restored in finally, so a failed press cannot leave later tests writing
      // into this StringWriter.
      var output = new StringWriter();
      var console = Console.Out;
      Console.SetOut(output);
      try {
        Play.Press(game.terityaki, Play.Right);
        // Pressed together in one frame, these print the limit, the rows of layers, the pointer
        // and each stone's start with its found flag; the limit is still 0 on a fresh stage.
        Play.Press(game.terityaki, Play.Space, Play.B, Play.A);
        Play.Press(game.terityaki, Play.Z);
      }
      finally {
        Console.SetOut(console);
      }
      string text = output.ToString();
      Assert.Contains("limit         : 0/ " + game.getLimMax(), text);
      Assert.Contains("5,5,5,5,5,5,2,5,5,5,5,5,5,", text);
      Assert.Contains("now pointer: 1", text);
      var stone = game.getObj(3);
      Assert.Contains(stone.getStartX() + "," + stone.getStartY() + "\tFalse", text);
      Assert.Contains("place :(2,1)", text);
    }

    [Fact]
    public void StageFourteenIsLayoutThreeWithStoneSetThreeInsideTheGrid() {
      game.setGame(14);
      Assert.Equal(3, game.getField(11, 1)); // only layout 3 has 3 layers there
      var first = game.getObj(0);
      // The first stone of set 3 is worth 1000 and spans tate 4 rows by yoko 2 columns.
      Assert.Equal(new[] { 1000, 4, 2 }, new[] { first.getScore(), first.getTate(), first.getYoko() });
      for (int i = 0; i < 4; i++) {
        var stone = game.getObj(i);
        // A stone yoko columns wide fits only if it starts no later than column 13 - yoko; rows
        // work the same way with tate.
        Assert.InRange(stone.getStartX(), 0, 13 - stone.getYoko());
        Assert.InRange(stone.getStartY(), 0, 10 - stone.getTate());
      }
    }

    /// <summary>
    /// getYokolength and getTatelength serve as exclusive end edges, so two stones overlap when
    /// each starts before the other ends on both axes. For example, column spans 2..4 and 4..6 do
    /// not share column 4.
    /// </summary>
    static bool StonesShareACell() {
      for (int i = 0; i < 4; i++)
        for (int j = i + 1; j < 4; j++) {
          var a = game.getObj(i);
          var b = game.getObj(j);
          if (a != b && a.getStartX() < b.getYokolength() && b.getStartX() < a.getYokolength() &&
              a.getStartY() < b.getTatelength() && b.getStartY() < a.getTatelength())
            return true;
        }
      return false;
    }

    [Fact]
    public void EachStageHidesFourDifferentStonesThatNeverShareACell() {
      var console = Console.Out;
      Console.SetOut(TextWriter.Null);
      int shared = 0;
      try {
        // 200 setups over the 36 stage numbers visit each stage five or six times, with console
        // output silenced around them.
        for (int n = 0; n < 200; n++) {
          game.setGame(n % 36);
          Assert.Equal(4, Enumerable.Range(0, 4).Select(game.getObj).Distinct().Count());
          if (StonesShareACell()) shared++;
        }
      }
      finally {
        Console.SetOut(console);
      }
      Assert.Equal(0, shared);
    }
  }

  public class FieldTests
  {
    [Fact]
    public void StrikesAtCornersDigOnlyInsideTheGridAndNeverBelowZero() {
      Play.game.setGame(0);
      var field = new Field(0);
      int ground = field.sumGround();
      // The second argument is a pointer: 0 is the top-left cell and 129 the bottom-right, where a
      // strike reaches only the cells inside the grid.
      Assert.Equal(4, field.explosion(1, 0));
      // Layout 1 holds 3 + 4 + 4 + 5 layers in the bottom-right 2x2 corner.
      int points = 0;
      // Six strikes take all 16 layers; a seventh finds nothing and returns 0 instead of taking a
      // cell below zero.
      for (int i = 0; i < 6; i++) points += field.explosion(-1, 129);
      Assert.Equal(16, points);
      Assert.Equal(0, field.explosion(-1, 129));
      Assert.Equal(0, field.getField(12, 9) + field.getField(11, 9) + field.getField(12, 8) + field.getField(11, 8));
      // The ground total fell by exactly the 4 + 16 layers returned.
      Assert.Equal(ground - 4 - 16, field.sumGround());
    }
  }

  public class ResultTests
  {
    static readonly Game game = Play.game;

    [Fact]
    public void ADugOutStoneIsFoundAndScoresOnce() {
      Play.Stage(0);
      Play.Press(game.terityaki, Play.Shift);
      var stone = game.getObj(3);
      int ground = Play.Ground();
      // Hammer strikes repeat on each cell of stone 3's rectangle until that cell is empty.
      for (int y = stone.getStartY(); y < stone.getTatelength(); y++)
        for (int x = stone.getStartX(); x < stone.getYokolength(); x++)
          while (game.getField(x, y) > 0) Play.Strike(x, y);
      Assert.True(stone.getDiscoveryFlag());
      int found = Enumerable.Range(0, 4).Select(game.getObj).Where(o => o.getDiscoveryFlag()).Sum(o => o.getScore());
      // The score is the layers dug plus the worth of every stone found so far, since the digging
      // may uncover other stones too.
      Assert.Equal(ground - Play.Ground() + found, game.getScore());

      int score = game.getScore();
      ground = Play.Ground();
      // Striking the found stone's cell again adds only the layers dug, so a stone scores once.
      Play.Strike(stone.getStartX(), stone.getStartY());
      Assert.Equal(score + ground - Play.Ground(), game.getScore());
      Assert.True(new Result(game).getObjFlag(3));
    }

    [Fact]
    public void TheStageEndsOncePastTheLimitAndTheResultKeepsTheScore() {
      Play.Stage(35);
      Play.Press(game.terityaki, Play.Shift);
      // Hammer strikes at the starting pointer, capped at 100 so the loop ends even if the stage
      // does not.
      for (int strikes = 0; strikes < 100 && !game.gameFinishFlag(); strikes++)
        Play.Press(game.terityaki, Play.Z);
      Assert.True(game.gameFinishFlag());
      // The stage ends on the strike that takes the limit past getLimMax. One hammer strike adds
      // at most 15, as traced in StageTests, so the overshoot is 1 to 15.
      Assert.InRange(game.getLimit(), game.getLimMax() + 1, game.getLimMax() + 15);

      var result = new Result(game);
      Assert.Equal(game.getScore(), result.getScore());
      Play.Press(result.teriyaki, Play.Enter);
      Assert.True(result.ResultEndFlag());
      // A Result made without a game starts with its end flag clear, and Z ends it just as Enter
      // does.
      result = new Result();
      Assert.False(result.ResultEndFlag());
      Play.Press(result.teriyaki, Play.Z);
      Assert.True(result.ResultEndFlag());
    }
  }

  public class PlayerTests
  {
    [Fact]
    public void ThePointerStopsAtEachEdge() {
      // The pointer starts at 0 and every move stops at the grid edge: 12 is the last column, 117
      // = 9 * 13 starts the last row and 129 = 9 * 13 + 12 is the last cell.
      var player = new Player();
      player.moveUpPointer();
      player.moveLeftPointer();
      Assert.Equal(0, player.usePointer());
      for (int i = 0; i < 13; i++) player.moveRightPointer();
      Assert.Equal(12, player.usePointer());
      for (int i = 0; i < 10; i++) player.moveDownPointer();
      Assert.Equal(129, player.usePointer());
      for (int i = 0; i < 13; i++) player.moveLeftPointer();
      Assert.Equal(117, player.usePointer());
      for (int i = 0; i < 10; i++) player.moveUpPointer();
      Assert.Equal(0, player.usePointer());
    }
  }
}
