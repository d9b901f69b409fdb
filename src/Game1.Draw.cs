/*
 * Renders one picture per player each frame. Draw sets a sprite scale and moves a single reused
 * viewport to each player's area: full screen, halves for two players, or quarters for three or
 * four. For each view it renders, it opens a sprite batch and draws either the intro (DrawInit) or
 * the game scene (DrawScenery), then closes the batch. DrawScenery picks its layers from the
 * GameMode value and from each player's alive, explosion and score state. It sets
 * ScoreBoardForPlayer before drawing anything.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
namespace SpaceWorm2
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        protected override void Draw(GameTime gameTime)
        {
            // With more than two players each view is a quarter of the screen, so every sprite is
            // drawn at half size, e.g. 3 players gives scale 0.5.
            float scale = 1.0f;
            if (numberofplayers > 2)
                scale = 0.5f;
            Matrix spriteScale = Matrix.CreateScale(scale);
            // The device viewport is set to the full screen once before the loop; after that,
            // CamView is rewritten for each player.
            Viewport CamView = new Viewport();
            CamView.X = 0;
            CamView.Y = 0;
            CamView.Width = screen_x;
            CamView.Height = screen_y;
            base.GraphicsDevice.Viewport = CamView;
            for (int p = 0; p < numberofplayers; p++)
            {
                // Because && binds tighter than ||, GameMode 1 or -10 forces a full-screen view
                // for every player whatever the player count.
                if (p == 0 && numberofplayers == 1 || GameMode == 1 || GameMode == -10)
                {
                    CamView.X = 0;
                    CamView.Y = 0;
                    CamView.Width = screen_x;
                    CamView.Height = screen_y;
                }
                else if (p == 0 && numberofplayers == 2 && coop)
                {

                    // In two-player co-op, player 0's view covers the whole screen because both
                    // worms share it.
                    CamView.X = 0;
                    CamView.Y = 0;
                    CamView.Width = screen_x;
                    CamView.Height = screen_y;
                }
                else if (p == 0 && numberofplayers == 2)
                {
                    // Two-player versus splits the screen into left and right halves.
                    CamView.X = 0;
                    CamView.Y = 0;
                    CamView.Width = screen_x / 2;
                    CamView.Height = screen_y;
                }
                else if (p == 1 && numberofplayers == 2)
                {
                    CamView.X = screen_x / 2;
                    CamView.Y = 0;
                    CamView.Width = screen_x / 2;
                    CamView.Height = screen_y;
                }
                else if (p == 0 && numberofplayers > 2)
                {
                    // With three or four players each view is a quarter of the screen, with
                    // players 0 and 1 on top.
                    CamView.X = 0;
                    CamView.Y = 0;
                    CamView.Width = screen_x / 2;
                    CamView.Height = screen_y / 2;
                }
                else if (p == 1 && numberofplayers > 2)
                {
                    CamView.X = screen_x / 2;
                    CamView.Y = 0;
                    CamView.Width = screen_x / 2;
                    CamView.Height = screen_y / 2;
                }
                else if (p == 2 && numberofplayers == 3)
                {
                    // A third player is centred in the bottom half: X = screen_x/2 - screen_x/4,
                    // e.g. screen_x 1280 gives X 320, spanning 320 to 960.
                    CamView.X = screen_x / 2 - screen_x / 2 / 2;
                    CamView.Y = screen_y / 2;
                    CamView.Width = screen_x / 2;
                    CamView.Height = screen_y / 2;
                }
                else if (p == 2 && numberofplayers == 4)
                {
                    CamView.X = 0;
                    CamView.Y = screen_y / 2;
                    CamView.Width = screen_x / 2;
                    CamView.Height = screen_y / 2;
                }
                else if (p == 3 && numberofplayers == 4)
                {
                    CamView.X = screen_x / 2;
                    CamView.Y = screen_y / 2;
                    CamView.Width = screen_x / 2;
                    CamView.Height = screen_y / 2;
                }
                // When coop is set, only player 0's pass in a two-player game renders, since
                // DrawScenery also draws player 1 into that shared view.
                if (!coop || (numberofplayers == 2 && coop && p == 0))
                {
                    graphics.GraphicsDevice.Viewport = CamView;

                    // initscale 1.2 is the boundary: below it the view is cleared, up to and
                    // including it the intro is drawn, and above it the game scene is drawn.
                    if (initscale < 1.2f)
                        device.Clear(Color.Black);

                    // BackToFront sorting orders sprites by layer depth regardless of call order,
                    // and spriteScale shrinks everything in the batch.
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.None, spriteScale);
                    if (initscale <= 1.2f)
                        DrawInit();
                    else
                    {
                        DrawScenery(p);
                        if (ShowGrid)
                            ShowGridOnScreen(p);
                    }
                    spriteBatch.End();
                }
            }
            base.Draw(gameTime);
        }

        private void DrawScenery(int for_player)
        {
            // Stored before any drawing, so the field names the player of the current pass during
            // all calls below.
            ScoreBoardForPlayer = for_player;


            if (GameMode == -20)
                DrawPressStart1();
            if (GameMode == -10)
            {
                // behind_fillin feeds all four colour channels, so the picture's brightness and
                // opacity fade together.
                Color col = new Color(new Vector4(behind_fillin, behind_fillin, behind_fillin, behind_fillin));
                spriteBatch.Draw(behind_picture, new Rectangle(0, 0, screen_x, screen_y), new Rectangle(0, 0, behind_picture.Width, behind_picture.Height), col);
            }
            else
            {
                if (GameMode == 1)
                {
                    DrawMenue();
                    DrawOldScore();
                }
                if (GameMode == -5)
                    DrawOldScore();
                if (GameMode == -1)
                    DrawHighScore();
                DrawBackground(for_player);
                if (GameMode == -5)
                {
                    // Name entry for a high score appears in single player, in co-op, or in
                    // two-player versus only once both players are dead.
                    if (players[for_player].input_need && numberofplayers == 1)
                        DrawInputHS(for_player);
                    else if (players[for_player].input_need && coop)
                        DrawInputHS(for_player);
                    else if (players[for_player].input_need && numberofplayers == 2 && !players[0].player_isAlive && !players[1].player_isAlive)
                        DrawInputHS(for_player);
                }
                DrawTerrain(for_player);

                // A player keeps being drawn after death while explosion_count is positive, so the
                // explosion plays out.
                if (players[for_player].player_isAlive || players[for_player].explosion_count > 0)
                {
                    DrawPlayer(for_player);
                    if (players[for_player].belchpos.X != -1)
                        DrawBelch(for_player);
                    DrawScoreBoard(for_player);

                    if (coop && players[1].player_isAlive)
                        DrawScoreBoard(1);
                    if (players[for_player].score_alpha > 0)
                        ShowPlusScore(for_player);
                    else if (players[for_player].player_spriteposition_y < 100 && players[for_player].explosion_count <= 0)
                        ShowHungry();
                }



                // In co-op, player 1 is drawn inside player 0's view, since only that pass
                // renders.
                if (players[1].player_isAlive == true && coop || players[1].explosion_count > 0 && coop)
                {
                    DrawPlayer(1);
                    if (players[1].belchpos.X != -1)
                        DrawBelch(1);
                    DrawScoreBoard(1);
                    if (players[1].score_alpha > 0)
                        ShowPlusScore(1);
                    else if (players[1].player_spriteposition_y < 100)
                        ShowHungry();
                }
                if (coop && GameMode == -5)
                {
                    DrawScoreBoard(0);
                    DrawScoreBoard(1);
                }
                // The rescue hint appears when exactly one co-op partner is alive; its argument is
                // the dead player's 1-based number.
                if (players[0].player_isAlive == true && players[1].player_isAlive == false && coop == true)
                    DrawRescue(2);
                else if (players[0].player_isAlive == false && players[1].player_isAlive == true && coop == true)
                    DrawRescue(1);

                // The versus divider is drawn only in two-player non-co-op games while at least
                // one player is alive.
                if (numberofplayers == 2 && !coop)
                {
                    if (players[0].player_isAlive || players[1].player_isAlive)
                        DrawVersusLine(for_player);
                }




                if (Guide.IsTrialMode && trialticker != -1)
                    DrawTrialOver();

                // The pause graphic is centred; in split-screen versus it is drawn at 0.7 scale,
                // with its origin at the texture's top centre.
                if (gamePause && GameMode == 2 && (numberofplayers == 1 || coop))
                    spriteBatch.Draw(pausetex, new Vector2((screen_x / 2) - (pausetex.Width / 2), (screen_y / 2) - (pausetex.Height / 2)), Color.White);
                else if (gamePause && GameMode == 2 && numberofplayers == 2 && !coop)
                    spriteBatch.Draw(pausetex, new Vector2((screen_x / 2) - (pausetex.Width / 2), (screen_y / 2) - (pausetex.Height / 2)), new Rectangle(0, 0, pausetex.Width, pausetex.Height), Color.White, 0, new Vector2(pausetex.Width / 2, 0), 0.7f, SpriteEffects.None, 0);
            }


            //balken unten
            spriteBatch.Draw(balken_tex[3], new Rectangle(0, 699, screen_x, screen_y), Color.White);
        }
        private void DrawBackground(int for_player)
        {
            // The background is drawn at its own texture size from the top-left, at layer depth
            // 0.8, so it sorts behind sprites with lower depth.
            spriteBatch.Draw(background_tex1, new Rectangle(0, 0, background_tex1.Width, background_tex1.Height), new Rectangle(0, 0, background_tex1.Width, background_tex1.Height), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.8f);
        }


    }
}
