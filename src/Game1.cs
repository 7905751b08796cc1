using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Win32;

namespace game09
{
    /// <summary>
    /// 這是遊戲主類別的程式碼
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager gr;

        SpriteBatch sp;

        Texture2D picture;

        int updateCount;

        public Game1()
        {
            gr = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // These preferences are read when the graphics device is created, so they are set here
            // in the constructor, before Initialize.
            gr.PreferredBackBufferHeight = 500;
            gr.PreferredBackBufferWidth = 500;
        }

        /// <summary>
        /// 允許遊戲在開始運行前進行它所需要的任何初始化。可以查詢任何所需要
        /// 的服務，並載入所有非圖形資源。當上述動作完成後呼叫 base.Initialize 以開始逐一
        /// 檢查可以執行的任何繪製資源。
        /// </summary>
        protected override void Initialize()
        {
            updateCount = 0;
            base.Initialize();
        }

        /// <summary>
        /// LoadContent 會在每個遊戲中被呼叫一次，在這裡可以是遊戲內容的載入。
        /// 無論用到什麼圖形類型，都要在這裡宣告
        /// </summary>
        protected override void LoadContent()
        {
            // 建立新的 SpriteBacth，可以用來繪製 2D 圖形類型
            sp = new SpriteBatch(GraphicsDevice);

            // The asset name is looked up under the "Content" root directory set in the
            // constructor.
            picture= this.Content.Load<Texture2D>("11");
        }

        /// <summary>
        /// UnloadContent 當遊戲所有內容被呼叫時釋放。
        /// 也可以按照自訂的方式來呼叫
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// 允許遊戲可以邏輯運算處理像是更新世界、檢查衝突、接受使用者輸入
        /// 和聲音等等
        /// </summary>
        /// <param name="gameTime">遊戲時間快照。</param>
        protected override void Update(GameTime gameTime)
        {
            // 允許遊戲結束的權限
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back ==
                ButtonState.Pressed)
                this.Exit() ;

            // This counts Update calls, not Draw calls, so the picture moves one pixel per update
            // tick. After 60 updates it sits at (60,60), and after about 500 it has left the
            // 500-pixel window.
            updateCount++;
            base.Update(gameTime);
        }

        /// <summary>
        /// Whenever the game needs to be re-drawn, all codes in here will be called.
        /// The content of the Draw function almost runs by cycle .
        /// Here is the thing you want to do with every frame
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Clearing first wipes the previous frame, so the picture does not leave a trail.
            GraphicsDevice.Clear(Color.CornflowerBlue);

            sp.Begin();
            // The position is the texture's top-left corner. A white tint draws the texture with
            // its own colors unchanged.
            sp.Draw(picture, new Vector2(updateCount, updateCount),Color.White);
            sp.End();
            base.Draw(gameTime);
        }
    }
}
