// Stand-in for the DX Library's .NET wrapper (DxLibDLL.DX), a Windows-only native library that
// can't run here. It holds only the members that src/ calls: a 640x480 Windows Forms window drawn
// through System.Drawing, DirectInput key codes, and silent sound handles (no audio device here).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DxLibDLL
{
  public static class DX
  {
    public const int TRUE = 1;
    public const int DX_SCREEN_BACK = -2;
    public const int DX_PLAYTYPE_BACK = 1;
    public const int DX_PLAYTYPE_LOOP = 2;
    public const int KEY_INPUT_RETURN = 28;
    public const int KEY_INPUT_Z = 44;
    public const int KEY_INPUT_LEFT = 203;
    public const int KEY_INPUT_RIGHT = 205;

    static readonly Dictionary<Keys, int> keyCodes = new Dictionary<Keys, int> {
      { Keys.Escape, 1 }, { Keys.Return, 28 }, { Keys.A, 30 }, { Keys.ShiftKey, 42 },
      { Keys.Z, 44 }, { Keys.B, 48 }, { Keys.Space, 57 }, { Keys.Up, 200 }, { Keys.Left, 203 },
      { Keys.Right, 205 }, { Keys.Down, 208 },
    };
    static readonly byte[] held = new byte[256];
    static readonly List<Bitmap> graphs = new List<Bitmap>();
    static readonly List<Sound> sounds = new List<Sound>();
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static Random random = new Random();
    static string windowText = "";
    static Form window;
    static Bitmap back;
    static Graphics screen;
    static bool closed;
    static double nextFrame;

    class Sound {
      public bool looping;
    }

    public static int ChangeWindowMode(int flag) {
      return 0;
    }

    public static int SetMainWindowText(string text) {
      windowText = text;
      return 0;
    }

    public static int DxLib_Init() {
      try {
        window = new Form {
          Text = windowText, ClientSize = new Size(640, 480),
          FormBorderStyle = FormBorderStyle.FixedSingle, MaximizeBox = false,
        };
        window.KeyDown += (s, e) => SetKey(e.KeyCode, 1);
        window.KeyUp += (s, e) => SetKey(e.KeyCode, 0);
        window.FormClosed += (s, e) => closed = true;
        back = new Bitmap(640, 480);
        screen = Graphics.FromImage(back);
        window.Show();
        Application.DoEvents();
        return 0;
      }
      catch (Exception e) {
        Console.Error.WriteLine("DxLib_Init: " + e.Message);
        return -1;
      }
    }

    static void SetKey(Keys key, byte state) {
      int code;
      if (keyCodes.TryGetValue(key, out code)) held[code] = state;
    }

    public static int DxLib_End() {
      if (window != null && !closed) window.Close();
      return 0;
    }

    public static int ProcessMessage() {
      Application.DoEvents();
      return closed ? -1 : 0;
    }

    public static int SetDrawScreen(int screenId) {
      return 0;
    }

    public static int ClearDrawScreen() {
      screen.Clear(Color.Black);
      return 0;
    }

    /// <summary>Shows the back buffer and waits for the next 1/60 s, as a display's refresh would.</summary>
    public static int ScreenFlip() {
      if (!closed) {
        using (var g = window.CreateGraphics()) g.DrawImage(back, 0, 0, 640, 480);
      }
      double now = clock.Elapsed.TotalMilliseconds;
      nextFrame = Math.Max(nextFrame + 1000.0 / 60, now);
      if (nextFrame > now) Thread.Sleep((int)(nextFrame - now));
      return 0;
    }

    /// <summary>Writes 256 bytes from buf on: 1 for each DirectInput key code held down.</summary>
    public static unsafe int GetHitKeyStateAll(out byte buf) {
      buf = 0;
      fixed (byte* p = &buf) {
        for (int i = 0; i < 256; i++) p[i] = held[i];
      }
      return 0;
    }

    public static int LoadGraph(string file) {
      if (!File.Exists(file)) return -1;
      graphs.Add(new Bitmap(file));
      return graphs.Count;
    }

    /// <summary>Cuts the image into all cells of w x h in row order and writes their handles from first on.</summary>
    public static unsafe int LoadDivGraph(string file, int all, int xNum, int yNum, int w, int h, out int first) {
      first = 0;
      if (!File.Exists(file)) return -1;
      using (var sheet = new Bitmap(file)) {
        fixed (int* handles = &first) {
          for (int i = 0; i < all; i++) {
            var cell = new Rectangle(i % xNum * w, i / xNum * h, w, h);
            graphs.Add(sheet.Clone(cell, sheet.PixelFormat));
            handles[i] = graphs.Count;
          }
        }
      }
      return 0;
    }

    public static int DrawGraph(int x, int y, int handle, int trans) {
      return Put(handle, x, y, false, 1, 0, false);
    }

    public static int DrawTurnGraph(int x, int y, int handle, int trans) {
      return Put(handle, x, y, false, 1, 0, true);
    }

    public static int DrawRotaGraph(int x, int y, double scale, double angle, int handle, int trans, int turn = 0) {
      return Put(handle, x, y, true, scale, angle, turn != 0);
    }

    /// <summary>Draws at (x, y), by its top-left corner or its centre, scaled, turned clockwise by angle radians, mirrored left to right when turn is set.</summary>
    static int Put(int handle, float x, float y, bool centred, double scale, double angle, bool turn) {
      if (handle < 1 || handle > graphs.Count) return -1;
      var image = graphs[handle - 1];
      var state = screen.Save();
      screen.TranslateTransform(x, y);
      screen.RotateTransform((float)(angle * 180 / Math.PI));
      screen.ScaleTransform((float)(turn ? -scale : scale), (float)scale);
      if (centred) screen.TranslateTransform(-image.Width / 2f, -image.Height / 2f);
      else if (turn) screen.TranslateTransform(-image.Width, 0);
      screen.DrawImage(image, 0, 0, image.Width, image.Height);
      screen.Restore(state);
      return 0;
    }

    public static int LoadSoundMem(string file) {
      if (!File.Exists(file)) return -1;
      sounds.Add(new Sound());
      return sounds.Count;
    }

    static Sound GetSound(int handle) {
      return handle < 1 || handle > sounds.Count ? null : sounds[handle - 1];
    }

    /// <summary>Nothing is heard: a looping sound plays until stopped, one played in the background ends at once.</summary>
    public static int PlaySoundMem(int handle, int playType) {
      var sound = GetSound(handle);
      if (sound == null) return -1;
      sound.looping = playType == DX_PLAYTYPE_LOOP;
      return 0;
    }

    public static int CheckSoundMem(int handle) {
      var sound = GetSound(handle);
      if (sound == null) return -1;
      return sound.looping ? 1 : 0;
    }

    public static int StopSoundMem(int handle) {
      var sound = GetSound(handle);
      if (sound == null) return -1;
      sound.looping = false;
      return 0;
    }

    /// <summary>Nothing is heard, so no volume is kept.</summary>
    public static int ChangeVolumeSoundMem(int volume, int handle) {
      return GetSound(handle) == null ? -1 : 0;
    }

    public static int GetNowCount() {
      return Environment.TickCount;
    }

    public static int SRand(int seed) {
      random = new Random(seed);
      return 0;
    }

    public static int GetRand(int max) {
      return random.Next(max + 1);
    }
  }
}
