/*
 * Tests share one Game1 run through an xUnit class fixture. GameRun's constructor first draws two
 * batches of three frames, keeping each back buffer and its update count. It then attaches a
 * virtual SDL joystick and runs the game loop. During that run, Update changes buttons by update
 * count and ends the run at a bound, while Draw keeps no pixels. The tests check the kept frames
 * and how the run ended.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Xunit;

namespace game09
{
    /// <summary>
    /// Game1 as Program runs it, watched: MonoGame runs one Game a process, so one run serves
    /// every test. It draws a few frames, then runs with A held on gamepad one and, after ten
    /// updates, Back instead.
    /// </summary>
    public class WatchedGame : Game1
    {
        /// <summary>
        /// Caps the pad run at 300 updates, so Run returns even if the game never exits by itself.
        /// </summary>
        public const int Bound = 300;
        /// <summary>
        /// RunStart stays -1 until RunWithPad, which is how Update and Draw tell the frame phase
        /// from the pad run.
        /// </summary>
        public int Updates, RunStart = -1, FrameUpdates;
        public Color[] Frame;
        public int Width, Height;
        public bool StoppedByBound;
        IntPtr pad;

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);

        [DllImport("libSDL2-2.0.so.0")]
        static extern IntPtr SDL_JoystickOpen(int index);

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        public (int updates, Color[] frame) Frames(int count)
        {
            for (int i = 0; i < count; i++)
                RunOneFrame();
            return (FrameUpdates, Frame);
        }

        public int RunWithPad()
        {
            // Attaches a virtual joystick with 6 axes, 15 buttons and no hats, opens it by the
            // returned index, then holds button 0.
            pad = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            SDL_JoystickSetVirtualButton(pad, 0, 1);
            RunStart = Updates;
            Run();
            return Updates - RunStart;
        }

        protected override void Update(GameTime gameTime)
        {
            // The buttons change before base.Update, so the game's own update for that step
            // already meets the new state.
            if (RunStart >= 0 && Updates - RunStart == 10)
            {
                SDL_JoystickSetVirtualButton(pad, 0, 0);
                SDL_JoystickSetVirtualButton(pad, 4, 1);
            }
            base.Update(gameTime);
            Updates++;
            // Counted after the increment: with RunStart 6, the stop comes when Updates reaches
            // 306.
            if (RunStart >= 0 && Updates - RunStart >= Bound)
            {
                StoppedByBound = true;
                Exit();
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            if (RunStart >= 0)
                return;
            Width = GraphicsDevice.PresentationParameters.BackBufferWidth;
            Height = GraphicsDevice.PresentationParameters.BackBufferHeight;
            Frame = new Color[Width * Height];
            // The back buffer is row-major, so pixel (x, y) sits at y * Width + x.
            GraphicsDevice.GetBackBufferData(Frame);
            FrameUpdates = Updates;
        }
    }

    public class GameRun : IDisposable
    {
        public readonly WatchedGame Game = new WatchedGame();
        public readonly (int updates, Color[] frame) First, Later;
        public readonly int RunUpdates;

        public GameRun()
        {
            First = Game.Frames(3);
            Later = Game.Frames(3);
            RunUpdates = Game.RunWithPad();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    public class Game1Tests : IClassFixture<GameRun>
    {
        readonly GameRun run;

        public Game1Tests(GameRun run)
        {
            this.run = run;
        }

        [Fact]
        public void StartOpensA500By500CornflowerBlueWindow()
        {
            Assert.Equal((500, 500), (run.Game.Width, run.Game.Height));
            // Index 499 is pixel (499, 0), the top right, and 499 * 500 is pixel (0, 499), the
            // bottom left.
            Assert.Equal(Color.CornflowerBlue, run.First.frame[499]);
            Assert.Equal(Color.CornflowerBlue, run.First.frame[499 * 500]);
        }

        [Fact]
        public void DrawPutsThePictureAtNNAfterNUpdates()
        {
            Assert.True(run.Later.updates > run.First.updates);
            foreach (var (n, frame) in new[] { run.First, run.Later })
            {
                for (int y = 0; y < 500; y++)
                    for (int x = 0; x < 500; x++)
                    {
                        // The white square is 64 by 64 with its corner at (n, n). With n = 3, it
                        // covers x and y from 3 to 66.
                        bool inside = x >= n && x < n + 64 && y >= n && y < n + 64;
                        Assert.Equal(inside ? Color.White : Color.CornflowerBlue, frame[y * 500 + x]);
                    }
            }
        }

        [Fact]
        public void QuitComesWithBackOnPadOneAndNoOtherButton()
        {
            // Passing needs the game to exit on its own before Bound, and not within the first ten
            // updates, while only button 0 is held.
            Assert.False(run.Game.StoppedByBound);
            Assert.True(run.RunUpdates > 10, $"quit after {run.RunUpdates} updates with A held");
        }
    }
}
